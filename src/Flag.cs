/*
 * Every five seconds after a one-second start, a coin flip decides whether the flag gives a short
 * vertical shake.
 */
using UnityEngine;
using DG.Tweening;

public class Flag : MonoBehaviour {

	public Transform flagObject;

	private System.Random rnd = new System.Random();

	void Start(){
		InvokeRepeating("shake", 1f, 5f);
	}

	void shake(){
		if(rnd.Next(1,3) == 1)
			flagObject.GetComponent<RectTransform>().DOShakePosition(0.3f, new Vector3(0f, 10f, 0f), 0, 0f, false).SetLoops(2, LoopType.Yoyo);
	}
}
