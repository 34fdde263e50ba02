using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine.UI;

#if UNITY_ANALYTICS
using UnityEngine.Analytics;
#endif

public class GameManager_Tactics : TalroDorHelper
{
	public Material materialBackground;
	public Material materialForeground;
	public Helper2 helper;
	private float speedExtra = 0;
	private float speedExtraSum = 0;
	private int perfectCount = 0;
	private int ach_perfectCount = 0;
	public int ach_perfectCountMax = 0;

    private bool cheat;
    private bool autoConstructCheat;
    private bool comboBreakerActive;

    private Renderer rend;
	private int _count = 0;
    private Tweener tween;
    public Transform lastCube;
    public Transform cubeStart;
    private Color colorFrom;
    private Color colorTo;

	private Color buildingColor;
	private Color buildingColorDark;

	private Color currentColor;

    public GameObject cameraContainer;

    private bool showHand;
    private float showHandTime;
    public GameObject handOpject;
    public GameObject handPressed;
    public UnityEngine.UI.Text handText;
	private float clickhold_time;
	private bool clickhold_buttonPressed;

	private bool cube_spawned;
	private bool cube_inMotion;
	private bool cube_grow;

	public GameObject tacticsUI;
	public UnityEngine.UI.Text text_position;
	public UnityEngine.UI.Text text_position_header;
	public UnityEngine.UI.Text text_stack;
	public UnityEngine.UI.Text text_shuffles;
	public UnityEngine.UI.Text text_swaps;
	private int value_position;
	private int value_stack;
	private bool forcedPerfect;

	private int count_shuffles;
	private int count_swaps;

    public float scaleY = 0.15f;
    private int stepColor = 10;
    int count { get
        {
            return _count;
        }
        set
        {
            canvasManager.SetScore(value - 1);
            _count = value;
        }
    }
    bool isSpawned
    {
        get { return !(tween == null); }
        set { isSpawned = value; }
    }

    List<KeyValuePair<int, int>> floorList = new List<KeyValuePair<int, int>>();
    private float blockFactor = 0.05f;
    private float citizenFactor = 3;

    private float speed = 1.6f;
    private float speedIncrease = 0.005f;

    private System.Random rnd = new System.Random();

    private GameObject go;
    private bool shakeDone = true;
    private bool dropDone = true;

    private float perfectStackSensibility = 0.07f;

    public void Awake()
    {
        DOTween.Init();

        colorFrom = UtilsColor.GetRandomColor();
        colorTo = UtilsColor.GetRandomColor();
        colorFrom = new Color32(116, 76, 167, 255);
        colorTo = new Color32(102, 101, 177, 255);

		materialBackground.SetColor("_Color2", new Color32(85, 158, 134, 255));

        lastCube = cubeStart;

        speed = 1.6f;
        speedIncrease = 0.005f;
		speedExtra = 0;
        speedExtraSum = 0;

        lastCube.GetComponent<Renderer>().material.SetColor("_Color", colorFrom);

		perfectCount = 0;

        cheat = false;
        autoConstructCheat = false;
        count = 0;
        lastCube.localScale = new Vector3(1, scaleY, 1);
        helper.canvasManager.isGameOver = false;

		buildingColor = colorFrom;
		buildingColorDark = buildingColor * 0.7f;

        cubePooler.current.deactivateAllCubes();

        helper.uiMenuManager.camera_main.orthographicSize = 2;
        cameraContainer.transform.position = new Vector3(10.05f, 14.48f, -10.05f);
    }
    public void DoStart()
    {
        print("DoStart Tactics");

        floorList = new List<KeyValuePair<int, int>>();
        if (!helper.canvasManager.isGameOver)
        {
            StopAllCoroutines();
            helper.canvasManager.isGameOver = false;
			ach_perfectCount = 0;
			ach_perfectCountMax = 0;
			count_shuffles = 1;
			count_swaps = 4;
			text_shuffles.text = "Re-Shuffle (" + count_shuffles + ")";
			text_swaps.text = "Swap (" + count_swaps + ")";
            resetKnowhowContainer(true);
            StartCoroutine(setFoundation());
        }
        else
        {
            canvasManager.DoRestart();
        }
    }
    IEnumerator _DoStart()
    {
        while (true)
        {
            if (!comboBreakerActive)
            {
                if (!cube_spawned && !comboBreakerActive)
                {
                    SpawnNewCube();
					tactics_shake(true);
                }

				if (Input.GetMouseButtonDown(0))
				{
				}

				if (Input.GetMouseButtonUp(0) && clickhold_buttonPressed)
				{
				}
            }
            yield return 0;
        }
    }

