/*
 * Presents a special offer and keeps drawing attention to it. OnEnable reads whether the offer has
 * been boosted (a flag set by the "offer" present reward), swaps in the boosted texts, resets the
 * animated visuals and starts a looping coroutine. OnDisable stops that coroutine through the
 * stored handle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Event_Love_OfferBoost : MonoBehaviour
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

	private void OnEnable()
	{
		status = PlayerPrefs.GetInt ("event_offer_special04_mod", 0);

		if (status == 1)
		{
			text_title.text = "Boosted!";
			text_desc1.text = "You opened 777 presents to boost this offer.";
			text_desc2.text = "50% more for the same price.";			
			text_offer1.text = "Get 1500 Gold, 75 Ad Skips, 30 Spins and\na total of 15 Time Savers (9 x 2h and 6 x 12h).";
			text_offer2.text = "15 Hearts & 1500 Candles";
		}

		// Restores the arrow colour and title scale on every enable, so each showing starts from
		// the same look.
		image_arrow.color = new Color32 ((byte)243, (byte)201, (byte)77, (byte)255);
		text_title.transform.localScale = new Vector3 (1f, 1f, 1f);

		cr_arrow = StartCoroutine(cr_highlightArrow ());
	}

	private void OnDisable()
	{
		StopCoroutine (cr_arrow);
	}

	private IEnumerator cr_highlightArrow()
	{
		while (true)
		{
			// Each pass starts a four-leg yoyo tween on the arrow when the offer is not boosted,
			// or on the title when it is, then waits for the helper's delay before the next pass.
			if (status == 0)
			{
				image_arrow.DOColor (new Color32 ((byte)243, (byte)165, (byte)77, (byte)255), 0.5f).SetLoops (4, LoopType.Yoyo);
			}

			if (status == 1)
			{
				text_title.transform.DOScale (new Vector3 (1.1f, 1.1f), 0.3f).SetLoops (4, LoopType.Yoyo);
			}

			yield return helper.opt_delay_3;
		}
	}
}
