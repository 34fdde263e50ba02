/*
 * Drives a settings panel. It copies stored PlayerPrefs flags onto UI toggles, writes each toggle
 * change back and applies its side effect, and wipes progress for a new game while keeping gold
 * and the playthrough count. It also handles Google Play Games sign-in, achievements, leaderboards
 * and cloud save/load. initializeSettings sets soundSetting and fastStacking as well as the
 * toggles, so it must run before those fields are read. Cloud save and load pass through
 * checkForConflict, which compares local playtime with the last known saved playtime and shows a
 * confirmation dialog; checkIgnore then repeats the same action with a one-shot bypass.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using EasyMobile;
using System.Text;

public class Dialog_Settings : MonoBehaviour {

	// VARIABLES
	public Helper2 helper;

	/// <summary>
	/// Most settings store 0 for on and 1 for off, so a missing key (default 0) reads as on; the
	/// stacking flag is the exception and stores 1 for on.
	/// </summary>
	public Toggle toggle_music;
	public Toggle toggle_sound;
	public Toggle toggle_lefthand;
	public Toggle toggle_prestige;
	public Toggle toggle_baseLoss;
	public Toggle toggle_adSkips;
	public Toggle toggle_stacking;
	public Toggle toggle_notifications;
	public Toggle toggle_updates;

	public GameObject dialog_notReady;
	public Text text_notReady;

	public GameObject dialog_funFacts;
	public Text text_funFacts;

	public GameObject dialog_newGameExtreme;

	public GameObject dialog_googlePlay;
	public Text text_googleSigned_button;
	public Text text_googleSigned;
	public GameObject pleaseWait;
	public Text text_pleaseWait;
	public Text text_playtime_save;
	public Text text_playtime_load;
	/// <summary>
	/// Playtimes in seconds: playtime_all is the local total read from PlayerPrefs, and
	/// playtime_saved is the last value known for the cloud save, where 0 means unknown or no save.
	/// </summary>
	private int playtime_all;
	private int playtime_saved;
	public GameObject dialog_check;
	public Text text_check_header;
	public Text text_check_footer;
	/// <summary>
	/// Records whether the open confirmation belongs to "save" or "load", so checkIgnore can repeat
	/// that action.
	/// </summary>
	private string saveLoad = string.Empty;
	/// <summary>
	/// One-shot bypass set by checkIgnore; checkForConflict clears it on its next call and returns
	/// false.
	/// </summary>
	private bool ignoreConflict;

	public bool soundSetting = true;
	private string testPlayerstate = string.Empty;

	/// <summary>
	/// Counts calls to getPlayerstate; the export runs on every seventh call and the count then
	/// restarts at zero.
	/// </summary>
	private int playerState_counter;
	public bool fastStacking;

	// METHODS
	public void initializeSettings(){

		// check for music enable
		if(PlayerPrefs.GetInt("settings_music", 0) == 0){
			toggle_music.isOn = true;
		}else{
			toggle_music.isOn = false;
		}

		// check for sound enable
		if(PlayerPrefs.GetInt("settings_sound", 0) == 0){
			toggle_sound.isOn = true;
			soundSetting = true;
		}else{
			toggle_sound.isOn = false;
			soundSetting = false;
		}

		// check for lefthand enable
		if(PlayerPrefs.GetInt("settings_lefthand", 0) == 0){
			toggle_lefthand.isOn = true;
		}else{
			toggle_lefthand.isOn = false;
		}

		// check for prestige enable
		if(PlayerPrefs.GetInt("settings_prestige", 0) == 0){
			toggle_prestige.isOn = true;
		}else{
			toggle_prestige.isOn = false;
		}

		// check for baseLoss enable
		if(PlayerPrefs.GetInt("settings_baseLoss", 0) == 0){
			toggle_baseLoss.isOn = true;
		}else{
			toggle_baseLoss.isOn = false;
		}

		// check for adSkips enable
		if(PlayerPrefs.GetInt("settings_adSkips", 0) == 0){
			toggle_adSkips.isOn = true;
		}else{
			toggle_adSkips.isOn = false;
		}

		// check for stacking enable
		if(PlayerPrefs.GetInt("settings_stacking", 0) == 1){
			toggle_stacking.isOn = true;
			fastStacking = true;
		}else{
			toggle_stacking.isOn = false;
			fastStacking = false;
		}

		// check for notifications enable
		if(PlayerPrefs.GetInt("settings_notifications", 0) == 0){
			toggle_notifications.isOn = true;
		}else{
			toggle_notifications.isOn = false;
		}

		// check for update enable
		if(PlayerPrefs.GetInt("settings_updates", 0) == 0){
			toggle_updates.isOn = true;
		}else{
			toggle_updates.isOn = false;
		}
	}

	public void toggleChanged_music(bool newValue){
		if(newValue == true){
			print("toggleChanged_music to true");

			PlayerPrefs.SetInt("settings_music", 0);

			// Music plays from the canvas manager's AudioSource, while sound effects use the
			// helper's own AudioSource.
			helper.canvasManager.GetComponent<AudioSource>().Play();
		}else{
			print("toggleChanged_music to false");

			PlayerPrefs.SetInt("settings_music", 1);
			helper.canvasManager.GetComponent<AudioSource>().Stop();
		}
	}

	public void toggleChanged_sound(bool newValue){
		if(newValue == true){
			print("toggleChanged_sound to true");

			PlayerPrefs.SetInt("settings_sound", 0);
			soundSetting = true;

			helper.GetComponent<AudioSource>().Play();
		}else{
			print("toggleChanged_sound to false");

			PlayerPrefs.SetInt("settings_sound", 1);
			soundSetting = false;

			helper.GetComponent<AudioSource>().Stop();
		}
	}

	public void toggleChanged_lefthand(bool newValue){
		if(newValue == true){
			print("toggleChanged_lefthand to true");

			PlayerPrefs.SetInt("settings_lefthand", 0);

			// Both branches call the same refresh after the preference is written, so the new
			// value is already stored when changeSpeedUpButton runs.
			helper.speedUpManager.changeSpeedUpButton();
		}else{
			print("toggleChanged_lefthand to false");

			PlayerPrefs.SetInt("settings_lefthand", 1);

			helper.speedUpManager.changeSpeedUpButton();
		}
	}

	public void toggleChanged_prestige(bool newValue){
		if(newValue == true){
			print("toggleChanged_prestige to true");

			PlayerPrefs.SetInt("settings_prestige", 0);
		}else{
			print("toggleChanged_prestige to false");

			PlayerPrefs.SetInt("settings_prestige", 1);
		}
	}

	public void toggleChanged_baseLoss(bool newValue){
		if(newValue == true){
			print("toggleChanged_baseLoss to true");

			PlayerPrefs.SetInt("settings_baseLoss", 0);

			// Only turning base loss on raises the helper's update flag; turning it off just
			// stores the value.
			helper.updateBasementLoss = true;
		}else{
			print("toggleChanged_baseLoss to false");

			PlayerPrefs.SetInt("settings_baseLoss", 1);
		}
	}

	public void toggleChanged_adSkips(bool newValue){
		if(newValue == true){
			print("toggleChanged_adSkips to true");

			PlayerPrefs.SetInt("settings_adSkips", 0);
		}else{
			print("toggleChanged_adSkips to false");

			PlayerPrefs.SetInt("settings_adSkips", 1);
		}
	}

	public void toggleChanged_stacking(bool newValue){
		if(newValue == true){
			print("toggleChanged_stacking to true");

			// Here 1 means on, which matches the inverted check in initializeSettings.
			PlayerPrefs.SetInt("settings_stacking", 1);
			fastStacking = true;
		}else{
			print("toggleChanged_stacking to false");

			PlayerPrefs.SetInt("settings_stacking", 0);
			fastStacking = false;
		}
	}

	public void toggleChanged_notifications(bool newValue){
		if(newValue == true){
			print("toggleChanged_notifications to true");

			PlayerPrefs.SetInt("settings_notifications", 0);
		}else{
			print("toggleChanged_notifications to false");

			PlayerPrefs.SetInt("settings_notifications", 1);

			// Turning notifications off also cancels any already scheduled; turning them on
			// schedules nothing here.
			helper.notifyManager.cancelAllNotifications();
		}
	}

	public void toggleChanged_updates(bool newValue){
		if(newValue == true){
			print("toggleChanged_updates to true");

			PlayerPrefs.SetInt("settings_updates", 0);
		}else{
			print("toggleChanged_updates to false");

			PlayerPrefs.SetInt("settings_updates", 1);
		}
	}

	public void start_newGame(){
		// save crucial values
		int gold = PlayerPrefs.GetInt("gold", 0);
		// Gold and the playthrough count are read before the wipe because DeleteAll removes every
		// key, settings included, and those settings then fall back to their defaults.
		int playthroughs = PlayerPrefs.GetInt("statistics_playthroughs", 0);

		// clear data
		PlayerPrefs.DeleteAll();

		// load crucial values
		PlayerPrefs.SetInt("gold", gold);
		PlayerPrefs.SetInt("statistics_playthroughs", playthroughs);

		// cancel notification
		helper.notifyManager.cancelNotification_task();

		// log event
		helper.analytics.logEvent_statistics("used", "newGame", string.Empty);

		// reset time span
		Helper2.timeDiff = 0;

		// reload scene
		Application.LoadLevel(0);
	}

	public void show_newGameExtreme(){
		dialog_newGameExtreme.SetActive(true);
	}

	public void start_newGameExtreme(){
		// save crucial values
		int gold = PlayerPrefs.GetInt("gold", 0);
		int playthroughs = PlayerPrefs.GetInt("statistics_playthroughs", 0);

		// clear data
		PlayerPrefs.DeleteAll();

		// load crucial values
		PlayerPrefs.SetInt("gold", gold);
		// The extreme variant differs from start_newGame only by this flag and the logged event
		// name.
		PlayerPrefs.SetInt("settings_extremeMode", 1);
		PlayerPrefs.SetInt("statistics_playthroughs", playthroughs);

		// cancel notification
		helper.notifyManager.cancelNotification_task();

		// log event
		helper.analytics.logEvent_statistics("used", "newGameExtreme", string.Empty);

		// reset time span
		Helper2.timeDiff = 0;

		// reload scene
		Application.LoadLevel(0);
	}

	/// <summary>
	/// Opens the Play Games dialog, labels the button by whether GameServices reports itself
	/// initialized, and starts refreshing the playtime labels. cr_google_signInOut calls it again
	/// to redraw the dialog after an operation.
	/// </summary>
	public void google_showDialog(){
		dialog_googlePlay.SetActive(true);

		bool isE = GameServices.IsInitialized();
		if(isE == true){
			text_googleSigned_button.text = "Sign Out";
			text_googleSigned.text = "You are signed in into Google Play Games.";
		}else{
			text_googleSigned_button.text = "Sign In";
			text_googleSigned.text = "You are not signed in into Google Play Games.";
		}

		StartCoroutine(cr_setPlaytimeText());
	}

	public void google_signInOut(){
		bool b = GameServices.IsInitialized();

		// if signed in, sign out
		if(b == true){
			GameServices.SignOut();

			text_pleaseWait.text = "Signing out.";

			// Clearing the cached handle makes a later cloud save skip its write until a new
			// handle is opened.
			helper.googleManager.mySavedGame = null;
		}
		// sign in
		else{
			GameServices.Init();

			text_pleaseWait.text = "Signing in.";
		}

		text_googleSigned.gameObject.SetActive(false);
		pleaseWait.SetActive(true);

		// Two delayed refreshes, at 2 and 5 seconds, each hide the overlay and redraw the dialog
		// if it is still open, so a sign-in that finishes after the first refresh is still shown
		// by the second.
		StartCoroutine(cr_google_signInOut(2));
		StartCoroutine(cr_google_signInOut(5));
	}

	/// <summary>
	/// Shared timer for every wait message: after the given seconds it restores the status text,
	/// hides the overlay, and redraws the dialog only if it is still active.
	/// </summary>
	IEnumerator cr_google_signInOut(int time){
		yield return new WaitForSeconds(time);

		text_googleSigned.gameObject.SetActive(true);
		pleaseWait.SetActive(false);

		if(dialog_googlePlay.activeSelf == true){
			google_showDialog();
		}
	}

	public void google_showAchievements(){
		bool b = GameServices.IsInitialized();

		if(b == true){
			GameServices.ShowAchievementsUI();
		}else{
			setWaitingText("Not signed in.", 2);
		}
	}

	public void google_showLeaderboards(){
		bool b = GameServices.IsInitialized();

		if(b == true){
			GameServices.ShowLeaderboardUI();
		}else{
			setWaitingText("Not signed in.", 2);
		}
	}

	public void google_game_save(){
		bool b = GameServices.IsInitialized();
		if(b == true){
			// checkForConflict returns true whenever it has shown a dialog or message, so the save
			// starts here only on the bypass pass that follows checkIgnore.
			if(checkForConflict("save") == false){
				StartCoroutine(cr_google_game_save());

				setWaitingText("Saving to cloud.", 3);
			}
		}else{
			setWaitingText("Not signed in.", 2);
		}
	}
	
	/// <summary>
	/// Waits one frame, then writes the serialized player state to the cached handle only if one
	/// exists. On a write, the saved playtime becomes the current playtime, so later conflict
	/// checks compare against it.
	/// </summary>
	public IEnumerator cr_google_game_save(){
		helper.addDebugPrint("google_game_save START");
		
		yield return null;

		if(helper.googleManager.mySavedGame != null){
			string s = helper.prestige.getPlayerstateString();
			byte[] data = helper.googleManager.ToBytes(s);
			helper.googleManager.WriteSavedGame(helper.googleManager.mySavedGame, data);

			playtime_saved = playtime_all;
			text_playtime_load.text = "Saved Playtime:\n" + changeTimeFormat(playtime_saved);
		}

		helper.addDebugPrint("google_game_save END");
	}

	public void google_game_load(){
		bool b = GameServices.IsInitialized();
		if(b == true){
			if(checkForConflict("load") == false){
				StartCoroutine(cr_google_game_load());

				setWaitingText("Loading from cloud.", 4);
			}
		}else{
			setWaitingText("Not signed in.", 2);
		}
	}

	public IEnumerator cr_google_game_load(){
		helper.addDebugPrint("cr_google_game_load START");

		// Each step gets a fixed two seconds to fill mySavedGame, and then stringLoaded, before
		// they are read; if no handle appears, no state is applied.
		helper.googleManager.OpenSavedGame();
		yield return new WaitForSeconds(2);

		if(helper.googleManager.mySavedGame != null){
			helper.googleManager.ReadSavedGame(helper.googleManager.mySavedGame);
			yield return new WaitForSeconds(2);

			string playerstate = helper.googleManager.stringLoaded;
			helper.prestige.setPlayerstate(playerstate);
		}

		helper.addDebugPrint("cr_google_game_load END");

	}

	/// <summary>
	/// Returns true whenever a dialog or message was shown, which stops the caller. For example, a
	/// save with 100 local and 500 saved seconds asks to override; a load with 500 local and 100
	/// saved asks to confirm; a load with saved 0 reports no save; every other case shows a plain
	/// "Are you sure?". Only the bypass returns false.
	/// </summary>
	private bool checkForConflict(string kind){
		// Stored before the bypass check so that checkIgnore knows which action the dialog
		// confirmed.
		saveLoad = kind;

		if(ignoreConflict == true){
			ignoreConflict = false;
			return false;
		}

		if(kind == "save" && playtime_all < playtime_saved){
			showCheckDialog(kind);
			return true;
		}

		if(kind == "load" && playtime_all > playtime_saved){
			if(playtime_saved == 0){
				setWaitingText("No saved game found.", 2);
			}else{
				showCheckDialog(kind);
			}

			return true;
		}

		showCheckDialog("normal");
		return true;
	}

	/// <summary>
	/// kind selects the header text, and the footer always lists both playtimes.
	/// </summary>
	private void showCheckDialog(string kind){
		dialog_check.SetActive(true);

		if(kind == "save"){
			text_check_header.text = "The saved playtime is longer than your current playtime. Do you really want to override it?";
		}
		
		if(kind == "load"){
			text_check_header.text = "The saved playtime is shorter than your current playtime. Do you really want to load?";
		}

		if(kind == "normal"){
			text_check_header.text = "\nAre you sure?";
		}

		string pTMine = changeTimeFormat(playtime_all);
		string pTSave = changeTimeFormat(playtime_saved);

		text_check_footer.text = "Your playtime: " + pTMine + "\nSaved playtime: " + pTSave;
	}

	/// <summary>
	/// Sets the bypass before calling back in, so the repeated call's checkForConflict returns
	/// false and the action runs. saveLoad is cleared afterwards so a later call cannot repeat a
	/// stale action.
	/// </summary>
	public void checkIgnore(){
		ignoreConflict = true;
		dialog_check.SetActive(false);

		if(saveLoad == "save"){
			google_game_save();
		}

		if(saveLoad == "load"){
			google_game_load();
		}

		saveLoad = string.Empty;
	}

	/// <summary>
	/// Hides the status line, shows the overlay with the given text, and reuses the sign-in timer
	/// to undo both after the given seconds.
	/// </summary>
	private void setWaitingText(string text, int time){
		text_pleaseWait.text = text;
		text_googleSigned.gameObject.SetActive(false);
		pleaseWait.SetActive(true);

		StartCoroutine(cr_google_signInOut(time));
	}

	/// <summary>
	/// Drops zero parts and seconds and joins the rest with spaces: 90061 becomes "1d 1h 1m", 3600
	/// becomes "1h", and anything under 60 becomes an empty string. Days have no upper limit, while
	/// hours stay within 0–23 and minutes within 0–59.
	/// </summary>
	private string changeTimeFormat(int time){
		TimeSpan ts = TimeSpan.FromSeconds(time);

		// Get its value in days, hours and minutes.
		var d = ts.Days;
		var h = ts.Hours;
		var m = ts.Minutes;

		string result = string.Empty;

		if(d > 0){
			result = d + "d";
		}

		if(h > 0){
			if(result.Length > 0){
				result += " ";
			}

			result = result + h + "h";
		}

		if(m > 0){
			if(result.Length > 0){
				result += " ";
			}

			result = result + m + "m";
		}

		print("changeTimeFormat: " + time + " -> " + result);

		return result;
	}

	/// <summary>
	/// Shows the cached saved playtime if it is known. Otherwise it leaves "Loading..." in place,
	/// asks the manager to open the save and waits two seconds; this coroutine does not fill in the
	/// saved value itself.
	/// </summary>
	private IEnumerator cr_setPlaytimeText(){
		playtime_all = PlayerPrefs.GetInt("playtime_all", 0);
		text_playtime_save.text = "Current Playtime:\n" + changeTimeFormat(playtime_all);

		print("playtime_all = " + playtime_all);
		print("playtime_saved = " + playtime_saved);

		text_playtime_load.text = "Loading...";
		if(playtime_saved > 0){
			text_playtime_load.text = "Saved Playtime:\n" + changeTimeFormat(playtime_saved);
		}else{
			helper.googleManager.OpenSavedGame();
			yield return new WaitForSeconds(2);
		}
	}

	/// <summary>
	/// Reads the open save, waits two seconds for stringLoaded, and extracts its playtime into
	/// playtime_saved for later conflict checks. A missing handle and a playtime of 0 both show
	/// that no save was found.
	/// </summary>
	public IEnumerator cr_displaySavedGame(){
		print("cr_displaySavedGame");

		if(helper.googleManager.mySavedGame != null){
			helper.googleManager.ReadSavedGame(helper.googleManager.mySavedGame);
			yield return new WaitForSeconds(2);
			
			string playerstate = helper.googleManager.stringLoaded;
			playtime_saved = helper.prestige.loadPlaytime(playerstate);
			text_playtime_load.text = "Saved Playtime:\n" + changeTimeFormat(playtime_saved);

			if(playtime_saved == 0){
				text_playtime_load.text = "No saved\ngame found.";
			}
		}else{
			text_playtime_load.text = "No saved\ngame found.";
		}
	}

	public void show_dialog(string button){
		// These dialogs stay locked while the playthrough count is 0; the count survives a new
		// game because start_newGame carries it over.
		int val = PlayerPrefs.GetInt("statistics_playthroughs", 0);
		
		if(val == 0){
			show_notReady(button);
		}else{
			if(button == "New Game Extreme"){
				show_newGameExtreme();
			}

			if(button == "Fun Facts"){
				show_funFacts();
			}
		}
	}

	public void show_notReady(string button){
		dialog_notReady.SetActive(true);
		text_notReady.text = "Sir, to unlock the <b>" + button + "</b> you have to beat the game first.";
	}

	public void show_funFacts(){
		dialog_funFacts.SetActive(true);
		
		int birdsClicked = PlayerPrefs.GetInt("statistics_birdsClicked", 0);
		int speedUps = PlayerPrefs.GetInt("statistics_speedUps", 0);
		// These counters are stored with SetString, so they are read as strings and parsed here as
		// doubles.
		double prestigeInvestors = Convert.ToDouble(PlayerPrefs.GetString("statistics_prestigeInvestors", "0"));
		int prestigeRestarts = PlayerPrefs.GetInt("statistics_prestigeRestarts", 0);
		int spins = PlayerPrefs.GetInt("statistics_spins", 0);
		int shuffles = PlayerPrefs.GetInt("statistics_shuffles", 0);
		int chargerStarted = PlayerPrefs.GetInt("statistics_chargerStarted", 0);
		int chargerCharges = PlayerPrefs.GetInt("statistics_chargerCharges", 0);
		int taskStarted = PlayerPrefs.GetInt("statistics_taskStarted", 0);
		int takSuccessful = PlayerPrefs.GetInt("statistics_takSuccessful", 0);
		double researchIdeas = Convert.ToDouble(PlayerPrefs.GetString("statistics_researchIdeas", "0"));
		double researchTime = Convert.ToDouble(PlayerPrefs.GetString("statistics_researchTime", "0"));
		int walletOpened = PlayerPrefs.GetInt("statistics_walletOpend", 0);
		int quickbuyUsed = PlayerPrefs.GetInt("statistics_quickbuyUsed", 0);
		double idleTime = Convert.ToDouble(PlayerPrefs.GetString("statistics_idleTime", "0"));
		int buildingManually = PlayerPrefs.GetInt("statistics_buildingManually", 0);
		int buildingBlueprint = PlayerPrefs.GetInt("statistics_buildingBlueprint", 0);
		int floorHighest = PlayerPrefs.GetInt("BEST_SCORE", 0);
		int floorTotal = PlayerPrefs.GetInt("statistics_buildingLevels", 0);
		// Integer division truncates, so 25 levels over 4 manual buildings shows 6; with no manual
		// buildings the total is shown instead, which avoids dividing by zero.
		int floorAverage = floorTotal;
		if(buildingManually > 0) floorAverage = floorTotal / buildingManually;
		
		text_funFacts.text = "<b>Some Fun Facts</b>"
			+"\n\nScared Birds: " + birdsClicked
			+"\nClicked Speed-Ups: " + speedUps
			+"\nAttracted Investors: " + helper.formMoney(prestigeInvestors)
			+"\nPerformed Restarts: " + prestigeRestarts
			+"\nSpins at the WoF: " + spins
			+"\nShuffled Rewards: " + shuffles
			+"\nStarted Turbo Charger: " + chargerStarted
			+"\nTotal Charges of Turbo Charger: " + chargerCharges
			+"\nStarted Tasks: " + taskStarted
			+"\nSuccessful Tasks: " + takSuccessful
			+"\nProduced Research Ideas: " + helper.formMoney(researchIdeas)
			+"\nTotal Research Time: " + secondsToDate(researchTime)
			+"\nBrowsed Wallet: " + walletOpened
			+"\nUsed Quickbuy Function: " + quickbuyUsed
			+"\nIdle Time: " + secondsToDate(idleTime)
			+"\nManual Buildings: " + buildingManually
			+"\nBlueprint Buildings: " + buildingBlueprint
			+"\nHighest Floor Levels: " + floorHighest
			+"\nAverage Floor Levels: " + floorAverage
			+"\nTotal Floor Levels: " + floorTotal
			+"\n\nThis statistics will stay even if you start a 'New Game' or 'New Game Extreme'. You can still reset them using the button at the top.";
	}

	public void resetFunFacts(){
		PlayerPrefs.SetInt("statistics_birdsClicked", 0);
		PlayerPrefs.SetInt("statistics_speedUps", 0);
		PlayerPrefs.SetString("statistics_prestigeInvestors", "0");
		PlayerPrefs.SetInt("statistics_prestigeRestarts", 0);
		PlayerPrefs.SetInt("statistics_spins", 0);
		PlayerPrefs.SetInt("statistics_shuffles", 0);
		PlayerPrefs.SetInt("statistics_chargerStarted", 0);
		PlayerPrefs.SetInt("statistics_chargerCharges", 0);
		PlayerPrefs.SetInt("statistics_taskStarted", 0);
		PlayerPrefs.SetInt("statistics_takSuccessful", 0);
		PlayerPrefs.SetString("statistics_researchIdeas", "0");
		PlayerPrefs.SetString("statistics_researchTime", "0");
		PlayerPrefs.SetInt("statistics_walletOpend", 0);
		PlayerPrefs.SetInt("statistics_quickbuyUsed", 0);
		PlayerPrefs.SetString("statistics_idleTime", "0");
		PlayerPrefs.SetInt("statistics_buildingManually", 0);
		PlayerPrefs.SetInt("statistics_buildingBlueprint", 0);
		// The reset also zeroes the highest-floor score, because the fun facts display it.
		PlayerPrefs.SetInt("BEST_SCORE", 0);
		PlayerPrefs.SetInt("statistics_buildingLevels", 0);

		// Redraws the panel so the zeroed values show at once.
		show_funFacts();
	}

	/// <summary>
	/// Unlike changeTimeFormat, this always prints all three parts: 3660 seconds becomes "0d 1h
	/// 1m".
	/// </summary>
	private string secondsToDate(double seconds){
		TimeSpan ts = TimeSpan.FromSeconds(seconds);

		// Get its value in days, hours and minutes.
		var d = ts.Days;
		var h = ts.Hours;
		var m = ts.Minutes;
		
		string result = d + "d " + h + "h " + m + "m";
		
		return result;
	}

	/// <summary>
	/// On every seventh call, prints the player state, splits it at half its length (a 9-character
	/// state gives parts of 4 and 5), and opens two URL-escaped mailto drafts. Part 2 opens first
	/// and also carries the system info.
	/// </summary>
	public void getPlayerstate(){
		playerState_counter++;

		if(playerState_counter == 7){
			playerState_counter = 0;

			string s = helper.prestige.getPlayerstateString();
			print(s);

			string s1 = s.Substring(0, s.Length / 2);
			string s2 = s.Substring(s.Length / 2);

			string toEmail = "feedback@studio.example";
			string subject = helper.dialogRate.MyEscapeURL("Feedback for Sky Tower Tycoon");
			string body = string.Empty;

			body = helper.dialogRate.MyEscapeURL("This is your player state. Please send both parts to me. This is part 2 of 2.\n\n" + s2) + helper.dialogRate.MyEscapeURL(helper.uiMenuManager.getSystemInfo());
			Application.OpenURL("mailto:" + toEmail + "?subject=" + subject + "&body=" + body);

			body = helper.dialogRate.MyEscapeURL("This is your player state. Please send both parts to me. This is part 1 of 2.\n\n" + s1);
			Application.OpenURL("mailto:" + toEmail + "?subject=" + subject + "&body=" + body);
		}
	}

	/// <summary>
	/// Shows the changelog in the shared question dialog, scrolling to the top (normalized y of 1)
	/// before replacing the text.
	/// </summary>
	public void showChangelog(){
		helper.playSound("turnPage");

		helper.questionManager.questionDialog.SetActive(true);
		helper.questionManager.scrollRect.normalizedPosition = new Vector2(0, 1);
		helper.questionManager.text_question.text = "<b>Version 2.3.1</b>\n- Started Halloween Event with lots of rewards\n- SpeedUps button can now be used to quicken your turbo charger\n\n<b>Version 2.3.0</b>\n- Hotfix: Fixed broken ice cream spawner of Ice Cream Event\n\n<b>Version 2.2.9</b>\n- Added new multiplier option to the Wheel of Fortune\n- Balancing: Sped up progress at about 100 Unvigintillion investors\n- Balancing: Sped up progress towards the ending of the game\n- Added more personal frienship-stories from you secretary\n- Added 16 more questions to secretary mini game\n\n<b>Version 2.2.8</b>\n- Fixed a bug with investors from promotions after loading a Google Play save game\n- Added more personal frienship-stories from you secretary\n- Added 'second chance' option to secretary mini game\n- Added more questions to secretary mini game\n\n<b>Version 2.2.7</b>\n- Added new friendship mini game: How good do you know your secretary?\n- Added more personal frienship-stories from you secretary.\n- Added 50 more funny quotes.\n\n<b>Version 2.2.6</b>\n- Added new random reward: Friendship with your Secretary\n- Fixed a bug where friendship activities were not calculated correctly after offline\n- Ice Event: Fixed achievement text for boosted present rewards\n- Ice Event: Fixed clicking time of Suprise Reward\n\n<b>Version 2.2.5</b>\n- Started Ice Cream Event with lots of rewards\n- Added new Friendship system\n- Added 5 new oufits for you secretary\n\n";
	}
}
