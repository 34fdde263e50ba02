/*
 * Spawns a clickable present at a fixed spot, waits for it to be destroyed, then spawns a new one
 * after a random delay. OnEnable records the first target's pose and starts either the first
 * reveal or a respawn, while cr_checkFalling runs alongside to remove a present that drops below
 * the spawn area. The spawned object gets a back-reference to this spawner and calls wasKilled,
 * which pays rewards, counts down the party and schedules the next respawn. getReplaceObject picks
 * the prefab and its killReward before each respawn, and giveXP and giveDollar use that
 * killReward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Event_Generic_Spawner : MonoBehaviour {

	public Helper2 helper;
	/// <summary>
	/// Seeded with the instance ID in OnEnable, so each spawner gets its own sequence for delays,
	/// tilts and reward rolls.
	/// </summary>
	private System.Random rnd;

	public Transform containerPosition;
	public Transform target;
	public Transform replace;
	public Transform replace_orig;
	public Transform replace_special01;
	public Transform replace_special02;
	public Transform replace_special03;
	public Transform replace_special04;

	/// <summary>
	/// Spawn pose taken from the first target; every respawn is instantiated here.
	/// </summary>
	private Vector3 posBuffer;
	private Quaternion rotBuffer;

	private int spawnRange_min;
	private int spawnRange_max;
	private bool gotPositions;

	private int spawnDelay = 1;
	private int killReward = 1;

	public bool spawned;

	public List<LandingSpot> landingsSpots = new List<LandingSpot>();

	public void OnEnable(){
		if(helper == null){
			helper = GameObject.Find ("GameManager").GetComponent<Helper2> ();
		} 
		spawnRange_min = 10;
		spawnRange_max = 100;
		rnd = new System.Random (this.GetInstanceID());
		// The pose is captured only once, so later enables, such as after OnDisable destroyed the
		// target, go straight to scheduling a respawn.
		if (gotPositions == false && target != null) {
			posBuffer = target.position;
			rotBuffer = target.rotation;
			gotPositions = true;
			StartCoroutine (cr_spawnFirst ());
		} else {
			StartCoroutine (cr_sceduleRespawn ());
		}
		StartCoroutine (cr_checkFalling ());
	}

	private IEnumerator cr_spawnFirst(){
		target.gameObject.SetActive (false);
		// The delay is computed in ints before conversion: rnd.Next(10,100) gives 10 to 99
		// seconds, and with a party boost of 6 a roll of 57 becomes 57/6 = 9 seconds.
		yield return new WaitForSeconds (rnd.Next (spawnRange_min, spawnRange_max) * spawnDelay / getPartyBoost());
		// If the game is not ready or a round is in progress, the hidden target is destroyed and
		// destroyPumpkin schedules a normal respawn.
		if (helper.startUpDone == false || helper.ingame == true || target == null){
			destroyPumpkin ();
			yield break;
		}
		target.gameObject.SetActive (true);
		target.transform.Rotate (new Vector3 (rnd.Next (5, 20), 0, rnd.Next (5, 20)));
		target.GetComponent<Event_Generic_PresentObject> ().spawnerSkript = this;
		// Reward grows with the start-over counter: a stored counter of 2 makes each kill worth 3.
		int buffer = PlayerPrefs.GetInt ("event_startOverCounter", 0) + 1;
		killReward = buffer;
		spawned = true;
	}

	private IEnumerator cr_autoKillTest(){
		print ("#gift# cr_autoKillTest");
		yield return new WaitForSeconds (5);
		wasKilled (false);
	}

	/// <summary>
	/// Called by the spawned present; it immediately schedules the next respawn before paying out.
	/// </summary>
	public void wasKilled(bool explode){
		spawned = false;
		StartCoroutine (cr_sceduleRespawn ());
		if (helper.eventData.reward_scarecrow) {
			scareBirds ();
		}
		helper.playSound ("bell");
		helper.eventData.checkForReward (killReward);
		// party boost
		if(helper.eventData.party_restAmount > 0){
			helper.eventData.party_restAmount -= 1;
			PlayerPrefs.SetInt ("event_party", helper.eventData.party_restAmount);
			helper.eventData.setPartyTexts ();
			if(helper.eventData.party_restAmount == 0){
				helper.eventData.stopParty ();
			}
		}

		if (helper.taskManagerReal.currentTask.kind == "presents") {
			helper.taskManagerReal.progressTask (killReward);
		}
		helper.canvasManager.setMovingNumber (killReward);
		if (helper.eventData.reward_starcoinSpawner) {
			giveXP ();
		}
		if (helper.eventData.reward_dollarSpawner) {
			giveDollar ();
		}
	}

	public void resceduleRespawn(){
		StartCoroutine (cr_sceduleRespawn ());
	}

	/// <summary>
	/// Adds up only the last ten entries; for a list of 14 items it sums indices 4 to 13.
	/// </summary>
	public int Sum(List<int> customerssalary){
		int salarySum = 0;
		int count = 0;
		if (customerssalary.Count > 10)
		{
			count = customerssalary.Count - 10;
		}
		for (int i= count; i< customerssalary.Count; i++)
		{
			salarySum += customerssalary[i];
		}
		return salarySum;
	}

	public int Average(List<int> customerssalary)
	{
		int salarySum = 0;
		int count = 0;
		if (customerssalary.Count > 10)
		{
			count = customerssalary.Count - 10;
		}
		for (int i= count; i< customerssalary.Count; i++)
		{
			salarySum += customerssalary[i];
		}
		// The divisor is the number of entries actually summed, at most ten.
		int average = salarySum / (customerssalary.Count-count);
		return average;
	}

	/// <summary>
	/// Combines the party boost level and factor into a divisor for spawn delays; combinations not
	/// listed here leave the delay unchanged.
	/// </summary>
	private int getPartyBoost(){
		if(helper.eventData.party_boost == 1 && helper.eventData.party_factor == 5){
			return 5;
		}
		if(helper.eventData.party_boost == 2 && helper.eventData.party_factor == 1){
			return 2;
		}
		if(helper.eventData.party_boost == 2 && helper.eventData.party_factor == 5){
			return 6;
		}
		return 1;
	}

	private IEnumerator cr_sceduleRespawn(){
		yield return new WaitForSeconds (rnd.Next (spawnRange_min, spawnRange_max) * spawnDelay / getPartyBoost());
		// Rather than waiting in a loop, it starts a fresh coroutine with a new random delay and
		// ends this one.
		if(helper.startUpDone == false || helper.ingame == true){
			resceduleRespawn ();
			yield break;
		}

		Vector3 pos = posBuffer;

		if (replace != null) {
			getReplaceObject ();
			GameObject newObject = Instantiate (replace.gameObject, pos, rotBuffer) as GameObject;
			target = newObject.GetComponent<Transform> ();
			newObject.transform.SetParent (containerPosition);
			newObject.transform.Rotate (new Vector3 (rnd.Next (5, 20), 0, rnd.Next (5, 20)));
			// Turns the container by a random yaw, so the next present faces a different direction
			// around the same point.
			containerPosition.transform.Rotate (new Vector3 (0, rnd.Next (0, 180), 0));
			newObject.GetComponent<Event_Generic_PresentObject> ().spawnerSkript = this;
			spawned = true;
		}
	}

	private void getReplaceObject(){
		int buffer = PlayerPrefs.GetInt ("event_startOverCounter", 0) + 1;
		int multiBuffer = 1;
		if(helper.eventData.reward_presentDouble){
			multiBuffer = 2;
		}
		if (helper.eventData.reward_present4){
			// Rolls are checked from the rarest present down, and the first hit wins;
			// rnd.Next(1,101) yields 1 to 100, so chance is a percentage, and reward_presentDouble
			// doubles it, e.g. 3 to 6 percent.
			int chance = 3 * multiBuffer;
			int buf = rnd.Next (1, 101);
			if (buf <= chance) {
				replace = replace_special04;
				// With a stored counter of 2, this rarest present is worth 3 * 8 = 24.
				killReward = buffer * 8;
				return;
			}
		}
		if (helper.eventData.reward_present3){
			int chance = 6 * multiBuffer;
			int buf = rnd.Next (1, 101);
			if (buf <= chance) {
				replace = replace_special03;
				killReward = buffer * 6;
				return;
			}
		}
		if (helper.eventData.reward_present2){
			int chance = 12 * multiBuffer;
			int buf = rnd.Next (1, 101);
			if (buf <= chance) {
				replace = replace_special02;
				killReward = buffer * 4;
				return;
			}
		}
		if (helper.eventData.reward_present1){
			int chance = 20 * multiBuffer;
			int buf = rnd.Next (1, 101);
			if (buf <= chance) {
				replace = replace_special01;
				killReward = buffer * 2;
				return;
			}
		}
		replace = replace_orig;
		killReward = buffer;
	}

	public void scareBirds(){
		// Mutes the special bird sound while every landing spot is triggered at once, then
		// restores it after half a second; Invoke finds restoreBirdSound by its name.
		helper.hallowingBirdSound = false;
		for (int i = 0; i < landingsSpots.Count; i++) {
			LandingSpot spot = landingsSpots [i];
			spot.OnMouseDown ();
		}
		helper.playBirdSound ();
		Invoke ("restoreBirdSound", 0.5f);
	}

	private void restoreBirdSound(){
		helper.hallowingBirdSound = true;
	}

	public void lureBirds(){
		print ("lureBirds-----------------");
		for (int i = 0; i < landingsSpots.Count; i++) {
			LandingSpot spot = landingsSpots [i];
			// Each spot has a one-in-six chance of drawing a bird.
			if (rnd.Next (0, 6) == 0) {
				StartCoroutine (spot.GetFlockChild2 ());
			}
		}
	}

	public IEnumerator cr_checkFalling(){
		while (true) {
			yield return helper.opt_delay_5;
			if (target != null) {
				// A present whose local height falls below -2 is treated as lost and replaced.
				if (target.localPosition.y < -2) {
					destroyPumpkin ();
				}
			}
		}
	}

	public void destroyPumpkin(){
		if (target != null) {
			Destroy (target.gameObject);
		}
		// Stops every running coroutine, then starts the respawn and the falling check again.
		StopAllCoroutines ();
		// Restarting the fall check is needed because this method can be called from inside
		// cr_checkFalling, which StopAllCoroutines ends too.
		StartCoroutine (cr_sceduleRespawn ());
		StartCoroutine (cr_checkFalling ());
		spawned = false;
	}

	public void OnDisable(){
		StopAllCoroutines ();
		if (target != null) {
			Destroy (target.gameObject);
		}
	}

	public void giveXP(){
		//calc
		if (rnd.Next (0, 15) == 0) {
			print ("giveXP");
			helper.playSound ("knowhow");
			double currentExp = helper.tower.currentExpansionPerSecond;
			double expAmount = currentExp * 20 * killReward;
			helper.setBalanceFlow (expAmount, "Expansion");
		}
	}

	public void giveDollar(){
		//calc
		if (rnd.Next (0, 15) == 0) {
			print ("giveDollar");
			helper.playSound ("knowhow");
			double currentBPS = helper.tower.currentBalancePerSecond;
			double dollarAmount = currentBPS * 20 * killReward;
			helper.setBalanceFlow (dollarAmount, "Dollar");
		}
	}

	public void giveObject(){
		helper.playSound ("knowhow");
		string coinSprite = string.Empty;
		float coinSpriteScale = 1f;
	}

	private bool between(int v, int l, int h){
		if (v >= l && v <= h) {
			return true;
		}
		return false;
	}

}
