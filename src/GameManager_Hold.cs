/*
 * Runs one round of a click-and-hold tower stacking mode. A per-frame coroutine polls the mouse:
 * pressing starts the top cube sliding back and forth on a looping DOTween, and releasing kills
 * that tween, whose OnKill callback DOSize trims the cube to its overlap with the one below or
 * ends the game. Awake resets state, and DoStart lays any free foundation cubes before starting
 * the input loop. Shared counters (count, perfectCount, speed, cheat, comboBreakerActive) set the
 * cube's axis, the tween duration, streak rewards and the comboBreaker2 coroutine that stacks
 * bonus cubes. Each placed cube adds a (floor, citizen) pair to floorList for the result menu, and
 * know-how rewards are shown and faded by giveKnowhow and hideKnowhow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using DG.Tweening.Plugins;
 
public class GameManager_Hold : TalroDorHelper
{
	#region PUBLIC parameters
	public Material materialBackground, materialForeground;
	public Helper2 helper;
	#endregion
	
	#region PRIVATE parameters
	/// <summary>
	/// speedExtra is subtracted from the tween duration during a perfect streak; speedExtraSum
	/// accumulates its increments so comboBreaker can add them back.
	/// </summary>
	private float speedExtra = 0;
	private float speedExtraSum = 0;
	/// <summary>
	/// perfectCount is the current run of perfect drops: 2 or more starts comboBreaker2, 5 sets
	/// cube_grow, and 8 widens each new spawn. ach_perfectCount is the achievement streak, whose
	/// best is kept in ach_perfectCountMax.
	/// </summary>
	private int perfectCount = 0;
	private int ach_perfectCount = 0;
	public int ach_perfectCountMax = 0;
	/// <summary>
	/// While cheat is set, DOSize snaps the cube onto lastCube and the camera moves instantly;
	/// autoConstructCheat makes DOSize return before measuring anything.
	/// </summary>
	private bool cheat = false;
	private bool autoConstructCheat = false;
	/// <summary>
	/// While comboBreakerActive is true, the input loop, cube_startMove and cube_drop all do
	/// nothing.
	/// </summary>
	private bool comboBreakerActive = false;
	
	private Renderer rend;
	private int _count;
	private DG.Tweening.Tweener tween;
	public Transform lastCube;
	public Transform cubeStart;
	private GameObject go;
	public float scaleY = 0.15f;
	private Color colorFrom;
	private Color colorTo;
	private Color buildingColor;
	private Color buildingColorDark;
	private Color currentColor;
	/// <summary>
	/// Cubes per floor: each 10th cube is darkened, earns floor know-how and steps the palette, and
	/// DOSize divides count by this to get the floor index.
	/// </summary>
	private int stepColor = 10;
	public GameObject cameraContainer;
	
	/// <summary>
	/// One (floor, citizen) pair per placed cube, handed to the result menu on game over.
	/// </summary>
	private List<KeyValuePair<int,int>> floorList = new List<KeyValuePair<int, int>>();
	
	private float blockFactor = 0.05f;
	/// <summary>
	/// Citizens per tenth of a unit of cube area.
	/// </summary>
	private float citizenFactor = 3f;
	/// <summary>
	/// Duration in seconds of one leg of the yoyo tween, so a smaller value moves the cube faster;
	/// DOSize keeps it at 0.5 or above.
	/// </summary>
	private float speed = 1.6f;
	private float speedIncrease = 0.005f;
	// Difference for perfect placement
	private float perfectStackSensibility = 0.07f;
	private System.Random rnd = new System.Random();
	
	private bool showHand;
	private float showHandTime;
	public GameObject handOpject, handPressed;
	public Text handText;
	
	private float clickhold_time = 0f;
	private bool clickhold_buttonPressed = false;
	private bool cube_inMotion;
	#endregion

	#region Get/Set
	/// <summary>
	/// The score shown is value - 1: Awake sets 0, then the first SpawnNewCube raises count to 1
	/// and shows 0. The parity of count picks the axis a cube moves along.
	/// </summary>
	private int count
	{
		get { return _count; }
		set
		{
			canvasManager.SetScore(value - 1);
			_count = value;
		}
	}
	private bool isSpawned
	{
		get { return tween != null; }
		set { isSpawned = value; }
	}
	#endregion
	
	#region Awake
	public void Awake()
	{
		DOTween.Init();
		colorFrom = UtilsColor.GetRandomColor();
		colorTo = UtilsColor.GetRandomColor();
		colorFrom = new Color32(116,76,167,255);
		colorTo = new Color32(102,101,177,255);
		materialBackground.SetColor("_Color2", new Color32(85,158,134,255));
		lastCube = cubeStart;
		lastCube.GetComponent<Renderer>().material.SetColor("_Color", colorFrom);
		speed = 1.6f;
		speedIncrease = 0.005f;
		speedExtra = 0;
		speedExtraSum = 0;
		perfectCount = 0;
		
		cheat = false;
		autoConstructCheat = false;
		count = 0;
		lastCube.localScale = new Vector3(1, scaleY, 1);
		helper.canvasManager.isGameOver = false;
		
		buildingColor = 		colorFrom;
		// The 70% shade is used for the first cube of each floor.
		buildingColorDark = 	buildingColor * 0.7f;
		
		// Returns every pooled cube before a round starts.
		cubePooler.current.deactivateAllCubes();
		helper.uiMenuManager.camera_main.orthographicSize = 2f;
		cameraContainer.transform.position = new Vector3(10.05f, 14.48f, -10.05f);
	}
	#endregion
	
	#region Start
	public void DoStart()
	{
		print("DoStart Hold");
		floorList = new List<KeyValuePair<int, int>>();	
		// A round only starts from a non-game-over state; otherwise the canvas restarts.
		if (!helper.canvasManager.isGameOver)
		{
			StopAllCoroutines();
			helper.canvasManager.isGameOver = false;
			ach_perfectCount = 0;
			ach_perfectCountMax = 0;
			resetKnowhowContainer(true);
			StartCoroutine(setFoundation());
		}
		else
		{
			canvasManager.DoRestart();
		}
	}
	IEnumerator setFoundation()
	{
		// Number of free foundation cubes stacked automatically before the player takes over.
		int foundation = PlayerPrefs.GetInt("rev_research_foundation", 0);
		if (foundation > 0) cheat = true;	
		for (int i = 0; i < foundation; i++)
		{
			// DOSize will count each foundation cube as perfect, so these decrements cancel those
			// increments.
			ach_perfectCount--;
			helper.canvasManager.result_parts_perfect--;
			SpawnNewCube();	
			// Copying lastCube's x and z leaves no overhang, so DOSize takes the perfect branch.
			Vector3 p = go.transform.position;		
			p.x = lastCube.position.x;	
			p.z = lastCube.position.z;	
			go.transform.position = p;			
			DOSize();
			// Clearing the streak keeps the foundation from reaching 2 perfects and starting
			// comboBreaker2.
			perfectCount = 0;
			if (helper.dialogSettings.fastStacking)
				yield return helper.opt_delay_012;
			else
				yield return helper.opt_delay_02;
		}
		// after foundation, back to normal
		comboBreakerActive = false;
		// Cleared so the input loop spawns the first player cube on its next frame.
		cube_spawned = false;
		cheat = false;
		
		speed = 1.6f;
		StartCoroutine("_DoStart");
		
		handText.text = "1. Click & Hold\n2. Release";
		showHand = true;
		StartCoroutine(cr_showHand());
		
        yield return helper.opt_delay_02;
        audioSource.pitch = 1f;
	}
	#endregion
		
	#region Button Down
	IEnumerator _DoStart()
	{
		// Runs once per frame until StopAllCoroutines.
		while( true ) {
			if(!comboBreakerActive)
			{
				if (!cube_spawned && !comboBreakerActive) 
				{
					SpawnNewCube();
				}
				if (Input.GetMouseButtonDown( 0 ) )
				{
					buttonDown();
					cube_startMove();
					if (showHand)
					{
						StopCoroutine(cr_showHand());
						handOpject.SetActive(false);
						showHand = false;
					}
				}
			
				// A release only counts if this loop saw the press. buttonUp clears cube_spawned,
				// and cube_drop kills the tween, which runs DOSize, so the next frame spawns the
				// following cube.
				if ( Input.GetMouseButtonUp( 0 ) && clickhold_buttonPressed) {
					buttonUp();	
					cube_drop();
				}
			}
			yield return 0;
		}
	}
	#endregion
	
	#region Spawn NEW cube
	void SpawnNewCube()
	{
		cube_spawned = true;
		go = cubePooler.current.getPooledObject(false);
		go.name = "Cube(Clone)";
		go.SetActive (true);
		go.transform.rotation = Quaternion.identity;
		
		// The palette shifts at count 0 and on every 10th count.
		if(count == 0) {
			lastCube.GetComponent<Renderer> ().material.SetColor ("_Color", colorFrom);
			colorTo = UtilsColor.GetRandomColor ();
		} else if (count % stepColor == 0) {
			colorFrom = colorTo;
			colorTo = UtilsColor.GetRandomColor ();
		}
		// A lerp factor of 0 returns colorFrom.
		Color color = Color.Lerp(colorFrom, colorTo, 0);
		
		currentColor = buildingColor;
		if (count % stepColor == 0 && count != 0) {
			currentColor = buildingColorDark;
			giveKnowhow("floor");
		}
		
		go.GetComponent<Renderer> ().material.SetColor ("_Color", currentColor);
		
		// Only starts the 5-second background fade when none is running, so a fade is not
		// restarted on each cube.
		if(!DOTween.IsTweening(materialBackground))
		{
			Color randomDarkColor = UtilsColor.GetRandomDarkColor();
			randomDarkColor.a = 0;
			DOTween.Kill(materialBackground, false);	
			DOTween.Kill(materialForeground, false);	
			materialBackground.DOColor(color, "_Color2", 5);
			materialForeground.DOColor(randomDarkColor, "_Color2", 5);
		}
	
		Vector3 position = go.transform.position;
		
		position = lastCube.transform.position;
		// Even counts start the cube 1.5 to the left on x, odd counts 1.5 forward on z. Count is
		// then incremented, so count 0 spawns offset on x, becomes 1, and cube_startMove (odd)
		// slides it along x.
		if (count % 2 == 0)
		{
			position.x -= 1.5f;
		}
		else
		{
			position.z += 1.5f;
		}
		// One scaleY above the top of the stack.
		position.y = (1 + count)  * scaleY;
		go.transform.position = position;
		count++;
		go.transform.localScale = lastCube.localScale;
		
		// At a streak of 8 or more, each new cube is 0.05 wider on x and z.
		if (perfectCount >= 8)
		{
			go.transform.DOScaleX (go.transform.localScale.x + 0.05f, 0.01f);
			go.transform.DOScaleZ (go.transform.localScale.z + 0.05f, 0.01f);
		}
		canvasManager.lastCube = lastCube.gameObject;
		canvasManager.biggestSize = lastCube.localScale;
	}
	#endregion
	
	#region DOSize (perfect and normal)
	/// <summary>
	/// Called from the tween's OnKill and directly by setFoundation and comboBreaker2. By then
	/// SpawnNewCube has already incremented count, so an odd count measures x, the axis the cube
	/// moved along.
	/// </summary>
	void DOSize()
	{
		if (cheat)
		{
			go.transform.position = lastCube.position;
		}
		
		if (autoConstructCheat) return;
		
		// Get overhanging vector
		Vector3 difference = go.transform.position - lastCube.position;
		bool perfect = false;
		// Only the moving axis is checked against the 0.07 tolerance.
		if (count % 2 == 0)
		{
			if (Mathf.Abs(difference.z) < perfectStackSensibility)
			{
				perfect = true;
			}
		}
		else
		{
			if (Mathf.Abs(difference.x) < perfectStackSensibility)
			{
				perfect = true;
			}
		}
		
		// A perfect drop is snapped exactly onto lastCube, so difference keeps only its y.
		if (perfect)
		{
			Vector3 newPos = go.transform.position;
			newPos.x = lastCube.position.x;
			newPos.z = lastCube.position.z;
			go.transform.position = newPos;
			difference = go.transform.position - lastCube.position;
			helper.canvasManager.result_parts_perfect++;
		}
	
		// An overhang larger than the cube's own size on either axis means there is no overlap
		// with the cube below.
		if (Mathf.Abs(difference.z) > go.transform.localScale.z || Mathf.Abs(difference.x) > go.transform.localScale.x) 
		{
			//GAME OVER
			helper.canvasManager.isGameOver = true;	
			
			// Assigning through the setter pushes the current score to the canvas again.
			this.count = this.count;
			StopAllCoroutines();

			resetKnowhowContainer(false);
			// The missed cube gets physics and falls.
			go.AddComponent<Rigidbody>();
			
			// The final height is stored under "thisLevels".
			PlayerPrefs.SetInt("thisLevels", count);
			
			printResult();
			
			canvasManager.OnGameOver(count);
			
			
			helper.birds.spotsGame._landingSpeedModifier = 0.75f;
			helper.birds.spotsGame._snapLandDistance = 0.04f;
			helper.birds.addNewSpot(lastCube.position);
			
			audioSource.pitch = 1f;
			go.name = "fallingCube";
			go.GetComponent<Cube>().CheckFallingObject();
			
			helper.analytics.logEvent_statistics_building_hold(count);
			
			helper.googleManager.leaderboard_setScore("tower_hold", count);
			
			helper.googleManager.achievement_build_height(count);
			helper.googleManager.achievement_build_count();
			helper.googleManager.achievement_build_row(count);
		}
		else
		{
		//
		//	CONTINUE
		//
			Vector3 tooltipValues = go.transform.localScale;
			// The uncut scale, position and rotation are kept for the falling piece.
			Vector3 tooltipPosition = go.transform.position;
			Quaternion tooltipRotation = go.transform.rotation;
			
			// Cut the block				
			go.transform.localScale = lastCube.localScale - new Vector3 (Mathf.Abs(difference.x), 0, Mathf.Abs(difference.z));  
			// The cube is cut to the overlap and raised one scaleY. Example: lastCube at x 0 with
			// width 1 and difference.x 0.3 gives width 0.7 and center x 0.15, spanning -0.2 to
			// 0.5.
			go.transform.position = lastCube.transform.position + new Vector3(difference.x, 2 * scaleY, difference.z) / 2;
			
			#region Cutting animation
			lastCube = go.transform;
			// A perfect drop sets cheat, so the camera and birds below move with zero duration.
			if (perfect)
			{
				cheat = true;
				
			}
			float moveTime = 0.5f;
			if (cheat) moveTime = 0f;
			cameraContainer.transform.DOMoveY(cameraContainer.transform.position.y + scaleY, moveTime);
			// The main birds only follow the stack after 20 cubes.
			if (count > 20) helper.birds.birdsMain.transform.DOMoveY(helper.birds.birdsMain.transform.position.y + scaleY, moveTime);
			helper.birds.birdsBackground.transform.DOMoveY(helper.birds.birdsBackground.transform.position.y + scaleY, moveTime);
			#endregion
			#region Inform floorList
			float width = lastCube.transform.localScale.x;	
			float depth = lastCube.transform.localScale.z;
			// Area is rounded to two decimals, divided by 0.1 and scaled by citizenFactor, with at
			// least 1. A 0.7 by 0.7 cube gives area 0.49, so 4.9 * 3 = 14.7, rounded to 15
			// citizens.
			float unitsTwoDecimels = (float) Math.Round(width * depth, 2);
			int citizen = Math.Max((int)Mathf.Round((float)(unitsTwoDecimels / 0.1) * citizenFactor), 1);
			
			// Counts 1 to 10 are floor 1, and 11 is floor 2.
			int floor = (int)Math.Ceiling((decimal)count / stepColor);
			floorList.Add(new KeyValuePair<int, int>(floor, citizen));
			#endregion
						
			if (perfect)
			{	
				audioSource.pitch = audioSource.pitch + 0.5f;
				helper.playSound("ingamePerfect");
				perfectCount++;
				
				// From the second perfect in a row, speedExtra starts at 0.05 and grows by 0.01
				// per drop while speed stays above 0.51 + speedExtra.
				if (perfectCount >= 2)
				{
					if (speedExtra == 0)
						speedExtra = 0.05f;
					if (speed > 0.5f + speedExtra + 0.01f)
					{
						speedExtra += 0.01f;
						speedExtraSum += speedExtra;
					}	
				}
				if (perfectCount >= 5)
				{
					cube_grow = true;
				}
				
				// The combo starts only when none is running. Otherwise cheat, set above, is
				// cleared again, which also happens for every perfect drop made inside a combo.
				if (!comboBreakerActive && perfectCount >= 2) 
				{	StartCoroutine(comboBreaker2());}
				else 
				{	cheat = false;}
				
				// Each new best streak raises the max and sets the build_stacks flag.
				ach_perfectCount++;
				if(ach_perfectCount > ach_perfectCountMax) {
					ach_perfectCountMax = ach_perfectCount;
					helper.googleManager.build_stacks = true;
				}
			}
			else
			{
				perfectCount = 0;
				ach_perfectCount = 0;
				speedExtra = 0;
				
				// A pooled cube becomes the falling cut-off piece, starting from the uncut
				// transform with zero velocity.
				GameObject tooltip = cubePooler.current.getPooledObject(true);
				tooltip.name = "fallingCube";

				tooltip.transform.localScale = tooltipValues; 
				tooltip.transform.position = tooltipPosition; 
				tooltip.transform.rotation = tooltipRotation;
				
				tooltip.transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
				
				System.Random rand = new System.Random();
				// Gives a one-in-seven chance to add a bird landing spot. Landing speed and snap
				// distance grow with height.
				int rn = rand.Next(0, 7);
				helper.birds.spotsGame._landingSpeedModifier = 0.75f + 0.003f * count;
				helper.birds.spotsGame._snapLandDistance = 0.04f + 0.001f * count;
				// The piece spans from the edge of the old lastCube to the edge of the dropped
				// cube. In the example above, with uncut width 1, the piece is 0.3 wide and
				// centered at 0.15 + 0.5 = 0.65, covering 0.5 to 0.8.
				if (count % 2 == 0)
				{
					tooltip.transform.localScale = new Vector3 (lastCube.localScale.x, lastCube.localScale.y, Mathf.Abs (difference.z));
					tooltip.transform.position = lastCube.position + (Mathf.Sign (difference.z) * Vector3.forward * tooltipValues.z) / 2;
					if (rn == 0) 
					{
						helper.birds.addNewSpot((tooltip.transform.position - (Mathf.Sign (difference.z) * Vector3.forward * tooltipValues.z)) + (Vector3.down*tooltipValues.y ));
					}
					
				}
				else
				{
					tooltip.transform.localScale = new Vector3 (Mathf.Abs (difference.x), lastCube.localScale.y, lastCube.localScale.z);
					tooltip.transform.position = lastCube.position + (Mathf.Sign (difference.x) * Vector3.right * tooltipValues.x) / 2;
					if (rn == 0) 
					{
						helper.birds.addNewSpot((tooltip.transform.position - (Mathf.Sign (difference.x) * Vector3.right * tooltipValues.x)) + (Vector3.down*tooltipValues.y));
					}
				}	
				tooltip.GetComponent<Renderer>().material.color = lastCube.GetComponent<Renderer>().material.color;
				tooltip.SetActive(true);
				tooltip.GetComponent<Cube>().CheckFallingObject();
				audioSource.pitch = 1f;
				helper.playSound("ingameCut");
			}
			
			// The duration shrinks by 0.005 per cube, minus the streak bonus, with 0.5 as the
			// floor. For example, count 40 with no bonus gives 1.4.
			speed = 1.6f - (speedIncrease * count);
			speed = speed - speedExtra;
			speed = Math.Max(speed, 0.5f);
			// Music pitch rises by a third of the speed step per cube.
			canvasManager.GetComponent<AudioSource>().pitch = 1 + speedIncrease * count / 3;
		}
	}
	#endregion
	
	#region COMBO breaker
	/// <summary>
	/// Set by SpawnNewCube and cleared by buttonUp or at the end of the foundation or combo; while
	/// it is set, the input loop spawns nothing.
	/// </summary>
	bool cube_spawned = false;
	/// <summary>
	/// Auto-spawns five cubes with cheat on and awards combo know-how, then restores the saved
	/// speed plus the streak increments gathered before it started.
	/// </summary>
	IEnumerator comboBreaker()
	{
		comboBreakerActive = true;
		cheat = true;
		float audioPitchSave = audioSource.pitch;
		float speedSave = speed;
		float speedExtraSumSave = speedExtraSum - speedExtra;
		
		giveKnowhow("combo");
		
		for (int i = 0; i < 5; i++)
		{
			if (i > 0) ach_perfectCount--;
			SpawnNewCube();
			tween.Kill(true);		
			perfectCount = 0;
			yield return helper.opt_delay_02;
		}
		comboBreakerActive = false;
		cheat = false;
		tween = null;
		audioSource.pitch = 1;
		speed = speedSave;
		speedExtra = 0;
		speedExtraSum = speedExtraSumSave;
		speed = speed + speedExtraSum;
		speedExtraSum = 0;
	}	
	/// <summary>
	/// Set at a streak of 5; comboBreaker2 uses it to widen its last cubes and then reset the
	/// streak and speed.
	/// </summary>
	bool cube_grow = false;
	/// <summary>
	/// Stacks perfectCount - 1 bonus cubes directly above the cube that was on top when the combo
	/// started, one per delay, while player input is blocked.
	/// </summary>
	IEnumerator comboBreaker2()
	{
		Transform lastCubeSave = lastCube;
		comboBreakerActive = true;	
		cheat = true;
		
		yield return helper.opt_delay_02;
		float audioPitchSave = audioSource.pitch;
		float speedSave = speed;
		float speedExtraSumSave = speedExtraSum - speedExtra;
		
		// Example: perfectCount 3 gives 2 bonus cubes.
		int helperCount = perfectCount -1;
	
		for (int i = 0; i < helperCount; i++)
		{
			// DOSize counts each bonus cube as perfect, so only the first adds to the achievement
			// streak.
			if (i > 0) ach_perfectCount--;
			SpawnNewCube();
			
			// When DOSize takes the perfect branch, its perfectCount++ cancels this decrement, so
			// the streak is unchanged across the loop.
			perfectCount --;
			Vector3 p = go.transform.position;
			p = lastCubeSave.transform.position;
			// count has already been incremented, so this matches the height SpawnNewCube used.
			p.y = count  * scaleY;
			go.transform.position = p;
			
			// With cube_grow set, only the last three bonus cubes widen by 0.05 over 0.5 seconds.
			if (cube_grow && i >= helperCount - 3) 
			{
				go.transform.DOScaleX (go.transform.localScale.x + 0.05f, 0.5f);
				go.transform.DOScaleZ (go.transform.localScale.z + 0.05f, 0.5f);
			}
			DOSize();
			
			yield return helper.opt_delay_02;
		}
		comboBreakerActive = false;
		cube_spawned = false;
		cheat = false;
		
		// A combo that grew cubes ends the streak, and speed returns to the count-based base with
		// no bonus.
		if(cube_grow) {
			cube_grow = false;
			perfectCount = 0;
			speed = 1.6f - (speedIncrease * count);
			speedExtra = 0;
			speedExtraSum = 0;	
		}
		audioSource.pitch = 1;
	}
	#endregion
	
	#region Result Menu
	private void printResult()
	{
		helper.buildResultMenu.printResult(floorList, count);
	}
	public void showResultDialog()
	{
		helper.blueprintManager.showConstructionResult(helper.canvasManager.result_knowHow);
	}
	#endregion
	
	#region CHEAT building	
	/// <summary>
	/// Ends the round at once with a generated result. parameters is "z_x": the height is z + 1
	/// cubes, and x is the citizens per cube on the first floor. int.Parse throws on a non-numeric
	/// part.
	/// </summary>
	public void autoConstruct(string parameters) 
	{
		autoConstructCheat = true;
		
		string[] parServ = parameters.Split('_');
		int z = int.Parse(parServ[0]);
		int x = int.Parse(parServ[1]);
		
		print("---AUTOCONSTRUCT---\n");
		count = z + 1;
			
		StopAllCoroutines();
		helper.canvasManager.isGameOver = true;

		for (int i = 0; i < count; i++)
		{
			// Ten cubes per floor, and each floor has 20% fewer citizens, with 4 as the minimum.
			// With x = 30: floor 1 gets 30, floor 2 gets 24, floor 4 gets 12, and floor 6 and
			// above get 4.
			int floor = i / 10;
			float citizen = x * (1 - (0.2f * floor));
			if (citizen < 4) citizen = 4;
			floorList.Add(new KeyValuePair<int, int>(floor + 1, (int)citizen));
		}
		printResult();
		canvasManager.OnGameOver(count);
		// Any pending OnKill reaches DOSize, which returns early because autoConstructCheat is
		// set.
		tween.Kill(true);
		tween = null;
	}
	#endregion

	#region giveKnowhow / resetKnowhowContainer
	
	/// <summary>
	/// "floor" is worth 20 and "combo" 50, shown in the second widget set; any other kind gives 0.
	/// </summary>
	public void giveKnowhow(string kind)
	{
		int knowhow = 0;
		GameObject container = helper.canvasManager.knowHow_container;
		Text title = helper.canvasManager.knowHow_title;
		Text text = helper.canvasManager.knowHow_text;
		if(kind == "floor") {
			title.text = "Reached next floor";
			knowhow = 20;
		}
		if (kind == "combo") {
			container = helper.canvasManager.knowHow_container2;
			title = helper.canvasManager.knowHow_title2;
			text = helper.canvasManager.knowHow_text2;
			title.text = "Perfect stack";
			knowhow = 50;
		}
		
		// The blueprint gain is applied first and truncated, then energy and game-mode boosts are
		// added together. Example: 20 with 10% gain gives 22; with energy used and the default
		// 25%, 22 * 1.25 = 27.5, truncated to 27.
		knowhow = (int)(knowhow * (1 + (helper.blueprintManager.knowHowGain / 100f)));
		float knowHowBoost = 1.0f;
		if (helper.blueprintManager.energyUsed) knowHowBoost = knowHowBoost + (PlayerPrefs.GetFloat("knowhow_energyBoost", 25f)/100f);
		knowHowBoost = knowHowBoost + (helper.canvasManager.gameModeBonus / 100f);
		knowhow = (int) (knowhow*knowHowBoost);
		helper.canvasManager.result_knowHow = helper.canvasManager.result_knowHow + knowhow;
		
		container.SetActive(true);
		text.text = "+"+knowhow+" know-how";
		StartCoroutine(hideKnowhow(kind));
	}
		
	/// <summary>
	/// Picks the same widgets as giveKnowhow. It makes them opaque, grows the container to 1.5
	/// while fading to transparent over 2 seconds, then restores scale and color and hides the
	/// container.
	/// </summary>
	public IEnumerator hideKnowhow(string kind)
	{
		GameObject container = helper.canvasManager.knowHow_container;
		Text title = helper.canvasManager.knowHow_title;
		Text text = helper.canvasManager.knowHow_text;
		if (kind == "combo") 
		{
			container = helper.canvasManager.knowHow_container2;
			title = helper.canvasManager.knowHow_title2;
			text = helper.canvasManager.knowHow_text2;
		}
		title.DOColor(new Color32(255,255,255,255),0f); //alpha
		text.DOColor(new Color32(255,255,255,255),0f); //alpha
		float scaleTime = 2f;
		container.transform.DOScale(1.5f,scaleTime);
		title.DOColor(new Color32(255,255,255,0),scaleTime); //alpha
		// If the round ended during the fade, both widget sets are left transparent.
		text.DOColor(new Color32(255,255,255,0),scaleTime).OnComplete(()=>
		{
			resetKnowhowContainerIfGameOver();
		}); //alpha
		yield return new WaitForSeconds(scaleTime);
		container.transform.DOScale(1f, 0f);
		title.DOColor(new Color32(255,255,255,255),0f); //alpha
		text.DOColor(new Color32(255,255,255,255),0f); //alpha
		container.gameObject.SetActive(false);
	}

	private void resetKnowhowContainerIfGameOver() {
		if (helper.canvasManager.isGameOver) resetKnowhowContainer(false);
	}

	/// <summary>
	/// Sets the alpha of both title/text pairs to 0 or 255 and snaps both containers back to scale
	/// 1.
	/// </summary>
	private void resetKnowhowContainer(bool visible)
	{
		byte alpha = 0;
		if(visible) alpha = 255;
			
		Text title = helper.canvasManager.knowHow_title;
		Text text  = helper.canvasManager.knowHow_text;
		title.color = new Color(255f,255f,255f,alpha);
		text.color = new Color32(255,255,255,alpha);
		title = helper.canvasManager.knowHow_title2;
		text  = helper.canvasManager.knowHow_text2;
		title.color = new Color32(255,255,255,alpha);
		text.color = new Color32(255,255,255,alpha);
		
		helper.canvasManager.knowHow_container.transform.DOScale(1f,0f);
		helper.canvasManager.knowHow_container2.transform.DOScale(1f,0f);
	}
	#endregion
	
	#region show hand
	/// <summary>
	/// Shows the hint hand, then after 1 second loops the pressed image: on for 2 seconds, off for
	/// 1.
	/// </summary>
	IEnumerator cr_showHand() {
		handOpject.SetActive(true);
		yield return new WaitForSeconds(1);
		while (true) {
			handPressed.SetActive(true);
			yield return new WaitForSeconds(2);
			handPressed.SetActive(false);
			yield return new WaitForSeconds(1);
		}
	}
	#endregion
	
	#region cube move
	/// <summary>
	/// Odd counts slide along x toward 1.5 and even counts along z toward -1.5, looping forever
	/// with a duration of speed per leg.
	/// </summary>
	void cube_startMove() {
		if(comboBreakerActive) return;
		
		if (count % 2 == 0) 
		{
			// DOSize runs whenever this tween is killed, which is how a drop gets measured and
			// cut.
			tween = go.transform.DOMoveZ(-1.5f, speed).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo).OnKill(DOSize);
		}
		else 
		{
			tween = go.transform.DOMoveX(1.5f, speed).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo).OnKill(DOSize);
		}
	}
	#endregion
	
	#region cube drop
	/// <summary>
	/// Killing the tween triggers DOSize through OnKill; clearing it ends the moving state.
	/// </summary>
	void cube_drop() {
		if(comboBreakerActive) return;
		
		if (tween != null) 
		{
			tween.Kill(true);
			tween = null;
		} 
	}
	#endregion
	#region click hold
	/// <summary>
	/// Records that a press began and when.
	/// </summary>
	public void buttonDown()
	{
		clickhold_buttonPressed = true;
		clickhold_time = Time.time;
	}
	
	/// <summary>
	/// Clearing cube_spawned lets the input loop spawn the next cube on its next frame.
	/// </summary>
	public void buttonUp()
	{
		clickhold_buttonPressed = false;
		cube_spawned = false;
	}
	#endregion
}
