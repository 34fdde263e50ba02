/*
 * Drives the bird feature. Start loads the regular and extra bird lists from gdeManager and reads
 * the saved active bird. It then fills the header stats, the shop rows and the dialog rows, and
 * after a short delay respawns both flocks as the active kind. Switching kinds tears down each
 * FlockController, sets its prefab, scale and animation names, and restarts it. Scaring landed
 * birds adds boost seconds to coroutineManager.expansionMultiplier, up to a cap, and updates
 * statistics and task progress. Collection counts of 3, 5, 7, 9 and 11 grant the matching extra
 * bird's reward through PlayerPrefs flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using GameDataEditor;

public class Birds : TalroDorHelper {

	public Helper2 helper;

	public FlockController birdsMain;
	public FlockController birdsBackground;
	public LandingSpotController spotsCubeStart;
	public LandingSpotController spotsGame;
	public LandingSpot landingSpotPrefab;
	Vector3 posBirdsMain;
	Vector3 posBirdsBackground;

	public bool birdSpeedBoost;
	public int birdSpeedBoostCounter = -1;
	public int expansionMultiplier;

	public FlockChild pigeon;
	public FlockChild sparrow;
	public FlockChild crow;
	public FlockChild seagull;
	public FlockChild vulture;
	public FlockChild butterfly;
	public FlockChild hummingbird;
	public FlockChild parakeet;
	public FlockChild parrot;
	public FlockChild toucan;
	public FlockChild butterfly2;
	public FlockChild bat;

	/// <summary>
	/// Index into birdKinds, used only by the parameterless triggerChangeBird; since it starts at
	/// 0, the first call there shows index 1, "Sparrow".
	/// </summary>
	int currentBirdCounter = 0;
	public LandingSpotController landingSpotController;

	/// <summary>
	/// The order sets the cycling sequence, and each string must equal a branch in changeBirds.
	/// Dialog rows pass birdData.Name as the kind, so data Names have to use these same spellings.
	/// </summary>
	public string[] birdKinds;

	public List<GDErevBirdsData> allBirds = new List<GDErevBirdsData>();
	public List<GDErevBirdsData> allBirdsExtra = new List<GDErevBirdsData>();

	public List<Transform> shop_allBirdEntries;
	public Transform shop_menuContent;
	public GameObject birdHeader;
	public GameObject birdEntries;

	public List<Transform> dialog_allBirdEntries;
	public List<Transform> dialog_allBirdEntriesExtra;
	public Transform dialog_menuContent;
	public Text text_header_scareTime;
	public Text text_header_maxTime;
	public Text text_header_modifier;
	public Text text_header_offlineTime;
	public Text text_header_birdCount;

	/// <summary>
	/// Kind currently shown in both flocks, saved under "birds_activeBird"; dialog rows compare
	/// their Name with it to decide their toggle state.
	/// </summary>
	public string activeBird = string.Empty;
	/// <summary>
	/// Count of currently landed birds, read by checkAutoScare and scareAll.
	/// </summary>
	public int landedBirds;

	public void Start(){
		birdKinds = new string[]{"Pigeon","Sparrow","Crow","Seagull","Vulture","African Butterfly","Hummingbird","Parakeet","Parrot","Toucan","Indian Butterfly","Bat"};
		activeBird = PlayerPrefs.GetString("birds_activeBird","Pigeon");
		// Starting positions are kept so cleanUp can move both flocks back.
		posBirdsMain = birdsMain.transform.position;
		posBirdsBackground = birdsBackground.transform.position;
		allBirds = helper.gdeManager.allBirds;
		allBirdsExtra = helper.gdeManager.allBirdsExtra;

		// Each getAllBirdsUI call must come before its initialize call, because the initializers
		// walk the lists those calls build.
		setHeader();
		shop_getAllBirdsUI();
		shop_initializeBirds();
		dialog_getAllBirdsUI();
		dialog_initializeBirds();

		// The flock respawn is deferred by 0.02 s through invokeTrigger, which also writes
		// activeBird back to PlayerPrefs.
		Invoke ("invokeTrigger", 0.02f);
	}

	public void setHeader(){
		// The defaults here (20 s, 5 min, x2, x1, counter 1) match the ones used again in scareAll
		// and checkCollectionReward; changing one means changing them all.
		int scareTimeValue = PlayerPrefs.GetInt("birds_scareTime",20);
		int maxTimeValue = PlayerPrefs.GetInt("birds_maxTime",5);
		float modifierValue = PlayerPrefs.GetFloat("birds_modifier",2f);
		int offlineTimeValue = PlayerPrefs.GetInt("birds_offlineTime",1);
		int birdCounter = PlayerPrefs.GetInt("birds_counter",1);

		text_header_scareTime.text = "Time per scared bird: "+ scareTimeValue + "s";
		text_header_maxTime.text = "Max. boost time: "+ maxTimeValue + "m";
		text_header_modifier.text = "Boost modifier: x"+ modifierValue;
		text_header_offlineTime.text = "Offline time multiplier: x"+ offlineTimeValue;
		// The total of 12 is written into the text and matches the number of entries in birdKinds.
		text_header_birdCount.text = "Get them all and complete your collection. You have "+ birdCounter+"/12.";
	}

	#region Shop
	public void shop_getAllBirdsUI(){
		shop_allBirdEntries = new List<Transform>();

		// Rows are matched by name prefix and kept in child order, and that order decides which
		// bird each row shows.
		for (int i = 0; i < shop_menuContent.childCount; i++){
			Transform child = shop_menuContent.GetChild(i);
			if(child.name.StartsWith("Shop_Cosmetics")){
				shop_allBirdEntries.Add(child);
			}
		}

	}

	public void shop_initializeBirds(){
		bool show = false;

		for (int i = 0; i < shop_allBirdEntries.Count; i++) {
			Transform child = shop_allBirdEntries[i];

			// Shop entries are offset by one: entry i shows allBirds[i+1], so allBirds[0] never
			// appears in the shop. An entry is hidden once that bird's unlock flag is 1 or i+1 runs
			// past the list.
			if( i+1 > allBirds.Count-1 || PlayerPrefs.GetInt("birds_"+allBirds[i+1].Name,0) == 1){
				child.gameObject.SetActive(false);
			}else{
				child.gameObject.SetActive(true);
				child.GetComponent<Shop_Birds>().setContent(allBirds[i+1]);
				show = true;
			}

		}

		// Header and list are shown only if at least one row stayed active. For example, if every
		// bird from index 1 on is unlocked, both are hidden.
		birdHeader.SetActive(show);
		birdEntries.SetActive(show);
	}
	#endregion

	#region Dialog
	public void dialog_getAllBirdsUI(){
		dialog_allBirdEntries = new List<Transform>();
		dialog_allBirdEntriesExtra = new List<Transform>();

		// Two separate passes keep each list in child order; row i of the first list shows
		// allBirds[i] and row i of the second shows allBirdsExtra[i].
		for (int i = 0; i < dialog_menuContent.childCount; i++){
			Transform child = dialog_menuContent.GetChild(i);
			if(child.name.StartsWith("Bird")){
				dialog_allBirdEntries.Add(child);
			}
		}

		for (int i = 0; i < dialog_menuContent.childCount; i++){
			Transform child = dialog_menuContent.GetChild(i);
			if(child.name.StartsWith("Extra")){
				dialog_allBirdEntriesExtra.Add(child);
			}
		}
	}

	public void dialog_initializeBirds(){

		for (int i = 0; i < dialog_allBirdEntries.Count; i++) {
			Transform child = dialog_allBirdEntries[i];

			// Extra rows are hidden. For example, with 14 "Bird" rows and 12 birds, rows 12 and 13
			// are switched off.
			if( i > allBirds.Count-1 ){
				child.gameObject.SetActive(false);
			}else{
				child.gameObject.SetActive(true);
				child.GetComponent<BirdDialogEntry>().setContent(allBirds[i]);
			}

		}

		for (int i = 0; i < dialog_allBirdEntriesExtra.Count; i++) {
			Transform child = dialog_allBirdEntriesExtra[i];

			if( i > allBirdsExtra.Count-1 ){
				child.gameObject.SetActive(false);
			}else{
				child.gameObject.SetActive(true);
				child.GetComponent<BirdDialogEntry>().setContent(allBirdsExtra[i]);
			}

		}
	}
	#endregion

	/// <summary>
	/// Each odd count from 3 to 11 maps to the next extra bird; for example, a count of 7 grants
	/// allBirdsExtra[2]. A count of 11 needs at least five extras in the list.
	/// </summary>
	public void checkCollectionReward(){
		int birdCounter = PlayerPrefs.GetInt("birds_counter",1);
		if(birdCounter == 3){	giveCollectionReward(allBirdsExtra[0]);}
		if(birdCounter == 5){	giveCollectionReward(allBirdsExtra[1]);}
		if(birdCounter == 7){	giveCollectionReward(allBirdsExtra[2]);}
		if(birdCounter == 9){	giveCollectionReward(allBirdsExtra[3]);}
		if(birdCounter == 11){	giveCollectionReward(allBirdsExtra[4]);}
	}

	/// <summary>
	/// RewardKind is compared with five literal strings, and a kind that matches none grants
	/// nothing but still unlocks and logs below. For offlineTime and autoScare, RewardValue is cut
	/// to an int, so 2.9 becomes 2.
	/// </summary>
	void giveCollectionReward(GDErevBirdsData birdData){
		print ("birds giveCollectionReward for "+ birdData.Name +" with " + birdData.RewardKind+"/"+birdData.RewardValue );
		if(birdData.RewardKind == "researchBoost"){
			PlayerPrefs.SetInt("birds_researchBoost",1);
			helper.researchRevamp.activateBirdResearchBoost();
			helper.triggerAchievement("Bird Collection", birdData.Name, "Boost now affects your research time.");
		}

		if(birdData.RewardKind == "offlineTime"){
			PlayerPrefs.SetInt("birds_offlineTime",(int)birdData.RewardValue);
			helper.triggerAchievement("Bird Collection", birdData.Name, "Offline boost x"+birdData.RewardValue);
		}

		if(birdData.RewardKind == "turboCharger"){
			PlayerPrefs.SetInt("birds_turboCharger",1);
			helper.coroutineManager.activateBirdChargerBoost();
			helper.triggerAchievement("Bird Collection", birdData.Name, "Boost now affects your turbo charging time.");
		}

		if(birdData.RewardKind == "promoMaterial"){
			PlayerPrefs.SetInt("birds_promoMaterial",1);
			helper.coroutineManager.activateBirdPromoBoost();
			helper.triggerAchievement("Bird Collection", birdData.Name, "Boost now affects your promo material time.");
		}

		if(birdData.RewardKind == "autoScare"){
			PlayerPrefs.SetInt("birds_autoScare",(int)birdData.RewardValue);
			helper.triggerAchievement("Bird Collection", birdData.Name, "Auto-Scare unlocked.");
		}


		// Sets the same "birds_<Name>" flag BirdDialogEntry reads, so the extra row shows as
		// unlocked the next time its content is set.
		PlayerPrefs.SetInt("birds_"+birdData.Name,1);
		helper.analytics.logEvent_progress("birdsCollection", PlayerPrefs.GetInt("birds_counter",1).ToString());

	}

	public void addExpansionMultiplier(){
		// Grows this class's own counter by 10; scareAll works on
		// coroutineManager.expansionMultiplier, which is a separate value.
		expansionMultiplier += 10;
	}

	/// <summary>
	/// Cycles through birdKinds and wraps around: index 11 becomes 12, which is not below 12, so it
	/// goes back to 0, "Pigeon". Unlike the string overload, it leaves activeBird and the saved
	/// preference unchanged.
	/// </summary>
	public void triggerChangeBird(){
		print ("#flock# Start triggerChangeBird");
		currentBirdCounter++;
		if(currentBirdCounter >= birdKinds.Length){
			currentBirdCounter = 0;
		}

		string kind = birdKinds[currentBirdCounter];

		changeBirds(kind, birdsMain);
		changeBirds(kind, birdsBackground);
	}

	public void invokeTrigger(){
		// Applies the saved kind through the string overload, which saves it again.
		triggerChangeBird(activeBird);
	}

	public void triggerChangeBird(string kind){
		activeBird = kind;
		PlayerPrefs.SetString("birds_activeBird",kind);
		changeBirds(kind, birdsMain);
		changeBirds(kind, birdsBackground);
	}

	/// <summary>
	/// Old children are destroyed before the prefab and settings change, and flock.Start then
	/// spawns new ones with them. A kind that matches no branch keeps whatever settings the flock
	/// already had.
	/// </summary>
	public void changeBirds(string kind, FlockController flock){
		flock.destroyBirds();
		if(kind == "Pigeon"){
			flock._childPrefab 			= pigeon;
			flock._minScale = 0.5f;			flock._maxScale = 0.7f;
			flock._soarAnimation 		= "PigeonSoar";
			flock._flapAnimation 		= "PigeonFlap";
			flock._idleAnimation 		= "PigeonIdle";
			flock._minAnimationSpeed	= 1f;
			flock._maxAnimationSpeed	= 1.83f;
		}else if(kind == "Sparrow"){
			flock._childPrefab 			= sparrow;
			flock._minScale = 1f;		flock._maxScale = 1.2f;
			flock._soarAnimation 		= "Soar";
			flock._flapAnimation 		= "Flap";
			flock._idleAnimation 		= "Idle";
			flock._minAnimationSpeed	= 1f;
			flock._maxAnimationSpeed	= 1.83f;
		}else if(kind == "Crow"){
			flock._childPrefab = crow;
			flock._minScale = 0.5f;			flock._maxScale = 0.7f;
			flock._soarAnimation 		= "CrowSoar";
			flock._flapAnimation 		= "CrowFlap";
			flock._idleAnimation 		= "CrowIdle";
			flock._minAnimationSpeed	= 0.8f;
			flock._maxAnimationSpeed	= 1.1f;
		}else if(kind == "Seagull"){
			flock._childPrefab = seagull;
			flock._minScale = 0.5f;			flock._maxScale = 0.7f;
			flock._soarAnimation 		= "soar";
			flock._flapAnimation 		= "flap";
			flock._idleAnimation 		= "idle";
			flock._minAnimationSpeed	= 0.8f;
			flock._maxAnimationSpeed	= 1f;
		}else if(kind == "Vulture"){
			flock._childPrefab = vulture;
			flock._minScale = 0.5f;			flock._maxScale = 0.7f;
			flock._soarAnimation 		= "Soar";
			flock._flapAnimation 		= "Flap";
			flock._idleAnimation 		= "Idle";
			flock._minAnimationSpeed	= 1.2f;
			flock._maxAnimationSpeed	= 1.6f;
		}else if(kind == "African Butterfly"){
			flock._childPrefab = butterfly;
			flock._minScale = 0.25f;		flock._maxScale = 0.45f;
			flock._soarAnimation 		= "buttersoar";
			flock._flapAnimation 		= "butterflap";
			flock._idleAnimation 		= "butteridle";
			flock._minAnimationSpeed	= 3.5f;
			flock._maxAnimationSpeed	= 3f;
		}else if(kind == "Hummingbird"){
			flock._childPrefab = hummingbird;
			flock._minScale = 0.8f;			flock._maxScale = 1.1f;
			flock._soarAnimation 		= "HummingbirdFlap";
			flock._flapAnimation 		= "HummingbirdFlap";
			flock._idleAnimation 		= "HummingbirdFlap";
			flock._minAnimationSpeed	= 7f;
			flock._maxAnimationSpeed	= 10f;
		}else if(kind == "Parakeet"){
			flock._childPrefab = parakeet;
			flock._minScale = 0.4f;		flock._maxScale = 0.55f;
			flock._soarAnimation 		= "ParakeetSoar";
			flock._flapAnimation 		= "ParakeetFlap";
			flock._idleAnimation 		= "ParakeetIdle";
			flock._minAnimationSpeed	= 1.25f;
			flock._maxAnimationSpeed	= 1.75f;
		}else if(kind == "Parrot"){
			flock._childPrefab = parrot;
			flock._minScale = 0.45f;		flock._maxScale = 0.55f;
			flock._soarAnimation 		= "MacawSoar";
			flock._flapAnimation 		= "MacawFlap";
			flock._idleAnimation 		= "MacawIdle";
			flock._minAnimationSpeed	= 1.2f;
			flock._maxAnimationSpeed	= 1.9f;
		}else if(kind == "Toucan"){
			flock._childPrefab = toucan;
			flock._minScale = 0.45f;		flock._maxScale = 0.55f;
			flock._soarAnimation 		= "ToucanSoar";
			flock._flapAnimation 		= "ToucanFlap";
			flock._idleAnimation 		= "ToucanIdle";
			flock._minAnimationSpeed	= 1.25f;
			flock._maxAnimationSpeed	= 1.75f;
		}else if(kind == "Indian Butterfly"){
			flock._childPrefab = butterfly2;
			flock._minScale = 0.25f;		flock._maxScale = 0.45f;
			flock._soarAnimation 		= "BlueSoar";
			flock._flapAnimation 		= "BlueFlap";
			flock._idleAnimation 		= "BlueIdle";
			flock._minAnimationSpeed	= 3.5f;
			flock._maxAnimationSpeed	= 3f;
		}else if(kind == "Bat"){
			flock._childPrefab = bat;
			flock._minScale = 0.39f;		flock._maxScale = 0.84f;
			flock._soarAnimation 		= "Batsoar";
			flock._flapAnimation 		= "Batflap";
			flock._idleAnimation 		= "Batidle";
			flock._minAnimationSpeed	= 3f;
			flock._maxAnimationSpeed	= 4f;
		}


		flock.Start();
	}

	/// <summary>
	/// Only regular rows are cleared; extra rows never show a toggle. Inactive rows are skipped.
	/// </summary>
	public void deselectAllToggles(){
		for (int i = 0; i < dialog_allBirdEntries.Count; i++){
			Transform entry = dialog_allBirdEntries[i];

			if(entry.gameObject.active ){
				BirdDialogEntry script = entry.GetComponent<BirdDialogEntry>();
				script.toggle.isOn = false;
				script.isToggled = false;
			}
		}
	}

	/// <summary>
	/// An auto-scare value of 0, the default, turns the feature off. With a value of 3, three or
	/// more landed birds trigger scareAll.
	/// </summary>
	public void checkAutoScare(){
		print ("birds checkAutoScare with "+ landedBirds);
		int autoScareValue = PlayerPrefs.GetInt("birds_autoScare",0);
		if(autoScareValue > 0 && landedBirds >= autoScareValue){
			scareAll();
		}
	}

	#region Landing Spots
	public void scareAll(){
		// Nothing happens when no birds have landed.
		if(landedBirds >= 1){
			spotsCubeStart.ScareAll();
			PlayerPrefs.SetInt("statistics_birdsClicked", PlayerPrefs.GetInt("statistics_birdsClicked", 0) + landedBirds);
			helper.googleManager.bird_clicked = true;

			// Boost is scareTime seconds per bird, capped at maxTime minutes. For example, 4 birds
			// at 20 s add 80; if that makes 320, it is cut back to the default cap of 300.
			int scareTimeValue = PlayerPrefs.GetInt("birds_scareTime",20);
			int maxTimeValue = PlayerPrefs.GetInt("birds_maxTime",5) * 60;

			helper.coroutineManager.expansionMultiplier += scareTimeValue * landedBirds;
			if(helper.coroutineManager.expansionMultiplier > maxTimeValue){
				helper.coroutineManager.expansionMultiplier = maxTimeValue;
			}
			helper.coroutineManager.startExpansionMultiplier();

			// The research boost is switched on only while expansionBoost is exactly 1.
			if(helper.coroutineManager.expansionBoost == 1f){
				helper.researchRevamp.activateBirdResearchBoost();
			}

			// Task progress advances by the number of birds scared, and only for a task whose kind
			// is "birds".
			if(helper.taskManagerReal.currentTask.kind == "birds"){
				helper.taskManagerReal.progressTask(landedBirds);
			}
		}

	}

	public void addNewSpot(){
		print("addNewSpot<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<");
		// Uses the first child of spotsGame as the reference, so spotsGame needs at least one
		// child. The copy sits one unit higher in spotsGame's local space.
		LandingSpot spot = spotsGame.transform.GetChild(0).GetComponent<LandingSpot>();
		print(spot.transform.position);
		print(spot.transform.localPosition);
		LandingSpot newSpot = Instantiate(landingSpotPrefab);
		newSpot.transform.position = spot.transform.position;
		newSpot.transform.SetParent(spotsGame.transform);
		newSpot.transform.localPosition += new Vector3(0,1,0);
	}

	public void addNewSpot(Vector3 pos){
		print("addNewSpot<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<");
		// SetParent keeps the world position by default, so the 0.8 lift is applied in the
		// parent's local units after parenting. The collider is turned off, and GetFlockChild2
		// runs as a coroutine owned by this component.
		LandingSpot newSpot = Instantiate(landingSpotPrefab);
		newSpot.transform.position = pos;
		newSpot.transform.SetParent(spotsGame.transform);
		newSpot.transform.localPosition += new Vector3(0,0.8f,0);
		newSpot.GetComponent<BoxCollider>().enabled = false;
		StartCoroutine(newSpot.GetFlockChild2());
	}

	/// <summary>
	/// Game spots are scared and hidden with the "destroy" mode, the start spots are turned back on
	/// and re-initialised, and the flocks return to the positions saved in Start.
	/// </summary>
	public void cleanUp(){
		spotsGame.ScareAllAndHide("destroy");
		spotsCubeStart.gameObject.SetActiveRecursively(true);
		spotsCubeStart.reInitialize();
		birdsMain.transform.position = posBirdsMain;
		birdsBackground.transform.position = posBirdsBackground;
	}
	#endregion
}
