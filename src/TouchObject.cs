/*
 * Plays a tap ripple each time the object is enabled. Scales and alpha are reset, two circles grow
 * with DOTween, then the rings fade before the touch object turns itself off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class TouchObject : MonoBehaviour {
	public GameObject touchObject;
	public GameObject circle01;
	public GameObject circle02;
	public GameObject circle03;

	void OnEnable () {
		// Resetting here lets the same object replay the effect after it disables itself at the
		// end.
		touchObject.transform.localScale = new Vector3(1f,1f,1f);
		circle02.transform.localScale = new Vector3(1f,1f,1f);
		circle03.transform.localScale = new Vector3(1f,1f,1f);
		circle01.GetComponent<Image>().color = new Color32(255,255,255,120);
		circle02.GetComponent<Image>().color = new Color32(255,255,255,50);
		circle03.GetComponent<Image>().color = new Color32(255,255,255,50);
		circle02.transform.DOScale(1.5f,.3f).OnComplete(()=>
		{
			circle01.GetComponent<Image>().DOFade(0f,.3f);
			circle02.GetComponent<Image>().DOFade(0f,.3f).OnComplete(()=>
			{
				// This runs at about 0.6 s (0.3 s scale plus 0.3 s fade), the same moment
				// circle03's 0.4 s scale and 0.2 s fade ends. Disabling the object lets the next
				// enable replay the effect.
				touchObject.SetActive(false);
			});
		});
		circle03.transform.DOScale(2f,.4f).OnComplete(()=>
		{
			circle03.GetComponent<Image>().DOFade(0f,.2f);
		});
	}
}
