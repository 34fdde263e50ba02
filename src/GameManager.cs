/*
 * Runs one round of a block-stacking game. A pooled cube slides back and forth on a looping tween
 * above the last placed cube; a tap kills that tween, and its kill callback, DOSize, either trims
 * the cube to its overlap with the cube below or ends the round when the two no longer overlap.
 * Awake resets shared state, and DoStart launches setFoundation, which pre-stacks a stored number
 * of cubes before it starts the _DoStart loop. The fields go, lastCube, tween, count, speed and
 * perfectCount tie the methods together, and a new cube spawns only after the previous tween has
 * been killed and cleared. Placed layers feed floorList and know-how rewards for the result
 * screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;



public class GameManager : TalroDorHelper
{
	public UnityEngine.Material materialBackground;
	public UnityEngine.Material materialForeground;
	public Helper2 helper;

    /// <summary>
    /// Extra amount taken off the sweep duration on each placement while a streak of eight or more
    /// perfect stacks lasts; speedExtraSum banks those amounts so that a later cut can add them
    /// back to speed.
    /// </summary>
    private float speedExtra = 0;
    private float speedExtraSum = 0;
    /// <summary>
    /// Consecutive perfect placements: it is reset to 0 on a cut, grows the cubes from 8 on, and
    /// starts comboBreaker at 12.
    /// </summary>
    private int perfectCount;
    private int ach_perfectCount;
    public int ach_perfectCountMax = 0;
    /// <summary>
    /// While true, DOSize moves the cube onto lastCube, so every placement is perfect and the
    /// camera moves with no delay.
    /// </summary>
    private Boolean cheat = false;
    /// <summary>
    /// Makes DOSize return at once, so killing the tween after autoConstruct neither places nor
    /// cuts a cube.
    /// </summary>
    private Boolean autoConstructCheat = false;
    private Boolean comboBreakerActive = false;

    /// <summary>
    /// Height of one layer, used for cube heights, the camera rise and the bird offsets.
    /// </summary>
    public float scaleY = 0.15f;
    /// <summary>
    /// Every 10th layer is a floor: it gets the dark color, a color step and a floor know-how
    /// reward, and it sets the floor index in floorList.
    /// </summary>
    int stepColor = 10;
    List<KeyValuePair<int, int>> floorList = new List<KeyValuePair<int, int>>();

    GameObject go;
    float blockFactor = 0.05f;
    float citizenFactor = 3f; //expected amount of blocks per Person
    /// <summary>
    /// Duration in seconds of one sweep of the slide tween; lower means faster, and DOSize clamps
    /// it to at least 0.5.
    /// </summary>
    float speed = 1.6f;
    float speedIncrease = 0.008f;
    Renderer rend;
    System.Random rnd = new System.Random();

    int _count;
    /// <summary>
    /// The setter shows value - 1 as the score. SpawnNewCube raises count before the cube is
    /// placed, so the score leaves out the cube still in motion.
    /// </summary>
    int count
    {
        get { return _count; }
        set
        {
            canvasManager.SetScore(value - 1);
            _count = value;
        }
    }

    Tweener tween;
    /// <summary>
    /// True while a slide tween exists; the callers set tween to null after killing it, so that the
    /// cube counts as gone.
    /// </summary>
    bool isSpawned { get { return tween != null; } set { this.isSpawned = value; } }

    public Transform lastCube;
    public Transform cubeStart;

    /// <summary>
    /// Largest offset along the sliding axis that still counts as perfect: an offset of 0.05 is
    /// snapped into place, while 0.08 gets cut.
    /// </summary>
    float perfectStackSensibility = 0.07f;

    Color colorFrom;
    Color colorTo;
    Color buildingColor;
    Color buildingColorDark;
    Color currentColor;

    public GameObject cameraContainer;

    private Boolean showHand = false;
    private float showHandTime;

    public GameObject handOpject;
    public GameObject handPressed;
    public Text handText;

    /// <summary>
    /// Puts the start cube, speeds, streaks, pooled cubes, camera and zoom back to their starting
    /// state; setting count to 0 also pushes -1 to the score.
    /// </summary>
    public void Awake()
    {
        DOTween.Init();

        colorFrom = UtilsColor.GetRandomColor();
        colorTo = UtilsColor.GetRandomColor();

        colorFrom = new Color32(116, 76, 167, 255);
        colorTo = new Color32(102, 101, 177, 255);

        materialBackground.SetColor("_Color2", new Color32(85, 158, 134, 255));

        lastCube = cubeStart;
        lastCube.GetComponent<Renderer>().material.SetColor("_Color", colorFrom);
        speed = 1.6f;
        speedIncrease = 0.008f;
        speedExtra = 0;
        speedExtraSum = 0;
        perfectCount = 0;
        cheat = false;
        autoConstructCheat = false;
        count = 0;
        lastCube.localScale = new Vector3(1f, scaleY, 1f);
        helper.canvasManager.isGameOver = false;

        buildingColor = colorFrom;

        // Dark shade used for floor layers; multiplying a Color by 0.7 scales all four channels.
        buildingColorDark = buildingColor * 0.7f;

        cubePooler.current.deactivateAllCubes();

        helper.uiMenuManager.camera_main.orthographicSize = 2f;

        cameraContainer.transform.position = new Vector3(10.05f, 14.48f, -10.05f);

    }

    /// <summary>
    /// Clears the floor results. If the round is not over, it stops running coroutines, shows the
    /// know-how text and pre-stacks the foundation; otherwise it hands off to the canvas restart.
    /// </summary>
    public void DoStart()
    {
        print("DoStart");

        floorList = new List<KeyValuePair<int, int>>();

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

    /// <summary>
    /// Runs once per frame for the whole round: it spawns a cube when none is sliding and no combo
    /// burst is running, and otherwise it waits for a tap.
    /// </summary>
    IEnumerator _DoStart()
    {
        while (true)
        {
            // Spawn Cube
            if (!isSpawned && !comboBreakerActive)
            {
                SpawnNewCube();
            }

            // Main Button Input
            else if (Input.GetMouseButtonDown(0))
            {
                // Limit detection area to in-game
                if (Input.mousePosition.y > 100)
                {
                    // Killing the tween fires its OnKill callback, DOSize, which places or drops
                    // the cube; clearing tween lets the next frame spawn again.
                    tween.Kill(true);
                    tween = null;
                }
                // Hides the tap hint after the first tap made while it is showing.
                if (showHand)
                {
                    StopCoroutine(cr_showHand());
                    handOpject.SetActive(false);
                    showHand = false;
                }
            }

            // Waits one frame before the loop checks again.
            yield return 0;
        }
    }

    /// <summary>
    /// Takes a cube from the pool and colors it, puts it 1.5 units off lastCube and one layer up,
    /// copies lastCube's scale, and starts an endless yoyo slide whose kill runs DOSize.
    /// </summary>
    void SpawnNewCube()
    {
        // Get positions

        go = cubePooler.current.getPooledObject(false);

        go.name = "Cube(Clone)";

        // No rotation
        go.transform.rotation = Quaternion.identity;

        // Set random color
        if (count == 0)
        {
            lastCube.GetComponent<Renderer>().material.SetColor("_Color", colorFrom);
            colorTo = UtilsColor.GetRandomColor();
        }
        else
        {
            // Every 10th count moves the color pair one step along.
            if (count % stepColor == 0)
            {
                colorFrom = colorTo;
                colorTo = UtilsColor.GetRandomColor();
            }
        }

        var colorFromMaterial = Color.Lerp(colorFrom, colorTo, 0);

        currentColor = buildingColor;

        // Count is tested before the increment, so the 11th, 21st and later cubes of this kind get
        // the dark color and a floor reward.
        if ((count % stepColor == 0) && (count != 0))
        {
            currentColor = buildingColorDark;
            giveKnowhow("floor");
        }

        go.GetComponent<Renderer>().material.SetColor("_Color", currentColor);

        //set material color
        if (!DOTween.IsTweening(materialBackground))
        {
            var colorToMaterial = UtilsColor.GetRandomDarkColor();
            colorToMaterial.a = 0;

            DG.Tweening.DOTween.Kill(this.materialBackground);
            DG.Tweening.DOTween.Kill(this.materialForeground);
            this.materialBackground.DOColor(colorFromMaterial, "_Color2", 5);
            this.materialForeground.DOColor(colorToMaterial, "_Color2", 5);
        }


        // Set position
        // Next-Cube goes to the next position, otherwise keep position
        Vector3 pos = go.transform.position;
        pos = lastCube.transform.position;

        // Even level
        if (count % 2 == 0)
        {
            pos.x -= 1.5f;
        }
        // Uneven level
        else
        {
            pos.z += 1.5f;
        }


        // Height of next cube
        pos.y = (1f + count) * scaleY;


        // Update next cube height and position(center of object)
        go.transform.position = pos;


        // After this increment, an odd count means the cube slides on X and an even count means it
        // slides on Z; DOSize's parity checks rely on this.
        count++;

        // Scale accordingly to lastCube size
        go.transform.localScale = lastCube.localScale;

        // During a streak of eight or more, the new cube grows by 0.05 on X and Z almost at once.
        if (perfectCount >= 8)
        {
            go.transform.DOScaleX(go.transform.localScale.x + 0.05f, 0.01f);
            go.transform.DOScaleZ(go.transform.localScale.z + 0.05f, 0.01f);
        }

        //Set last
        canvasManager.lastCube = lastCube.gameObject;

        canvasManager.biggestSize = lastCube.localScale;


        // And start the movement

        // Movement pattern: X
        if (count % 2 == 0)
        {
            tween = go.transform
                .DOMoveZ(-1.5f, speed)
                .SetEase(Ease.Linear)
                .SetLoops(-1, LoopType.Yoyo)
                .OnKill(DOSize);

        }
        // Movement pattern: Y
        else
        {
            tween = go.transform
                .DOMoveX(1.5f, speed)
                .SetEase(Ease.Linear)
                .SetLoops(-1, LoopType.Yoyo)
                .OnKill(DOSize);
        }

        go.SetActive(true);

        if (showHand)
        {
            showHandTime = speed;
        }

    }

    /// <summary>
    /// Runs when the slide tween is killed. It measures the offset from lastCube, snaps near-misses
    /// to perfect, then either ends the round when there is no overlap or trims the cube and drops
    /// the overhang as a separate physics piece.
    /// </summary>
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

        // Despite its name, this holds the position offset from the cube below, not a scale.
        Vector3 finalScale = go.transform.position - lastCube.position;


        Boolean isSensible = false;
        // An even count here means the cube slides on Z, so only the Z offset is tested against
        // the perfect threshold.
        if (count % 2 == 0)
        {
            if (Mathf.Abs(finalScale.z) < perfectStackSensibility)
            {
                isSensible = true;
            }

        }
        else
        {
            if (Mathf.Abs(finalScale.x) < perfectStackSensibility)
            {
                isSensible = true;
            }
        }
        // Snapping sets the offset to zero, so the trim below leaves the size unchanged and counts
        // a perfect part.
        if (isSensible)
        {
            Vector3 newPosition = go.transform.position;
            newPosition.x = lastCube.position.x;
            newPosition.z = lastCube.position.z;
            go.transform.position = newPosition;
            finalScale = go.transform.position - lastCube.position;
            helper.canvasManager.result_parts_perfect += 1;
        }

        // No overlap ends the round: with a cube 0.6 wide on X, an X offset of 0.7 means it
        // missed.
        if ((Mathf.Abs(finalScale.z) > go.transform.localScale.z) || (Mathf.Abs(finalScale.x) > go.transform.localScale.x))
        {
            helper.canvasManager.isGameOver = true;
		    count = count;

		    // Destroy all current croutines (yielded StartCoroutine stuffs, normally Spawning new Stuff)
		    StopAllCoroutines ();

            resetKnowhowContainer(false);

            // Get rid of the last cube
            go.AddComponent<Rigidbody>();

            PlayerPrefs.SetInt("thisLevels", count);

            printResult();

            canvasManager.OnGameOver(count);

            //Birds on the last cube should get a new dest point
            helper.birds.spotsGame._landingSpeedModifier = 0.75f;
            helper.birds.spotsGame._snapLandDistance = 0.04f;
            helper.birds.addNewSpot(lastCube.position);

            audioSource.pitch = 1f;

            go.name = "fallingCube";

            go.GetComponent<Cube>().CheckFallingObject();

            // Reports the final height to analytics, the leaderboard and the achievements.
            helper.analytics.logEvent_statistics_building(count);
            helper.googleManager.leaderboard_setScore("tower", count);
            helper.googleManager.achievement_build_height(count);
            helper.googleManager.achievement_build_count();
            helper.googleManager.achievement_build_row(count);
        }

        else
        {
            //visuals pre-work
            Vector3 scaleBefore = go.transform.localScale;
            Vector3 posBefore = go.transform.position;
            Quaternion rotBefore = go.transform.rotation;

            //cube actions
            go.transform.localScale = lastCube.localScale - new Vector3(Mathf.Abs(finalScale.x), 0, Mathf.Abs(finalScale.z));
            go.transform.position = lastCube.transform.position + new Vector3(finalScale.x, (2 * scaleY), finalScale.z) / 2;
            // The placed cube becomes the base for the next spawn.
            lastCube = go.transform;


            // Duration of the camera and bird rise; cheat mode makes it instant.
            float factor = 0.5f;

            if (cheat)
            {
                factor = 0;
            }

            //camera y++
            cameraContainer.transform.DOMoveY(cameraContainer.transform.transform.position.y + scaleY, factor);

            //Birds should be moved too
            if (count > 20)
            {
                helper.birds.birdsMain.transform.DOMoveY(helper.birds.birdsMain.transform.position.y + scaleY, factor);

            }
            helper.birds.birdsBackground.transform.DOMoveY(helper.birds.birdsBackground.transform.position.y + scaleY, factor);

            // Calculate knowHow
            float newLastSize_x = lastCube.transform.localScale.x;
            float newLastSize_z = lastCube.transform.localScale.z;
            // Know-how scales with the area that is left: 0.7 × 1.0 = 0.70 gives round(7 × 3) =
            // 21, and the result is never less than 1.
            float newLastSizeTotal = (float)Math.Round(newLastSize_x * newLastSize_z, 2);
            int knowHowTemp = Math.Max((int)Mathf.Round((float)(newLastSizeTotal / 0.1) * 3), 1);

            // Count floor up; add to result list
            int floor = (int)Math.Ceiling((float)count / (float)stepColor);
            floorList.Add(new KeyValuePair<int, int>(floor, knowHowTemp));

            // Nice! Bonustower
            if (isSensible)
            {
                // The pitch rises by 0.5 with each perfect in a row; a cut resets it to 1.
                audioSource.pitch = audioSource.pitch + 0.5f;
                helper.playSound("ingamePerfect");

                perfectCount += 1;

                // From the 8th perfect on, the placed cube grows by 0.05. speedExtra starts at
                // 0.06 and rises by 0.01 while speed stays above 0.5 + speedExtra + 0.01, and each
                // raised value is banked in speedExtraSum.
                if (perfectCount >= 8)
                {
                    go.transform.DOScaleX(go.transform.localScale.x + 0.05f, 0.5f);
                    go.transform.DOScaleZ(go.transform.localScale.z + 0.05f, 0.5f);

                    if(speedExtra == 0){
                        speedExtra =  0.06f;
                    }

                    if(speed > 0.5f + speedExtra + 0.01f){
                        speedExtra +=  0.01f;
                        speedExtraSum += speedExtra;
                    }

                    
                }

                // The 12th perfect in a row starts the combo burst and returns before the speed-up
                // and the achievement streak count.
                if (perfectCount == 12)
                {
                    StartCoroutine(comboBreaker());
                    return;
                }

                else
                {
                    ach_perfectCount += 1;

                    if (ach_perfectCount > ach_perfectCountMax)
                    {
                        ach_perfectCountMax = ach_perfectCount;
                        helper.googleManager.build_stacks = true;
                    }
                }
            }

            // Other cube falling down
            else
            {
                // Slow down Gameplay
                if(perfectCount >= 5){
                    speed += speedExtraSum;
                    speedExtraSum = 0;
                }

                perfectCount = 0;
                ach_perfectCount = 0;

                speedExtra = 0;

                // The overhang is a pooled physics cube. It starts at the cube's pose before the
                // trim, then gets resized and moved to the cut-off part.
                GameObject cubeToDrop = cubePooler.current.getPooledObject(true);

                cubeToDrop.name = "fallingCube";
                cubeToDrop.transform.localScale = scaleBefore;
                cubeToDrop.transform.position = posBefore;
                cubeToDrop.transform.rotation = rotBefore;
                cubeToDrop.transform.GetComponent<Rigidbody>().velocity = Vector3.zero;


                // A roll of 0 out of 0–6 gives a one-in-seven chance of a new bird landing spot
                // under the cut edge; the landing settings grow with height, so count 100 gives
                // 1.05 and 0.14.
                System.Random rnd2 = new System.Random();
                int birdRoll = rnd2.Next(0, 7);

                helper.birds.spotsGame._landingSpeedModifier = 0.75f + 0.003f * count;
                helper.birds.spotsGame._snapLandDistance = 0.04f + 0.001f * count;

                //cubeToDrop transforms
                // Build from X Direction
                if (count % 2 == 0)
                {
                    cubeToDrop.transform.localScale = new Vector3(lastCube.localScale.x, lastCube.localScale.y, Mathf.Abs(finalScale.z));
                    cubeToDrop.transform.position = lastCube.position + (Mathf.Sign(finalScale.z) * Vector3.forward * scaleBefore.z / 2);

                    if(birdRoll == 0){
                        helper.birds.addNewSpot((cubeToDrop.transform.position - (Mathf.Sign(finalScale.z) * Vector3.forward * scaleBefore.z)) + (Vector3.down * scaleBefore.y));
                    }
                        
                }
                // Build from Z Direction
                else
                {
                    cubeToDrop.transform.localScale = new Vector3(Mathf.Abs(finalScale.x), lastCube.localScale.y, lastCube.localScale.z);
                    cubeToDrop.transform.position = lastCube.position + (Mathf.Sign(finalScale.x) * Vector3.right * scaleBefore.x / 2);

                    if(birdRoll == 0){
                        helper.birds.addNewSpot((cubeToDrop.transform.position - (Mathf.Sign(finalScale.x) * Vector3.right * scaleBefore.x)) + (Vector3.down * scaleBefore.y));
                    }
                }

                cubeToDrop.GetComponent<Renderer>().material.color = lastCube.GetComponent<Renderer>().material.color;

                cubeToDrop.SetActive(true);


                cubeToDrop.GetComponent<Cube>().CheckFallingObject();

                audioSource.pitch = 1;
                helper.playSound("ingameCut");
            }

            // Gettting harder and harder and harder!
            speed -= speedIncrease;
            speed -= speedExtra;

            speed = Math.Max(speed, 0.5f);

            // The music pitch rises as speed plus the banked extra falls: a sum of 1.0 gives a
            // pitch of 1.2.
            canvasManager.GetComponent<AudioSource>().pitch = 1 + (1.6f - (speed + speedExtraSum))/3;
        }
    }

    /// <summary>
    /// Combo burst: with spawning paused and cheat on, it spawns five cubes and places each at once
    /// as a perfect stack, one delay apart, then restores the speed it saved plus the banked extra,
    /// minus the latest step.
    /// </summary>
    IEnumerator comboBreaker()
    {
        comboBreakerActive = true;
        cheat = true;
        float audioPitchSave = audioSource.pitch;
        float speedSave = speed;

        float speedExtraSumSave = speedExtraSum;
        speedExtraSumSave = speedExtraSumSave - speedExtra;


        giveKnowhow("combo");

        for (int i = 0; i < 5; i++)
        {
            // Each forced perfect raises ach_perfectCount; subtracting before each later spawn
            // means the five together add only one.
            if (i > 0)
            {
                ach_perfectCount -= 1;
            }
            SpawnNewCube();
            tween.Kill(true);

            // Resetting the streak keeps the forced perfects from reaching 8 or 12 again.
            perfectCount = 0;
            yield return (helper.opt_delay_02);
        }

        comboBreakerActive = false;
        cheat = false;

        //manually reset if needed
        if (tween != null)
        {
            // With tween cleared, _DoStart spawns a normal cube on its next frame.
            tween = null;
        }

        audioSource.pitch = 1f;
        speed = speedSave;

        speedExtra = 0;
        speedExtraSum = speedExtraSumSave;
        speed += speedExtraSum;

        speedExtraSum = 0;
    }

    /// <summary>
    /// Pre-stacks the number of cubes stored as the player's foundation, each placed at once as a
    /// perfect stack, then starts normal play at full speed and shows the tap hint.
    /// </summary>
    IEnumerator setFoundation()
    {
        int foundation = PlayerPrefs.GetInt("rev_research_foundation", 0);

        if (foundation > 0)
        {
            cheat = true;
        } 

        for (int i = 0; i < foundation; i++)
        {
            // Subtracting here cancels the increments that DOSize adds for each forced perfect, so
            // foundation cubes add nothing to these counts.
            ach_perfectCount -= 1;
            helper.canvasManager.result_parts_perfect -= 1;
            SpawnNewCube();

            //stack clean
            Vector3 newPosition = go.transform.position;
            newPosition.x = lastCube.position.x;
            newPosition.z = lastCube.position.z;
            go.transform.position = newPosition;

            //cancel animation
            tween.Kill(true);

            perfectCount = 0;

            // The delay between foundation cubes depends on the fast-stacking setting.
            if (helper.dialogSettings.fastStacking)
            {
                yield return (helper.opt_delay_012);
            }
            else
            {
                yield return (helper.opt_delay_02);
            }
            
        }

        cheat = false;
        comboBreakerActive = false;

        if (tween != null)
        {
            tween = null;
        }

        speed = 1.6f;

        // Started by name, the play loop runs until a game over or a restart stops all coroutines.
        StartCoroutine("_DoStart");

        handText.text = "Tap in the\nright moment";
        showHand = true;
        StartCoroutine(cr_showHand());

        yield return (helper.opt_delay_02);
        audioSource.pitch = 1f;
    }

    /// <summary>
    /// Sends the per-layer results and the final count to the result menu.
    /// </summary>
    void printResult()
    {
        helper.buildResultMenu.printResult(floorList, count);
    }

    public void showResultDialog()
    {
        helper.blueprintManager.showConstructionResult(helper.canvasManager.result_knowHow);
    }

    /// <summary>
    /// Expects "floors_stacks", for example "25_30": count becomes 26, and layers 0–9, 10–19 and
    /// 20–25 get 30, 24 and 18 stacks; each floor cuts 20 % and the value never drops below 4. A
    /// missing '_' or a non-number throws.
    /// </summary>
    public void autoConstruct(string parameters)
    {
        autoConstructCheat = true;
        string[] bla = parameters.Split('_');

        int floors = int.Parse(bla[0]);
        int stacks = int.Parse(bla[1]);

        print("---AUTOCONSTRUCT---\n");

        count = (floors + 1);

        StopAllCoroutines();

        helper.canvasManager.isGameOver = true;

        for (int i = 0; i < count; i++)
        {
            // The integer division labels each layer with its floor, and floor + 1 is stored.
            int floor = i / 10;

            float dynStacks = (float)stacks * (1 - ((float)floor * 0.2f));

            if (dynStacks < 4)
            {
                dynStacks = 4;
            }


            floorList.Add(new KeyValuePair<int, int>(floor + 1, (int)dynStacks));
        }

        printResult();

        canvasManager.OnGameOver(count);

        // Because of autoConstructCheat, the kill callback returns without placing anything.
        tween.Kill(true);

        tween = null;
    }

    /// <summary>
    /// The base reward is 20 for a floor and 50 for a combo, which uses the second panel; any other
    /// kind gets 0. A combo with a 10 % gain gives 55, and with energy used (default boost 25)
    /// gives 55 × 1.25 = 68.75, which truncates to 68.
    /// </summary>
    public void giveKnowhow(string kind)
    {
        int knowhowTemp = 0;


        GameObject container = helper.canvasManager.knowHow_container;
        Text title = helper.canvasManager.knowHow_title;
        Text subtitle = helper.canvasManager.knowHow_text;

        if (kind == "floor")
        {
            title.text = "Reached next floor";
            knowhowTemp = 20;
        }

        if (kind == "combo")
        {
            container = helper.canvasManager.knowHow_container2;
            title = helper.canvasManager.knowHow_title2;
            subtitle = helper.canvasManager.knowHow_text2;

            title.text = "Perfect stack";
            knowhowTemp = 50;
        }

        // Each multiplication is truncated to an int, so fractions are lost at both steps.
        knowhowTemp = (int)(knowhowTemp * (1f + (helper.blueprintManager.knowHowGain / 100f)));
        var factor = 1f;

        if (helper.blueprintManager.energyUsed)
        {
            factor += (float)PlayerPrefs.GetFloat("knowhow_energyBoost", 25f)/100;
        }

        factor += helper.canvasManager.gameModeBonus/100f;

        knowhowTemp = (int)(knowhowTemp * factor);
        helper.canvasManager.result_knowHow += knowhowTemp;


        container.SetActive(true);

        subtitle.text = "+" + knowhowTemp + " know-how";

        StartCoroutine(hideKnowhow(kind));

    }

    /// <summary>
    /// Shows the panel opaque, then over two seconds scales it to 1.5 and fades its text out. After
    /// that it puts the scale and color back and hides the panel for its next use.
    /// </summary>
    public IEnumerator hideKnowhow(string kind)
    {
        GameObject container = helper.canvasManager.knowHow_container;
        Text _title = helper.canvasManager.knowHow_title;
        Text _subtitle = helper.canvasManager.knowHow_text;

        if (kind == "combo")
        {
            container = helper.canvasManager.knowHow_container2;
            _title = helper.canvasManager.knowHow_title2;
            _subtitle = helper.canvasManager.knowHow_text2;
        }

        _title.DOColor(Color32.Lerp(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255), 0f), 0);
        _subtitle.DOColor(Color32.Lerp(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255), 0f), 0);

        var scaleTime = 2f;

        container.transform.DOScale(1.5f, scaleTime);

        _title.DOColor(Color32.Lerp(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 0), 1), scaleTime);

        _subtitle.DOColor(Color32.Lerp(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 0), 1), scaleTime).OnComplete(() =>
        {
            // If the round ended during the fade, both panels are reset to transparent.
            resetKnowhowContainerIfGameOver();
        });

        yield return new WaitForSeconds(scaleTime);

        container.transform.DOScale(1f, 0);
        _title.DOColor(Color32.Lerp(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255), 0f), 0);
        _subtitle.DOColor(Color32.Lerp(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255), 0f), 0);

        container.gameObject.SetActive(false);
    }

    void resetKnowhowContainerIfGameOver()
    {
        if (helper.canvasManager.isGameOver)
        {
            resetKnowhowContainer(false);
        }
    }

    /// <summary>
    /// Sets both know-how panels to white text, fully opaque or transparent, and sets both to scale
    /// 1.
    /// </summary>
    void resetKnowhowContainer(Boolean visible)
    {
        byte alpha = 0;

        if (visible)
        {
            alpha = 255;
        }

        Text title = helper.canvasManager.knowHow_title;
        Text subtitle = helper.canvasManager.knowHow_text;

        title.color = new Color32(255, 255, 255, alpha);
        subtitle.color = new Color32(255, 255, 255, alpha);

        title = helper.canvasManager.knowHow_title2;
        subtitle = helper.canvasManager.knowHow_text2;

        title.color = new Color32(255, 255, 255, alpha);
        subtitle.color = new Color32(255, 255, 255, alpha);

        helper.canvasManager.knowHow_container.transform.DOScale(1, 0);
        helper.canvasManager.knowHow_container2.transform.DOScale(1, 0);
    }

    /// <summary>
    /// Shows the hint hand, then after each sweep duration flashes the pressed image for 0.2
    /// seconds; speed is read on each pass, so the interval follows speed changes.
    /// </summary>
    IEnumerator cr_showHand()
    {
        handOpject.SetActive(true);
        yield return new WaitForSeconds(speed/2);
        while (true)
        {
            yield return new WaitForSeconds(speed);
            handPressed.SetActive(true);
            Invoke("hideHand", 0.2f);
        }
    }

    void hideHand()
    {
        handPressed.SetActive(false);
    }
}
