/*
 * Shows a special offer that switches to boosted wording when the stored offer flag is 1. Each
 * enable starts a looping coroutine that, after every helper.opt_delay_3 wait, pulses the arrow
 * colour in the normal state or the title scale in the boosted state. OnDisable stops the loop
 * through the handle saved at enable.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Event_Bee_OfferBoost : MonoBehaviour
{
    public Helper2 helper;

    public Text text_title;
    public Text text_desc1, text_desc2;
    public Text text_offer1, text_offer2, text_offer3;
    public Image image_arrow;
    private Coroutine cr_arrow;

    private int status; //0..normal state, 1..boosted state

    private void OnEnable()
    {
        status = PlayerPrefs.GetInt("event_offer_special06_mod", 0);
        if (status == 1)
        {
            text_title.text = "Boosted!";
            text_desc1.text = "You opened 333 presents to boost this offer.";
            text_desc2.text = "50% more for the same price.";
            text_offer1.text = "Get 1500 Gold, 150 Dice to shuffle your rewards and 150 Ad Skips. Also 1500 daily bees.";
            text_offer3.text = "9 Hearts & an extra Honey Jar";
        }
        // Colour and scale are reset on every enable before the loop starts new tweens on them.
        image_arrow.color = new Color32(243, 201, 77, 255);
        text_title.transform.localScale = new Vector3(1, 1, 1);
        cr_arrow = StartCoroutine(cr_highlightArrow());
    }

    private void OnDisable()
    {
        // cr_arrow is set in OnEnable, which Unity runs before OnDisable.
        StopCoroutine(cr_arrow);
    }

    IEnumerator cr_highlightArrow()
    {
        while (true)
        {
            if (status == 0)
            {
                image_arrow.DOColor(new Color32(243, 165, 77, 255), 0.5f).SetLoops(4, LoopType.Yoyo);
            }
            if (status == 1)
            {
                // Each tween has four yoyo loops of 0.3 s each, so it ends back at its start
                // before the next cycle begins.
                text_title.transform.DOScale(new Vector3(1.1f, 1.1f), 0.3f).SetLoops(4, LoopType.Yoyo);
            }
            yield return helper.opt_delay_3;
        }
    }
}