    void SpawnNewCube()
    {
		cube_spawned = true;
		go = cubePooler.current.getPooledObject(false);

        go.name = "Cube(Clone)";
        go.SetActive(true);
        go.transform.rotation = Quaternion.identity;

        if (count == 0)
        {
            lastCube.GetComponent<Renderer>().material.SetColor("_Color", colorFrom);
            colorTo = UtilsColor.GetRandomColor();
        }
        else if (count % stepColor == 0)
        {
            colorFrom = colorTo;
            colorTo = UtilsColor.GetRandomColor();
        }

        Color lerpColor = Color.Lerp(colorFrom, colorTo, 0f);

        currentColor = buildingColor;
        if (count % stepColor == 0 && count != 0)
        {   //1.knowhow.visual.5
            currentColor = buildingColorDark;
            giveKnowhow("floor");
        }

		if(!comboBreakerActive && !forcedPerfect)
		{
			currentColor = buildingColor / 0.7f;
		}

		go.GetComponent<Renderer>().material.SetColor("_Color", currentColor);

        if (!DOTween.IsTweening(materialBackground))
        {
            Color newColorForeground = UtilsColor.GetRandomDarkColor();
            newColorForeground.a = 0f;

            DOTween.Kill(materialBackground, false);
            DOTween.Kill(materialForeground, false);
            materialBackground.DOColor(lerpColor, "_Color2", 5.0f);
            materialForeground.DOColor(newColorForeground, "_Color2", 5.0f);
        }

        Vector3 pos = go.transform.position;
        pos = lastCube.transform.position;
        pos.y = (1 + count) * scaleY;
        go.transform.position = pos;

        count++;

        go.transform.localScale = lastCube.localScale;

		canvasManager.lastCube = lastCube.gameObject;
		canvasManager.biggestSize = lastCube.localScale;
    }
    void DOSize()
    {
        if (cheat)
        {
            go.transform.position = lastCube.position;
        }
        if (autoConstructCheat)
        {
            return;
        }

        Vector3 dir = go.transform.position - lastCube.position;

		var isPerfect_middle = false;

		if(value_position >=4 && value_position <=5)
		{
			isPerfect_middle = true;
		}
		if(forcedPerfect)
		{
			isPerfect_middle = true;
		}

		if(value_position >=4 && value_position <=5)
		{
			helper.canvasManager.result_parts_perfect ++;
		}

		if(isPerfect_middle)
		{
			//centre the new cube over the last one
			Vector3 mpos;
			mpos = go.transform.position;
			mpos.x = (lastCube.position.x);
			mpos.z = (lastCube.position.z);
			go.transform.position = mpos;

			dir = go.transform.position - lastCube.position;
		}

        if (Mathf.Abs(dir.z) > go.transform.localScale.z || Mathf.Abs(dir.x) > go.transform.localScale.x)
        {
            helper.canvasManager.isGameOver = true;

            int score = count;

            count = score;
            StopAllCoroutines();

             resetKnowhowContainer(false);

            go.AddComponent<Rigidbody>();
            PlayerPrefs.SetInt("thisLevels", count);
            printResult();
            canvasManager.OnGameOver(count);

            helper.birds.spotsGame._landingSpeedModifier = 0.75f;
            helper.birds.spotsGame._snapLandDistance = 0.04f;
            helper.birds.addNewSpot(lastCube.position);

            print("GameOver");

            tacticsUI.SetActive(false);

            #region Achievements and Leaderboards
            audioSource.pitch = 1;
            go.name = "fallingCube";
            go.GetComponent<Cube>().CheckFallingObject();

			helper.analytics.logEvent_statistics_building_tactics(count);

            //music and achievments
            helper.googleManager.leaderboard_setScore("tower_tactics", count);
            helper.googleManager.achievement_build_height(count);
            helper.googleManager.achievement_build_count();
            helper.googleManager.achievement_build_row(count);
            #endregion
        }
        else
        {
            Vector3 tmpScale = go.transform.localScale;
            Vector3 tmpPosition = go.transform.position;
            Quaternion tmpRotation = go.transform.rotation;

            go.transform.localScale = lastCube.localScale - new Vector3(Mathf.Abs(dir.x), 0, Mathf.Abs(dir.z));
            go.transform.position = lastCube.transform.position + new Vector3(dir.x, 2 * scaleY, dir.z) / 2;

            lastCube = go.transform;

            float durationTime = 0.5f;
			//2.knowhow.visual.1
			if(isPerfect_middle)
			{
				durationTime = 0;
			}
			if(cheat)
			{
				durationTime = 0f;
			}
            durationTime = 0f;


            cameraContainer.transform.DOMoveY(cameraContainer.transform.position.y + scaleY, durationTime);
            if (count > 20)
            {
                helper.birds.birdsMain.transform.DOMoveY(helper.birds.birdsMain.transform.position.y + scaleY, durationTime);
            }
            helper.birds.birdsBackground.transform.DOMoveY(helper.birds.birdsBackground.transform.position.y + scaleY, durationTime);
            
            #region result_block_list
            float lastSizeX = lastCube.transform.localScale.x;
            float lastSizeZ = lastCube.transform.localScale.z;
            float area = (float)Math.Round( (lastSizeX*lastSizeZ), 2);
            int blockCount = Math.Max((int)Mathf.Round((float)(area / 0.1) * 3f), 1);
            int currentFloor = (int)Math.Ceiling((float)count / stepColor);
            floorList.Add(new KeyValuePair<int, int>(currentFloor, blockCount));
            #endregion

            if (isPerfect_middle)
            {
                audioSource.pitch += 0.5f;
                helper.playSound("ingamePerfect");
                perfectCount += 1;
                ach_perfectCount += 1;

                if (ach_perfectCount > ach_perfectCountMax)
                {
                    ach_perfectCountMax = ach_perfectCount;
                    helper.googleManager.build_stacks = true;
                }
            }
            else
            {
                perfectCount = 0;
                ach_perfectCount = 0;

                speedExtra = 0;

                GameObject tmpObject = cubePooler.current.getPooledObject(true);
                tmpObject.name = "fallingCube";

                tmpObject.transform.localScale = tmpScale;
                tmpObject.transform.position = tmpPosition;
                tmpObject.transform.rotation = tmpRotation;

                tmpObject.transform.GetComponent<Rigidbody>().velocity = Vector3.zero;

                System.Random rand = new System.Random();
                int landing = rand.Next(0, 7);

                helper.birds.spotsGame._landingSpeedModifier = 0.75f + 0.003f * count;
                helper.birds.spotsGame._snapLandDistance = 0.04f + 0.001f * count;

                if (count % 2 == 0)
                {
                    tmpObject.transform.localScale = new Vector3(lastCube.localScale.x, lastCube.localScale.y, Mathf.Abs(dir.z));
					tmpObject.transform.position = lastCube.transform.position + (Mathf.Sign(dir.z) * Vector3.forward * tmpScale.z / 2);
                    if (landing == 0)
                    {
                        helper.birds.addNewSpot(tmpObject.transform.position - Mathf.Sign(dir.z) * Vector3.forward * tmpScale.z + Vector3.down * tmpScale.y);
                    }
                }
                else
                {
                    tmpObject.transform.localScale = new Vector3(Mathf.Abs(dir.x), lastCube.localScale.y, lastCube.localScale.z);
					tmpObject.transform.position = lastCube.transform.position + (Mathf.Sign(dir.x) * Vector3.right * tmpScale.x / 2);
                    if (landing == 0)
                    {
                        helper.birds.addNewSpot(tmpObject.transform.position - Mathf.Sign(dir.x) * Vector3.right * tmpScale.x + Vector3.down * tmpScale.y);
                    }
                }
                tmpObject.GetComponent<Renderer>().material.color = lastCube.GetComponent<Renderer>().material.color;

                tmpObject.SetActive(true);

                tmpObject.GetComponent<Cube>().CheckFallingObject();

                audioSource.pitch = 1;
                helper.playSound("ingameCut");
            }
            speed = 1.6f - speedIncrease * count;
			speed -= speedExtra;
            speed = Math.Max(speed, 0.5f);

            canvasManager.GetComponent<AudioSource>().pitch = 1 + speedIncrease * count / 3;
        }
    }
    #region combo
    IEnumerator comboBreaker()
	{
		print("Start comboBreaker");
		comboBreakerActive = true;
		cheat = true;

		float audioPitchSave = audioSource.pitch;
		float speedSave = speed;
		float speedExtraSumSave = speedExtraSum - speedExtra;

		giveKnowhow ("combo");
		for (int i = 0; i < value_stack; i++)
		{
			if(i>0)
			{
				ach_perfectCount -= 1;
			}

			SpawnNewCube ();
			tween.Kill (true);
			perfectCount = 0;
			yield return helper.opt_delay_02;
		}
		comboBreakerActive = false;
		cheat = false;
		tween = null;

		audioSource.pitch = 1;

		//aditional speed
		speed = speedSave;
		speedExtra = 0;
		speedExtraSum = speedExtraSumSave;
		speed += speedExtraSum;
		speedExtraSum = 0;
	}
	IEnumerator comboBreaker2()
	{
        Transform lastCubeSave = lastCube;

        comboBreakerActive = true;
		cheat = true;

		if (helper.dialogSettings.fastStacking)
		{
			yield return helper.opt_delay_012;
		}
		else
		{
			yield return helper.opt_delay_02;
		}
		for (int i = 0; i < value_stack-1; i++)
		{
			if(helper.canvasManager.isGameOver)
			{
				break;
			}
            SpawnNewCube();

            Vector3 mpos;
            mpos = go.transform.position;
            mpos = lastCubeSave.position;
            mpos.y = (count) * scaleY;
            go.transform.position = mpos;

			forcedPerfect=true;
            DOSize();

            if (helper.dialogSettings.fastStacking)
            {
                yield return helper.opt_delay_012;
            }
            else
            {
                yield return helper.opt_delay_02;
            }
		}
		comboBreakerActive = false;
		cube_spawned = false;
		cheat = false;
		forcedPerfect = false;
		shakeDone = true;
		dropDone = true;

		yield return helper.opt_delay_01;

        audioSource.pitch = 1;
    }
	IEnumerator setFoundation()
	{
		tacticsUI.SetActive(false);
		int foundation = PlayerPrefs.GetInt("rev_research_foundation",0);

		if (foundation > 0)
		{
			cheat = true;
			forcedPerfect=true;
		}

		for (int i = 0; i < foundation; i++)
		{
			ach_perfectCount -= 1;
			SpawnNewCube();

			Vector3 mpos;
			mpos = go.transform.position;
			mpos.x = (lastCube.position.x);
			mpos.z = (lastCube.position.z);
			go.transform.position = mpos;

			DOSize();
			//prevent perfect stack sound
			perfectCount = 0;
			if (helper.dialogSettings.fastStacking)
			{
				yield return helper.opt_delay_012;
			}
			else
			{
				yield return helper.opt_delay_02;
			}
		}
		comboBreakerActive = false;
		cube_spawned = false;
		cheat = false;
		forcedPerfect = false;

		yield return helper.opt_delay_02;

		audioSource.pitch = 1;

		speed = 1.6f;

		StartCoroutine("_DoStart");
		tacticsUI.SetActive(true);
	}
	#endregion combo

