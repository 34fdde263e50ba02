/*
 * Drives one tile of the city-map building picker. setContent shows the building's icon, a reward
 * color by Type, its short name or "Used", and its anchor markers. Clicking toggles the tile's
 * frame and selection. Only one tile stays selected: choosing another clicks the previous one off.
 * Every change ends in CityMap.check_insertBuilding.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CityMap_select : MonoBehaviour
{
	
	//describes all buildable components on the city map (house a, house b, house c..)

	public Helper2 helper;
	
	/// <summary>
	/// The north, east, south and west anchor fields.
	/// </summary>
	public bool bool_anchor_north;
	public bool bool_anchor_east;
	public bool bool_anchor_south;
	public bool bool_anchor_west;

	public GameObject go_anchor_north;
	public GameObject go_anchor_east;
	public GameObject go_anchor_south;
	public GameObject go_anchor_west;
	
	public GameObject go_grayedOut;

	public Image graphic;
	public Image background; 
	public Image rewardGraphic;
	
	public Text text_name;
	
	public GameDataEditor.GDErevCityUpgradesData data;

	private bool selected;
	public void setContent(GameDataEditor.GDErevCityUpgradesData data)
	{
		this.data = data;
		if (helper == null)
		{
			helper = GameObject.Find("GameManager").GetComponent<Helper2>();
		}

		Sprite sprite = helper.loadSprite("CityIcons",data.Graphic);
		graphic.GetComponent<Image>().sprite = sprite;
		setColor();
		
		// Used buildings are grayed out and labelled "Used" instead of their short name.
		if (data.Used)
		{
			text_name.text = "Used";
			go_grayedOut.SetActive(true);
		}
		else
		{
			text_name.text = data.NameShort;
			go_grayedOut.SetActive(false);
		}

		go_anchor_north.SetActive(data.A_n);
		go_anchor_east.SetActive(data.A_e);
		go_anchor_south.SetActive(data.A_s);
		go_anchor_west.SetActive(data.A_w);
	}

	void setColor()
	{
		// Types "1" to "4" each get a color; any other Type leaves the reward graphic fully
		// transparent.
		var col = new Color32(0,0,0,0);
		if (data.Type == "1")
		{
			col = new Color32(255,0,0,255);	//red
		}

		if (data.Type == "2")
		{
			col = new Color32(0,22,255,255);	//blue
		}

		if (data.Type == "3")
		{
			col = new Color32(188,0,255,255);	//purple
		}	

		if (data.Type == "4")
		{
			col = new Color32(255,155,0,255);	//orange
		}	
		
		rewardGraphic.color = col;
	}

	/// <summary>
	/// Clicks on a used tile are ignored.
	/// </summary>
	public void click_outside()
	{
		if (data.Used)
		{
			return;
		}

		click();
	}

	
	public void click()
	{
		selected = !selected;
		
		setFrame();
		setSelected();
	}

	void setFrame()
	{
		if (selected)
		{
			// Selected tiles get a thicker red outline; deselected ones return to a thin gray
			// outline.
			background.GetComponent<Outline>().effectColor = new Color32(186, 0, 0,128); 
			background.GetComponent<Outline>().effectDistance = new Vector2(4,4);
		}
		else
		{
			background.GetComponent<Outline>().effectColor = new Color32(186, 186, 186,128); 		
			background.GetComponent<Outline>().effectDistance = new Vector2(2,2);
		}
	}

	void setSelected()
	{
		if (helper.cityMap.current_cityMap_select == this)
		{
			helper.cityMap.current_cityMap_select = null;
		}
		else 
		{
			
			// Clicking the previous tile toggles it off, and its own setSelected clears the
			// current tile and rechecks insertion. Only then is this tile made current.
			if (helper.cityMap.current_cityMap_select != null && helper.cityMap.current_cityMap_select != this)
			{
				helper.cityMap.current_cityMap_select.click();
				helper.cityMap.current_cityMap_select = this;
			}
			else if (helper.cityMap.current_cityMap_select == null)
			{
				helper.cityMap.current_cityMap_select = this;
			}
		}
		

		helper.cityMap.check_insertBuilding();
	}
}
