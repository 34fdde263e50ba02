using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shared info dialog (questionDialog) and its boost view: which boosts raise the dollar or
/// star income, by how much and for how long. CoroutineManager feeds the boost values through
/// boost_setInfo and reopens the view when a boost ends.
/// </summary>
public class QuestionManager : MonoBehaviour
{
    public Helper2 helper;

    public GameObject questionDialog;
    public ScrollRect scrollRect;
    public Text text_question;

    // Which boost view is open; the VIP boost shows in both, hence "any".
    public bool isOpenDialog_dollar;
    public bool isOpenDialog_star;
    public bool isOpenDialog_any;

    private float ad_amount = 1f;
    private float ad_duration;
    private float bird_amount = 1f;
    private float bird_duration;
    private float vip_amount = 1f;
    private float vip_duration;

    /// <summary>
    /// kind is "ad", "bird" or "vip", info is "amount" (the multiplier) or "duration" (seconds
    /// left). An open boost view shows the new value at once.
    /// </summary>
    public void boost_setInfo(string kind, string info, float value)
    {
        if (kind == "ad")
        {
            if (info == "amount") ad_amount = value; else ad_duration = value;
        }
        if (kind == "bird")
        {
            if (info == "amount") bird_amount = value; else bird_duration = value;
        }
        if (kind == "vip")
        {
            if (info == "amount") vip_amount = value; else vip_duration = value;
        }

        // A view that was closed no longer counts as open, so the shared dialog keeps its text.
        if (isOpenDialog_any && !questionDialog.activeSelf)
        {
            isOpenDialog_dollar = false;
            isOpenDialog_star = false;
            isOpenDialog_any = false;
        }

        if (isOpenDialog_dollar)
        {
            text_question.text = boost_getText("dollar");
        }
        if (isOpenDialog_star)
        {
            text_question.text = boost_getText("star");
        }
    }

    /// <summary>
    /// Opens the boost view for "dollar" or "star"; the remaining times are read from the running
    /// boost timers.
    /// </summary>
    public void boost_openDialog(string kind)
    {
        isOpenDialog_dollar = kind == "dollar";
        isOpenDialog_star = kind == "star";
        isOpenDialog_any = true;

        ad_duration = helper.coroutineManager.cashMultiplier;
        bird_duration = helper.coroutineManager.expansionMultiplier;
        vip_duration = helper.coroutineManager.vipMultiplier;

        text_question.text = boost_getText(kind);
        questionDialog.SetActive(true);
        scrollRect.normalizedPosition = new Vector2(0, 1);
    }

    private string boost_getText(string kind)
    {
        string text;
        string lines = string.Empty;

        if (kind == "dollar")
        {
            text = "<b>Dollar boost</b>\n\n";
            if (ad_duration > 0)
            {
                lines += "Ad boost: x" + ad_amount + " for " + formTime(ad_duration) + "\n";
            }
        }
        else
        {
            text = "<b>Star coin boost</b>\n\n";
            if (bird_duration > 0)
            {
                lines += "Scared birds: x" + bird_amount + " for " + formTime(bird_duration) + "\n";
            }
        }

        if (vip_duration > 0)
        {
            lines += "VIP guest: x" + vip_amount + " for " + formTime(vip_duration) + "\n";
        }

        if (lines == string.Empty)
        {
            return text + "No boost is active right now.";
        }

        float total = kind == "dollar" ? helper.coroutineManager.cashBoost : helper.coroutineManager.expansionBoost;
        return text + lines + "\nTotal: x" + total;
    }

    // Hours are shown only for one hour or more, e.g. 3725 gives 01:02:05 and 125 gives 02:05.
    private string formTime(float time)
    {
        int seconds = (int)time;
        if (seconds >= 3600)
        {
            return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
        }
        return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
    }
}