    void printResult()
	{
		helper.buildResultMenu.printResult (floorList, count);
    }
    #region Buildingblueprint_block
    public void showResultDialog()
    {
        helper.blueprintManager.showConstructionResult(helper.canvasManager.result_knowHow);
    }

    public void autoConstruct(string parameters)
    {
        autoConstructCheat = true;
        string[] sizes = parameters.Split('_');
        int size1 = int.Parse(sizes[0]);
        int size2 = int.Parse(sizes[1]);
        print("---AUTOCONSTRUCT---\n");
        count = size1 + 1;
        StopAllCoroutines();
        helper.canvasManager.isGameOver = true;

        for (int i = 0; i < count; i++)
        {
            int currentFloor = i / 10;
            float dimension_reduction = size2 * (1 - 0.2f * currentFloor);
            if (dimension_reduction < 4)
            {
                dimension_reduction = 4;
            }
            floorList.Add(new KeyValuePair<int, int>(currentFloor + 1, (int)dimension_reduction));
        }
        printResult();
        canvasManager.OnGameOver(count);
        tween.Kill(true);
        tween = null;
    }
    #endregion Buildingblueprint_block
    #region knowhow

    public void giveKnowhow(string kind)
    {
        int knowHow = 0;

		GameObject  knowHow_container = helper.canvasManager.knowHow_container;
		Text knowHow_title = helper.canvasManager.knowHow_title;
		Text knowHow_text = helper.canvasManager.knowHow_text;

		if (kind == "floor")
		{
			knowHow_title.text = "Reached next floor";
			knowHow = 20;
		}
		if (kind == "combo")
		{
			knowHow_container = helper.canvasManager.knowHow_container2;
			knowHow_title = helper.canvasManager.knowHow_title2;
			knowHow_text = helper.canvasManager.knowHow_text2;

			knowHow_title.text = "Twin bonus";
			knowHow = 50;
		}

		//use you knowhow to receive more knowhow
		Vector3 posMove = knowHow_container.transform.localPosition;
        posMove.y += 150f;
        knowHow_container.transform.localPosition = posMove;
        knowHow = (int)(knowHow * (1 + helper.blueprintManager.knowHowGain / 100f));	//knowhow.boost.1

		float boost_research = 1f;

		if (helper.blueprintManager.energyUsed)
		{
			boost_research+=PlayerPrefs.GetFloat("knowhow_energyBoost",25f)/100;	//knowhow.energy.1
		}
		boost_research += helper.canvasManager.gameModeBonus/100f;	//knowhow.mode.3

        knowHow = (int)(knowHow * boost_research);

        helper.canvasManager.result_knowHow += knowHow;
        knowHow_container.SetActive(true);
		knowHow_text.text = "+" + knowHow + " know-how";

        StartCoroutine(hideKnowhow(kind));
    }
	public IEnumerator hideKnowhow(string kind)
	{
		GameObject  knowHow_container = helper.canvasManager.knowHow_container;
		Text knowHow_title = helper.canvasManager.knowHow_title;
		Text knowHow_text = helper.canvasManager.knowHow_text;

		if (kind == "combo")
		{
			knowHow_container = helper.canvasManager.knowHow_container2;
			knowHow_title = helper.canvasManager.knowHow_title2;
			knowHow_text = helper.canvasManager.knowHow_text2;
		}

		knowHow_title.DOColor(new Color32(255,255,255,255),0);	//Visible
		knowHow_text.DOColor(new Color32(255,255,255,255),0);	//Visible

        float scaleTime = 2.0f;
        knowHow_container.transform.DOScale(1.5f, scaleTime);
        knowHow_title.DOColor(new Color32(255, 255, 255, 0), scaleTime);
		knowHow_text.DOColor(new Color32(255,255,255,0),scaleTime).OnComplete(delegate {
            resetKnowhowContainerIfGameOver();
        });
		
        yield return new WaitForSeconds(scaleTime);

        knowHow_container.transform.DOScale(1.0f, 0);
        knowHow_title.DOColor(new Color32(255, 255, 255, 255), 0);
        knowHow_text.DOColor(new Color32(255, 255, 255, 255), 0);

        Vector3 localPos = knowHow_container.transform.localPosition;
        localPos.y -= 150f;
        knowHow_container.transform.localPosition = localPos;
        knowHow_container.gameObject.SetActive(false);
    }

