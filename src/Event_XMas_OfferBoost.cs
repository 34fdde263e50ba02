/*
 * Shows the special offer panel, with boosted texts when the stored flag is 1. An endless
 * coroutine pulses either the arrow's color (unboosted) or the title's scale (boosted), once per
 * helper delay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Event_XMas_OfferBoost : MonoBehaviour{

	public Helper2 helper;

	public Text text_title;
	public Text text_desc1;
	public Text text_desc2;

	public Text text_offer1;
	public Text text_offer2;

	public Image image_arrow;
	private Coroutine cr_arrow;

	private int status = 0;

	void OnEnable(){
		status = PlayerPrefs.GetInt("event_offer_special03_mod", 0);
		if(status == 1){
			text_title.text = "Boosted!";
			text_desc1.text = "You opened 555 presents to boost this offer.";
			text_desc2.text = "50% more for the same price.";
			text_offer1.text = "Get 1200 Gold, 45 Dice to shuffle your rewards, 45 Ad Skips and 45 Spins at the Wheel of Fortune.";
			text_offer2.text = "900 Cookies & 9 Hearts";
		}

		// Base color and scale are restored on each enable before the pulsing restarts.
		image_arrow.color = new Color32(243, 201, 77, 255);
		text_title.transform.localScale = new Vector3(1f, 1f, 1f);

		StartCoroutine(cr_highlightArrow());
	}

	IEnumerator cr_highlightArrow(){
		while(true){

			// Each pulse is 6 yoyo loops, so every tween ends on its starting value.
			if(status == 0)
				image_arrow.DOColor(new Color32(243, 165, 77, 255), 0.5f).SetLoops(6, LoopType.Yoyo);
			
			if(status == 1)
				text_title.transform.DOScale(new Vector3(1.1f, 1.1f), 0.3f).SetLoops(6, LoopType.Yoyo);

			yield return helper.opt_delay_3;

		}
	}
}
