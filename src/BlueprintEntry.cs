/*
 * Shows one building blueprint and handles its cooldown. blueprintData.Time equal to OrigTime
 * means ready to build, and any other value means cooling down. Building lowers Time by one, and
 * checkTime then starts a countdown coroutine from coroutineManager; each reduceTime call takes
 * one second off. At 0, resetTime restores OrigTime and stops the coroutine. A build uses up one
 * "buildings_left" and adds citizens in ten-floor levels to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameDataEditor;
using System.Collections.Generic;
using System;

public class BlueprintEntry : MonoBehaviour {

	public Helper2 helper;
	public Text text_name;
	public Text text_category;
	public Text text_life;
	public Text text_height;
	public Text text_base;
	public Text text_luck;
	public Text text_time;
	public Text text_button;
	public Button button_buildNow;

	public GDErevBlueprintsData blueprintData;

	IEnumerator coroutine;

	void Start () {
		helper = GameObject.Find("GameManager").GetComponent<Helper2>();
	}
	
	public void setContent(GDErevBlueprintsData data){
		blueprintData = data;
		text_name.text = blueprintData.Name;
		text_category.text = blueprintData.Category;
		text_life.text = blueprintData.Life;
		text_height.text = "Floors: "+ blueprintData.HeightMin +" - "+ blueprintData.HeightMax;
		text_base.text = "Base: "+ blueprintData.Base+"%";
		text_luck.text = "Luck: "+ blueprintData.Luck+"%";

		checkTime();
		updateBuyButton();

	}

	void checkTime(){
		if(blueprintData.Time == blueprintData.OrigTime){
			text_time.text = "Ready to use";
		}else{
			// Time is shown as seconds, clamped at zero; for example, 3725 displays "01:02:05".
			// The null check keeps a second coroutine from starting while one is running.
			text_time.text = "Ready in "+new TimeSpan(0,0,Math.Max(blueprintData.Time,0)).ToString();
			if(coroutine == null){
				coroutine = helper.coroutineManager.blueprintEntry_reduceTime(this);
				helper.coroutineManager.startCoroutine_blueprintEntry_reduceTime(coroutine);
			}
		}
		
	}

	public void reduceTime(){
		blueprintData.Time--;
		
		// Only exactly 0 resets; for example, with OrigTime 60, the build sets Time to 59 and the
		// 59th call resets it.
		if (blueprintData.Time == 0) {
			resetTime();
		} else {
			checkTime();
		}
		
	}
	
	void resetTime(){
		blueprintData.Time = blueprintData.OrigTime;
		// The coroutine is stopped before the reference is cleared, so the following checkTime can
		// start a fresh one next time.
		helper.coroutineManager.stopCoroutine_blueprintEntry_reduceTime(coroutine);
		coroutine = null;
		checkTime();
		updateBuyButton();
	}

	public void updateBuyButton(){
		// The button is greyed while cooling down or when no builds are left, with a default of 5.
		if(blueprintData.Time != blueprintData.OrigTime || PlayerPrefs.GetInt("buildings_left",5) == 0 ){
			button_buildNow.GetComponent<Image>().color = new Color32(152,152,152,255);
		}else{
			button_buildNow.GetComponent<Image>().color = new Color32(146,113,126,255);
		}
	}

	public void buildNow(){
		print ("Start buildNow");

		if(PlayerPrefs.GetInt("buildings_left",5) > 0){ //check if we have enough buildings left
			if(blueprintData.Time == blueprintData.OrigTime){ //check if ready to build
				buildBuilding();
				updateBuyButton();
				checkTime();
			}
		}else{
			print("No buildings left");
		}

	}

	void buildBuilding(){
		print ("Start buildBuilding");
		// Being one below OrigTime is enough for checkTime to treat the entry as cooling down.
		blueprintData.Time--; //set so that it can't be built again

		// Ground-floor citizens are Base percent of 30; for example, Base 50 gives 15.
		float basement = 30f * blueprintData.Base / 100f; //calculate basement citizens
		System.Random rnd = new System.Random();
		// HeightMin 2 and HeightMax 4 give Next(200,400), whose upper bound is exclusive. A roll
		// of 317 becomes 31.7, then 32 floors.
		float height = rnd.Next((int)(blueprintData.HeightMin*100),(int)(blueprintData.HeightMax*100))/10f;
		height = (int)Math.Round(height,0);
		// Citizens drop by 25/height per floor; at 25 floors that is one fewer per floor.
		float reduction = 25 / height;

		int luckBonus = 1;
		// Next(0,100) yields 0 to 99, so Luck 30 doubles citizens on 30 of the 100 outcomes.
		if(blueprintData.Luck > rnd.Next(0,100)){
			luckBonus = 2;
			print ("Got luckbonus");
		}
		print ("basement = "+ basement +"; height = "+ height +"; reduction = "+ reduction+"; luckBonus = "+ luckBonus);

		int totalCitizens = 0;
		int levelCitizens = 0;
		int actualLevel = 1;
		int floorCounter = 0;
		// The loop runs height+1 times (0 to height), flushing every ten floors and at the last
		// one. With height 32, levels 1 to 3 each get 10 floors and level 4 gets 3.
		for (int i = 0; i <= height; i++) {

			// The value is cut to an int before doubling. It can drop below zero on high floors;
			// for example, basement 15 and reduction 1 give -5 at floor 20.
			int citizens = (int)(basement - (reduction * i)) * luckBonus;
			totalCitizens += citizens;
			levelCitizens += citizens;
			floorCounter++;
			if(floorCounter == 10 || i == height){
				PlayerPrefs.SetFloat("rev_level_"+actualLevel+"_citizens", PlayerPrefs.GetFloat("rev_level_"+actualLevel+"_citizens")+levelCitizens);
				print ("Level "+ actualLevel +" citizens = "+levelCitizens+"; totalCitizens = "+totalCitizens);

				levelCitizens = 0;
				floorCounter = 0;
				actualLevel++;
			}
		}

		// The stored max is height/10, so 32 floors gives 3.2.
		if(PlayerPrefs.GetFloat("rev_maxLevel") < height/10){
			PlayerPrefs.SetFloat("rev_maxLevel",height/10);
		}

		helper.tower.updateTowerEntries();
		PlayerPrefs.SetInt("buildings_left", (PlayerPrefs.GetInt("buildings_left",5) - 1));
		helper.canvasManager.SetHeaderValue("buildings_left");
	}

	public void calculateOfflineProgress(){
		print ("calculateOfflineProgress: "+blueprintData.Name+"/"+blueprintData.Time);
		// Time off is applied only to a blueprint that is cooling down. If the elapsed time goes
		// past zero, the entry resets as if the countdown had finished.
		if(blueprintData.Time < blueprintData.OrigTime){
			blueprintData.Time -= Helper2.timeDiff;

			if(blueprintData.Time <= 0){
				resetTime();
			}
		}


	}
}