    private void resetKnowhowContainerIfGameOver()
    {
        if (helper.canvasManager.isGameOver)
        {
            resetKnowhowContainer(false);
        }
    }

    private void resetKnowhowContainer(bool visible)
    {
        byte visible_byte = 0;
        if(visible)
        {
            visible_byte = 255;
        }
        Text knowHow_title = helper.canvasManager.knowHow_title;
        Text knowHow_text = helper.canvasManager.knowHow_text;
        knowHow_title.color = new Color(255, 255, 255, visible_byte);  //Fade out
        knowHow_text.color = new Color32(255, 255, 255, visible_byte);    //Fade out
        knowHow_title = helper.canvasManager.knowHow_title2;
        knowHow_text = helper.canvasManager.knowHow_text2; ;
        knowHow_title.color = new Color32(255, 255, 255, visible_byte);  //Fade out
        knowHow_text.color = new Color32(255, 255, 255, visible_byte);    //Fade out
        helper.canvasManager.knowHow_container.transform.DOScale(1.0f, 0);
        helper.canvasManager.knowHow_container2.transform.DOScale(1.0f, 0);
     }
    #endregion knowhow
    #region helper

    IEnumerator cr_showHand()
    {
        handOpject.SetActive(true);
        yield return new WaitForSeconds(1f);
        while (true)
        {
            handPressed.SetActive(true);
            yield return new WaitForSeconds(2f);
            handPressed.SetActive(false);
            yield return new WaitForSeconds(1f);
        }
    }
    #endregion helper
    #region tactics_new

