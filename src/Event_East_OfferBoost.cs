/*
 * While the offer panel is enabled, a coroutine repeats a highlight every helper.opt_delay_3. The
 * arrow's color pulses in the normal state, and the title's scale pulses in the boosted state. The
 * state is read from "event_offer_special05_mod", and only the boosted state rewrites the panel
 * texts.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Event_East_OfferBoost : MonoBehaviour
{
    public Helper2 helper;
    public Text text_title;
    public Text text_desc1;
    public Text text_desc2;
    public Text text_offer1;
    public Text text_offer2;
    public Image image_arrow;

    private Coroutine cr_arrow;
    private int status;

    void OnEnable()
    {
        status = PlayerPrefs.GetInt("event_offer_special05_mod", 0);

        if (status == 1)
        {
            text_title.text = "Boosted!";
            text_desc1.text = "You opened 333\npresents to boost\nthis offer.";
            text_desc2.text = "50% more for the same price.";
            text_offer1.text = "Get 2100 Gold, 60 Ad Skips, 60 Spins, 60 Dice &\n9 extreme VIP Boosts for 12h each (6 x 25 & 3 x 100)";
            text_offer2.text = "15 Hearts & 375% Egg Booster";
        }

        // Color and scale are reset on each enable, so a tween stopped partway through earlier
        // does not leave a tinted arrow or an enlarged title.
        image_arrow.color = new Color32(243, 201, 77, 255);
        text_title.transform.localScale = new Vector3(1f, 1f, 1f);
        cr_arrow = StartCoroutine(cr_highlightArrow());
    }

    void OnDisable()
    {
        StopCoroutine(cr_arrow);
    }

    IEnumerator cr_highlightArrow()
    {
        for (; ; )
        {
            if (status == 0)
            {
                // Four yoyo loops make two out-and-back pulses of 0.5 s each way. The arrow ends
                // back on its start color.
                image_arrow.DOColor(new Color32(243, 165, 77, 255), 0.5f).SetLoops(4, LoopType.Yoyo);
            }

            if (status == 1)
            {
                text_title.transform.DOScale(new Vector3(1.1f, 1.1f), 0.3f).SetLoops(4, LoopType.Yoyo);
            }

            yield return helper.opt_delay_3;
        }
    }
}
