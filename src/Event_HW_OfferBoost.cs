/*
 * Shows an offer panel that switches to boosted text when the "offer" Halloween reward has set its
 * flag. Each enable resets the arrow color and title scale, then loops forever, starting a
 * six-step yoyo tween every helper.opt_delay_3. The tween pulses the arrow color for the normal
 * offer or the title scale for the boosted one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Event_HW_OfferBoost : MonoBehaviour {

	public Helper2 helper;
	public Text text_title;
	public Text text_desc1;
	public Text text_desc2;
	public Text text_offer1;
	public Text text_offer2;
	public Image image_arrow;
	private Coroutine cr_arrow;
	private int status;

	void OnEnable(){
		// The flag is read only on enable, so an unlock while the panel is open shows after it is
		// reopened.
		status = PlayerPrefs.GetInt ("event_offer_special02_mod", 0);
		if(status == 1){
			text_title.text = "Boosted!";
			text_desc1.text = "You killed 444 pumpkins to boost this offer.";
			text_desc2.text = "50% more for the same price.";
			text_offer1.text = "Get 2100 Gold, 60 Dice to shuffle your rewards and 60 Spins at the Wheel of Fortune.";
			text_offer2.text = "150 Ad Skips & 15 Hearts";
		}
		image_arrow.color = new Color32 (255, 176, 90, 255);
		text_title.transform.localScale = new Vector3 (1, 1, 1);
		StartCoroutine (cr_highlightArrow ());
	}

	private IEnumerator cr_highlightArrow(){
		while (true) {
			if(status == 0){
				image_arrow.DOColor (new Color32 (255, 217, 90, 255), 0.5f).SetLoops(6, LoopType.Yoyo);
			}
			if(status == 1){
				text_title.transform.DOScale (new Vector3 (1.1f, 1.1f), 0.3f).SetLoops(6, LoopType.Yoyo);
			}
			yield return helper.opt_delay_3;
		}
	}





}