    public void tactics_shake(bool fromInside)
    {
        if (!shakeDone)
        {
            return;
        }
        if (!dropDone)
        {
            return;
        }
        if (!fromInside)
        {
            if (count_shuffles == 0)
            {
                return;
            }
            else
            {
                count_shuffles -= 1;
                text_shuffles.text = "Re-Shuffle (" + count_shuffles + ")";
            }
        }

        shakeDone = false;

        if (helper.dialogSettings.fastStacking)
        {
            StartCoroutine(cr_tactics_shake("position", 0.0f));
            StartCoroutine(cr_tactics_shake("stack", 0.05f));
        }
        else
        {
            StartCoroutine(cr_tactics_shake("position", 0.0f));
            StartCoroutine(cr_tactics_shake("stack", 0.5f));
        }
    }
    IEnumerator cr_tactics_shake(string kind, float delay)
    {
        yield return new WaitForSeconds(delay);
        if (delay == 0.0f || delay == 0.5f)
        {
            helper.playSound("shuffle");
        }
        System.Random rnd = new System.Random();
        int value = 0;
        for (int i = 0; i < 10; i++)
        {
            value = rnd.Next(1, 9);
            if (kind == "position")
            {
                text_position.text = value.ToString();
				value_position = value;
				tactics_setPosition();
            }
            if (kind == "stack")
            {
                text_stack.text = value.ToString();
            }

            if (helper.dialogSettings.fastStacking)
            {
                yield return new WaitForSeconds(0.02f);
            }
            else
            {
                yield return new WaitForSeconds(0.05f);
            }
        }
		go.SetActive(true);
		if (kind == "position")
		{
			value_position = value;
			tactics_position_setHeader();
			tactics_setPosition ();
		}
		if (kind == "stack")
		{
			value_stack = value;
			if(value_position == value_stack && (value_position>=4 && value_position<=5))
			{
				StartCoroutine(tactics_grow());
			}else
			{
				shakeDone = true;
				dropDone = true;
			}
		}

    }

