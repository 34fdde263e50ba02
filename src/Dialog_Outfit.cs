/*
 * Keeps the chosen outfit in PlayerPrefs and routes reward checks to one of nine outfit entries.
 * OnEnable loads the saved choice and collects the toggles under dialogObject, and
 * removeAllToggles later switches them off. setOutfit saves a new choice and, when called with
 * "inside", cycles three panels so they refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Dialog_Outfit : MonoBehaviour
{
	private void Start()
	{
		MonoBehaviour.print("outfit toggles.Count = " + this.allToggles.Count);
	}

	private void OnEnable()
	{
		this.currentOutfit = PlayerPrefs.GetString("outfit_currentOutfit", "regular");
		// Collects only toggles on active objects, because GetComponentsInChildren is called
		// without includeInactive. They are appended to whatever the list already holds.
		this.allToggles.AddRange(this.dialogObject.gameObject.GetComponentsInChildren<Toggle>());
	}

	public void removeAllToggles()
	{
		for (int i = 0; i < this.allToggles.Count; i++)
		{
			this.allToggles[i].isOn = false;
		}
	}

	public void setOutfit(string kind, string where)
	{
		MonoBehaviour.print("setOutfit to " + kind);
		this.currentOutfit = kind;
		PlayerPrefs.SetString("outfit_currentOutfit", this.currentOutfit);
		// Switching the three panels off and on again re-runs their OnDisable and OnEnable, so
		// they redraw with the new outfit. outfit_hasChoosen is set to 1 only on this path.
		if (where == "inside")
		{
			this.dialogObject.SetActive(false);
			this.dialogObject.SetActive(true);
			this.moreDialog.SetActive(false);
			this.moreDialog.SetActive(true);
			this.achievementPopup.SetActive(false);
			this.achievementPopup.SetActive(true);
			PlayerPrefs.SetInt("outfit_hasChoosen", 1);
		}
	}

	/// <summary>
	/// Routes a stat kind to its outfit entry, e.g. "birds" to outfit_sporty and "highSociety" to
	/// outfit_chic. A kind that matches none of these does nothing.
	/// </summary>
	public void checkForReward(string kind, int amount)
	{
		if (kind == "birds")
		{
			this.outfit_sporty.checkForReward(amount);
		}
		if (kind == "highSociety")
		{
			this.outfit_chic.checkForReward(amount);
		}
		if (kind == "smart")
		{
			this.outfit_smart.checkForReward(amount);
		}
		if (kind == "skilled")
		{
			this.outfit_skilled.checkForReward(amount);
		}
		if (kind == "friendly")
		{
			this.outfit_friendly.checkForReward(amount);
		}
		if (kind == "musically")
		{
			this.outfit_musically.checkForReward(amount);
		}
		if (kind == "diligent")
		{
			this.outfit_diligent.checkForReward(amount);
		}
		if (kind == "lovely")
		{
			this.outfit_lovely.checkForReward(amount);
		}
		if (kind == "speedy")
		{
			this.outfit_speedy.checkForReward(amount);
		}
	}

	public Helper2 helper;

	public GameObject dialogObject;

	public GameObject moreDialog;

	public GameObject achievementPopup;

	public OutfitEntry outfit_chic;

	public OutfitEntry outfit_sporty;

	public OutfitEntry outfit_smart;

	public OutfitEntry outfit_skilled;

	public OutfitEntry outfit_friendly;

	public OutfitEntry outfit_musically;

	public OutfitEntry outfit_diligent;

	public OutfitEntry outfit_lovely;

	public OutfitEntry outfit_speedy;

	private List<Toggle> allToggles = new List<Toggle>();

	public string currentOutfit = string.Empty;
}
