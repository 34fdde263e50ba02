/*
 * On each enable, hides all nineteen outfit images, then shows the one whose name matches the
 * string saved under outfit_currentOutfit. That name defaults to regular when nothing is saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tool_HalloweenMelnitz : MonoBehaviour
{
	public Helper2 helper;
	public GameObject image_normal;
	public GameObject image_chic;
	public GameObject image_sporty;
	public GameObject image_smart;
	public GameObject image_skilled;
	public GameObject image_friendly;
	public GameObject image_musically;
	public GameObject image_diligent;
	public GameObject image_lovely;
	public GameObject image_speedy;
	public GameObject image_halloween;
	public GameObject image_christmas;
	public GameObject image_valentine;
	public GameObject image_easter;
	public GameObject image_bee;
	public GameObject image_icecream;
	public GameObject image_snowboarder;
	public GameObject image_catwoman;
	public GameObject image_bride;

	private void OnEnable()
	{
		// The helper is fetched only when no reference was assigned in the inspector.
		if(helper == null)
		{
			helper = GameObject.Find("GameManager").GetComponent<Helper2>();
		}
		// Clearing first keeps at most one image active, since each check below matches a
		// different string.
		disableAllOutits();

		// Comparisons are exact and case-sensitive, so a saved name that matches none of the
		// checks below leaves every image hidden.
		string outfit = PlayerPrefs.GetString("outfit_currentOutfit","regular");
		if(outfit == "regular")
			{image_normal.SetActive(true);}
		if(outfit == "chic")
			{image_chic.SetActive(true);}
		if(outfit == "sporty")
			{image_sporty.SetActive(true);}
		if(outfit == "smart")
			{image_smart.SetActive(true);}
		if(outfit == "skilled")
			{image_skilled.SetActive(true);}
		if(outfit == "friendly")
			{image_friendly.SetActive(true);}
		if(outfit == "musically")
			{image_musically.SetActive(true);}
		if(outfit == "diligent")
			{image_diligent.SetActive(true);}
		if(outfit == "lovely")
			{image_lovely.SetActive(true);}
		if(outfit == "speedy")
			{image_speedy.SetActive(true);}
		if(outfit == "halloween")
			{image_halloween.SetActive(true);}
		if(outfit == "christmas")
			{image_christmas.SetActive(true);}
		if(outfit == "valentine")
			{image_valentine.SetActive(true);}
		if(outfit == "easter")
			{image_easter.SetActive(true);}
		if(outfit == "bee")
			{image_bee.SetActive(true);}
		// The saved name for the icecream image is icy, not icecream.
		if(outfit == "icy")
			{image_icecream.SetActive(true);}
		if(outfit == "snowboarder")
			{image_snowboarder.SetActive(true);}
		if(outfit == "catwoman")
			{image_catwoman.SetActive(true);}
		if(outfit == "bride")
			{image_bride.SetActive(true);}
	}
	/// <summary>
	/// Every image field must be listed here; one left out could stay visible alongside the newly
	/// chosen outfit.
	/// </summary>
	private void disableAllOutits()
	{
		image_normal.SetActive(false);
		image_chic.SetActive(false);
		image_sporty.SetActive(false);
		image_smart.SetActive(false);
		image_skilled.SetActive(false);
		image_friendly.SetActive(false);
		image_musically.SetActive(false);
		image_diligent.SetActive(false);
		image_lovely.SetActive(false);
		image_speedy.SetActive(false);
		image_halloween.SetActive(false);
		image_christmas.SetActive(false);
		image_valentine.SetActive(false);
		image_easter.SetActive(false);
		image_bee.SetActive(false);
		image_icecream.SetActive(false);
		image_snowboarder.SetActive(false);
		image_catwoman.SetActive(false);
		image_bride.SetActive(false);
	}
}