    IEnumerator tactics_grow()
    {
		shakeDone = false;
		dropDone = false;
        lastCube.transform.DOScaleX(lastCube.transform.localScale.x+0.05f, 0.5f);
        lastCube.transform.DOScaleZ(lastCube.transform.localScale.z + 0.05f, 0.5f);
        go.transform.DOScaleX(go.transform.localScale.x + 0.05f, 0.5f);
        go.transform.DOScaleZ(go.transform.localScale.z + 0.05f, 0.5f);

        giveKnowhow("combo");
        yield return null;
		shakeDone = true;
        dropDone = true;
    }
    void tactics_setPosition()
    {
		Vector3 mPos = go.transform.position;
		float posXPlus = 0f;
		float posZPlus = 0f;
		if (count % 2 == 1)
		{
		    if (value_position == 1) { posXPlus = 0.24f; }
            if (value_position == 2) { posXPlus = 0.14f; }
            if (value_position == 3) { posXPlus = 0.06f; }

            if (value_position == 4) {}
			if (value_position == 5) {}

            if (value_position == 6) { posXPlus = -0.06f; }
            if (value_position == 7) { posXPlus = -0.14f; }
            if (value_position == 8) { posXPlus = -0.24f; }
		}
		else
		{
            if (value_position == 1) { posZPlus = 0.24f; }
            if (value_position == 2) { posZPlus = 0.14f; }
            if (value_position == 3) { posZPlus = 0.06f; }

            if (value_position == 4) { }
            if (value_position == 5) { }

            if (value_position == 6) { posZPlus = -0.06f; }
            if (value_position == 7) { posZPlus = -0.14f; }
            if (value_position == 8) { posZPlus = -0.24f; }
        }
		mPos.x = lastCube.transform.position.x - posXPlus;
		mPos.z = lastCube.transform.position.z - posZPlus;
		go.transform.position = mPos;
    }
    void tactics_setStackSize()
    {
		Vector3 mPos = go.transform.position;
        mPos.z = lastCube.transform.position.z + 0.15f;
		go.transform.position = mPos;
    }

