/*
 * Holds the selected game mode, persists it in PlayerPrefs and routes reward and bonus calls to
 * the GamemodeEntry of each of the five modes. Each public method picks its target entries by
 * comparing the mode string, and a string matching no mode does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Dialog_Gamemode : MonoBehaviour
{
	
	public Helper2 helper;
	public GameObject dialogObject;
	public GamemodeEntry mode_regular;
	public GamemodeEntry mode_hold;
	public GamemodeEntry mode_time;
	public GamemodeEntry mode_tactics;
	public GamemodeEntry mode_lucky;
	private List<Toggle> allToggles = new List<Toggle>();
	public string currentGamemode = string.Empty;
	private string[] modes = {"regular", "hold", "time", "tactics", "lucky"};

	void Start () 
	{

	}

	void OnEnable()
	{
	  currentGamemode = PlayerPrefs.GetString("mode_currentGamemode", "regular");
      // Collects every Toggle under the dialog object so removeAllToggles can switch them all off.
      allToggles.AddRange(dialogObject.gameObject.GetComponentsInChildren<Toggle>());
      helper.flagManager.removeFlag("playChange");
	}

    public void removeAllToggles()
    {
      for (int i = 0; i < allToggles.Count; i++)
      {
        allToggles[i].isOn = false;
      }
    }

	public void setGamemode(string kind)
	{
	  print("setGamemode to "+kind);
	  currentGamemode = kind;
	  // The mode also goes to the canvas manager and is saved so the next OnEnable restores it.
	  helper.canvasManager.gameMode = kind;
	  PlayerPrefs.SetString("mode_currentGamemode", currentGamemode);
	}
	
	public void checkForReward(string kind, int amount)
	{
      // There is no regular branch here, so "regular" forwards no reward; checkForPerfectReward
      // below does include regular.
      if(kind == "hold") {mode_hold.checkForReward(amount);}
      if(kind == "time") {mode_time.checkForReward(amount);}
      if(kind == "tactics") {mode_tactics.checkForReward(amount);}
      if(kind == "lucky") {mode_lucky.checkForReward(amount);}
	}

	public void checkForPerfectReward(string kind, int size)	
	{
      if(kind == "regular") {mode_regular.checkForPerfectReward(size);}
      if(kind == "hold") {mode_hold.checkForPerfectReward(size);}
      if(kind == "time") {mode_time.checkForPerfectReward(size);}
      if(kind == "tactics") {mode_tactics.checkForPerfectReward(size);}
      if(kind == "lucky") {mode_lucky.checkForPerfectReward(size);}
	}
	
	public void addBonus(string kind, int size)
	{
	  string text = string.Empty;

      // A bonus goes to each of the four modes other than the one named; for example "time" gives
      // it to regular, hold, tactics and lucky.
      if(kind == "regular")
      {
      mode_hold.addBonus(size);
      mode_time.addBonus(size);
      mode_tactics.addBonus(size);
      mode_lucky.addBonus(size);
      }
      if(kind == "hold")
      {
      mode_regular.addBonus(size);
      mode_time.addBonus(size);
      mode_tactics.addBonus(size);
      mode_lucky.addBonus(size);
      }
      if(kind == "time")
      {
      mode_regular.addBonus(size);
      mode_hold.addBonus(size);
      mode_tactics.addBonus(size);
      mode_lucky.addBonus(size);
      }
      if(kind == "tactics")
      {
      mode_regular.addBonus(size);
      mode_hold.addBonus(size);
      mode_time.addBonus(size);
      mode_lucky.addBonus(size);
      }
      if(kind == "lucky")
      {
      mode_regular.addBonus(size);
      mode_hold.addBonus(size);
      mode_time.addBonus(size);
      mode_tactics.addBonus(size);
      }
	}
}