    void tactics_position_setHeader()
    {
		if (value_position == 1) { text_position_header.text = "Position = Left ++"; }
		else if (value_position == 2) { text_position_header.text = "Position = Left +"; }
		else if (value_position == 3) { text_position_header.text = "Position = Left"; }
		else if (value_position == 4) { text_position_header.text = "Position = Centered"; }
		else if (value_position == 5) { text_position_header.text = "Position = Centered"; }
		else if (value_position == 6) { text_position_header.text = "Position = Right"; }
		else if (value_position == 7) { text_position_header.text = "Position = Right +"; }
		else if (value_position == 8) { text_position_header.text = "Position = Right ++"; }
    }
	public void tactics_swap()
	{
        if (!shakeDone) {
            return;
        }
        if (count_swaps == 0)
		{
			return;
		}
		else
		{
			count_swaps -= 1;
			text_swaps.text = "Swap (" + count_swaps + ")";
		}

		int swap;
		swap = value_position;

		value_position = value_stack;
		value_stack = swap;

		text_position.text = value_position.ToString ();
		tactics_position_setHeader ();
		text_stack.text = value_stack.ToString ();

		tactics_setPosition ();
	}
	public void tactics_drop()
	{
		if (!dropDone || !shakeDone || !cube_spawned)
		{
			return;
		}
		dropDone = false;
		
		currentColor = buildingColor;
		go.GetComponent<Renderer>().material.SetColor("_Color", currentColor);

		DOSize ();   
        StartCoroutine(comboBreaker2());
        count_shuffles = 1;
        text_shuffles.text = "Re-Shuffle (" + count_shuffles + ")";
    }
	#endregion tactics_new
}
