/*
 * Runs a dice-driven tower mode: a cube waits above the stack, each roll draws one number for a
 * left and a right side, and the player picks which side to drop. DoStart resets the dice state
 * and runs setFoundation, which stacks any stored foundation floors and then starts the _DoStart
 * loop; that loop spawns a cube and starts a roll whenever no cube is waiting. A drop calls DOSize
 * to trim the cube to its overlap with the top cube, or to end the run when there is none, and
 * comboBreaker2 then stacks the extra floors as forced perfects. The flags shakeDone, dropDone,
 * comboBreakerActive, cheat, forcedPerfect, forcedGameover and cube_spawned decide which of these
 * may run, while count, lastCube and go carry the stack between them. Each stacked floor adds a
 * (tier, points) pair to floorList, which goes to the result menu at game over along with the
 * know-how earned.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;

public class GameManager_Lucky : TalroDorHelper
{
    public Material materialBackground;
    public Material materialForeground;
    public Helper2 helper;

    float speedExtra;
    float speedExtraSum;
    int perfectCount;
    int ach_perfectCount;
    public int ach_perfectCountMax;
    bool cheat;
    bool autoConstructCheat;
    bool comboBreakerActive;
    Renderer rend;
    public float scaleY = 0.15f;
    /// <summary>
    /// One entry per stacked floor: the key is the ten-floor tier from ceil(count / stepColor) and
    /// the value is the points for the cube's remaining area. DoStart empties it and printResult
    /// hands it to the result menu.
    /// </summary>
    List<KeyValuePair<int, int>> floorList = new List<KeyValuePair<int, int>>();
    /// <summary>
    /// Floors per colour band and per tier: every tenth floor gets the darker shade and the floor
    /// bonus, and pointFactor rises by one every ten floors.
    /// </summary>
    private int stepColor = 10;
    private float blockFactor = 0.05f;
    private float citizenFactor = 3;

    int _count;



    /// <summary>
    /// Number of cubes spawned this run. The setter sends value minus one to the score display
    /// before storing it, so even count = count refreshes the score.
    /// </summary>
    int count{
        get{
            return _count;
        }
        set{
            canvasManager.SetScore(value - 1);
            _count = value;

        }
    }

    Tweener tween;
    /// <summary>
    /// True while a tween reference is held; assignments are ignored.
    /// </summary>
    private bool isSpawned{
        get {
            return tween != null;
        }
        set{}
    }
    public Transform lastCube;
    public Transform cubeStart;
    float speed = 1.6f;
    float speedIncrease = 0.005f;
    System.Random rnd = new System.Random();

    Color colorFrom;
    Color colorTo;
    Color buildingColor;
    Color buildingColorDark;
    Color currentColor;

    public GameObject cameraContainer;

    bool showHand;
    float showHandTime;
    public GameObject handOpject;
    public GameObject handPressed;
    public Text handText;

    float clickhold_time;
    bool clickhold_buttonPressed;
    /// <summary>
    /// Set while a cube waits above the stack. The _DoStart loop spawns the next cube only after
    /// comboBreaker2 or setFoundation clears it.
    /// </summary>
    bool cube_spawned;
    bool cube_inMotion;
    bool cube_grow;

    /// <summary>
    /// Puts the scene into a fresh state: fixed start colours, the start cube as the top of the
    /// stack, base speed values, no pooled cubes active and the camera at its start height.
    /// </summary>
    public void Awake()
    {

        DOTween.Init();
        colorFrom = UtilsColor.GetRandomColor();
        colorTo = UtilsColor.GetRandomColor();

        // These fixed colours replace the random ones picked just above.
        colorFrom = new Color32(116, 76, 167, 255);
        colorTo = new Color32(102, 101, 177, 255);
        materialBackground.SetColor("_Color2", new Color32(85, 158, 134, 255));

        lastCube = cubeStart;
        lastCube.GetComponent<Renderer>().material.SetColor("_Color", colorFrom);

        speed = 1.6f;
        speedIncrease = 0.005f;
        speedExtra = 0f;
        speedExtraSum = 0f;
        perfectCount = 0;
        cheat = false;
        autoConstructCheat = false;

        // Goes through the setter, so the score display is reset as well.
        count = 0;
        lastCube.localScale = new Vector3(1, scaleY, 1);
        helper.canvasManager.isGameOver = false;

        buildingColor = colorFrom;
        // Darker shade that marks every tenth floor.
        buildingColorDark = buildingColor * 0.7f;

        cubePooler.current.deactivateAllCubes();

        helper.uiMenuManager.camera_main.orthographicSize = 2;
        cameraContainer.transform.position = new Vector3(10.05f, 14.48f, -10.05f);

    }

    bool shakeDone = true;
    bool dropDone = true;

    /// <summary>
    /// Starts a run if the previous one has not ended: it clears the dice state (five drops, six
    /// dice, left side active, zero sums and shifts), makes the know-how labels visible and begins
    /// with setFoundation. After a game over it asks the canvas manager to restart instead.
    /// </summary>
    public void DoStart()
    {
        print("DoStart Lucky");
        // Cleared before the game-over check, so both paths start with no floor results.
        floorList = new List<KeyValuePair<int, int>>();

        if(!helper.canvasManager.isGameOver){
            // Stops the loop and any stacking coroutine left from an earlier run, so only the new
            // setFoundation chain runs.
            StopAllCoroutines();
            helper.canvasManager.isGameOver = false;
            ach_perfectCount = 0;
            ach_perfectCountMax = 0;
            value_left_sum = 0;
            value_left_new = 0;
            value_left_shift = 0;
            value_right_sum = 0;
            value_right_new = 0;
            value_right_shift = 0;
            count_drops = 5;
            count_dice = 6;
            forcedGameover = false;
            side_active = "left";
            lucky_setTexts();

            resetKnowhowContainer(true);

            StartCoroutine(setFoundation());
        }else{
            canvasManager.DoRestart();
        }
    }

    /// <summary>
    /// Per-frame loop that setFoundation starts by name. Whenever no cube waits and neither a combo
    /// nor a forced game over is active, it spawns one and starts a roll. StopAllCoroutines ends
    /// it.
    /// </summary>
    IEnumerator _DoStart()
    {
        
        while (true)
        {
            if(!comboBreakerActive){

                if (!cube_spawned && !comboBreakerActive && !forcedGameover)
                {
                    SpawnNewCube();
                    lucky_shake(true);
                }

                if (Input.GetMouseButtonDown(0))
                {
                }

                if (Input.GetMouseButtonUp(0) && clickhold_buttonPressed)
                {
                }
            }
            // Yielding 0 resumes on the next frame.
            yield return 0;
        }
    }

    GameObject go;
    /// <summary>
    /// Takes a cube from the pool and places it one layer above the current count, with the top
    /// cube's x, z and size. It picks the colour band, gives the floor bonus on every tenth floor,
    /// may start a background tween and then increments count. Example: count 0 gives y = 0.15 with
    /// scaleY 0.15, then count becomes 1 and the score 0.
    /// </summary>
    private void SpawnNewCube()
    {   
        cube_spawned = true;
        go = cubePooler.current.getPooledObject(false);
        go.name = "Cube(Clone)";
        go.SetActive(true);
        go.transform.rotation = Quaternion.identity;

        // The first cube of a run paints the start cube with colorFrom. After that, every
        // stepColor floors the old target colour becomes the start of a new band.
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
        // With t = 0 this is colorFrom, the start colour of the current band.
        Color someColor = Color.Lerp(colorFrom, colorTo, 0);

        currentColor = buildingColor;
        // On floors 10, 20 and so on the cube gets the dark shade and the floor know-how bonus.
        if( count % stepColor == 0 && count != 0){
            currentColor = buildingColorDark;

            giveKnowhow("floor");
        }
        
        // While neither a combo nor forced stacking runs, the waiting cube gets a brighter shade
        // that overrides the dark one. lucky_drop repaints it with buildingColor before it is
        // stacked.
        if(!comboBreakerActive && !forcedPerfect){
            currentColor = buildingColor / 0.7f;
        }

        go.GetComponent<Renderer>().material.SetColor("_Color", currentColor);

        // A new 5 s colour tween for background and foreground starts only after the previous one
        // has finished, so quick spawns do not restart it.
        if (!DOTween.IsTweening(materialBackground))
        {
            Color foreground = UtilsColor.GetRandomDarkColor();
            foreground.a = 0;

            DOTween.Kill(materialBackground, false);
            DOTween.Kill(materialForeground, false);

            materialBackground.DOColor(someColor, "_Color2", 5);
            materialForeground.DOColor(foreground, "_Color2", 5);
        }

        Vector3 newPos = go.transform.position;

        newPos = lastCube.transform.position;
        // Height comes from count rather than from the top cube, so each cube sits one scaleY
        // above the last spawned layer.
        newPos.y = (1 + count) * scaleY;

        go.transform.position = newPos;

        count++;

        // Starts at the top cube's size; DOSize later trims it to the overlap.
        go.transform.localScale = lastCube.localScale;

        canvasManager.lastCube = lastCube.gameObject;
        canvasManager.biggestSize = lastCube.localScale;
    }

    bool makeAnotherCube = false;
    /// <summary>
    /// Places the waiting cube go on the stack. If its footprint misses the top cube on x or z, or
    /// forcedGameover is set, the run ends. Otherwise go is cut to the overlap and becomes
    /// lastCube, the overhang becomes a separate falling piece unless the stack was forced, and
    /// points, speed and pitch are updated.
    /// </summary>
    void DOSize()
    {
        // In cheat mode go is moved exactly onto the top cube, so dir becomes zero and the cube
        // stacks without a cut.
        if(cheat){
            go.transform.position = lastCube.position;
        }

        // autoConstruct sets this flag and builds the results itself, so nothing is stacked.
        if (autoConstructCheat)
        {            
            return;
        }

        Vector3 dir = go.transform.position - lastCube.position;
        bool forced = false;

        if (forcedPerfect == true)
        {
            forced = true;
        }

        // A drop from a side whose shift is zero counts as a perfect part in the results;
        // setFoundation subtracts one per foundation cube to cancel this.
        if( (side_active == "left" && value_left_shift == 0) ||
            (side_active == "right" && value_right_shift == 0)
        ){
            helper.canvasManager.result_parts_perfect++;
        }

        // A forced perfect is snapped onto the top cube's x and z and dir is recomputed, so only
        // the height difference remains.
        if (forced == true){
            Vector3 stackPos = go.transform.position;
            stackPos.x = lastCube.position.x;
            stackPos.z = lastCube.position.z;
            go.transform.position = stackPos;

            dir = go.transform.position - lastCube.position;
        }

        // The run ends when there is no overlap on an axis, for example width 0.8 with dir.x =
        // 0.9.
        if (forcedGameover || Mathf.Abs(dir.z) > go.transform.localScale.z || Mathf.Abs(dir.x) > go.transform.localScale.x) { 
            
            helper.canvasManager.isGameOver = true;
            // The self-assignment sends the score through the setter again.
            count = count;

            StopAllCoroutines();

            resetKnowhowContainer(false);

            // The Rigidbody lets physics drop the whole cube.
            go.AddComponent<Rigidbody>();

            PlayerPrefs.SetInt("thisLevels", count);
                printResult();                
                canvasManager.OnGameOver(count);

            helper.birds.spotsGame._landingSpeedModifier = 0.75f;
            helper.birds.spotsGame._snapLandDistance = 0.04f;
            helper.birds.addNewSpot(lastCube.position);
            print("GameOver");
            luckyUI.SetActive(false);
            audioSource.pitch = 1;
            
            // A forced game over hides the cube instead of letting it fall.
            if(forcedGameover){
                go.SetActive(false);
            }else{
                go.name = "fallingCube";
                go.GetComponent<Cube>().CheckFallingObject();
            }

            
            helper.analytics.logEvent_statistics_building_lucky(count);

            helper.googleManager.leaderboard_setScore( "tower_lucky", count );
            helper.googleManager.achievement_build_height(count);
            helper.googleManager.achievement_build_count();
            helper.googleManager.achievement_build_row(count);

        }else{

            Vector3 prevScale = go.transform.localScale;
            Vector3 prevPos = go.transform.position;
            Quaternion prevRotation = go.transform.rotation;

            // The cube is cut to the overlap and centred halfway between the two cubes, one scaleY
            // above the top cube. Example: top width 1 at x 0 and go at x 0.2 give width 0.8 at x
            // 0.1.
            go.transform.localScale = lastCube.localScale - (new Vector3(Mathf.Abs(dir.x), 0, Mathf.Abs(dir.z)));
            
            go.transform.position = lastCube.transform.position + (new Vector3(dir.x, 2 * scaleY, dir.z)) / 2;

            lastCube = go.transform;


            float animationDuration = 0.5f;
            if (forced == true)
            {
                animationDuration = 0;
            }
            if (cheat == true)
            {
                animationDuration = 0;
            }            
            // This assignment makes the duration zero in every case, so the camera and bird moves
            // below happen at once.
            animationDuration = 0;
            cameraContainer.transform.DOMoveY(cameraContainer.transform.position.y + scaleY, animationDuration);
            // The main birds follow the tower only above 20 floors; the background birds always
            // follow.
            if (count > 20)
                helper.birds.birdsMain.transform.DOMoveY(helper.birds.birdsMain.transform.position.y + scaleY, animationDuration);
            
            helper.birds.birdsBackground.transform.DOMoveY(helper.birds.birdsBackground.transform.position.y + scaleY, animationDuration);

            //calculate part points for hud
            float lastCube_x = lastCube.transform.localScale.x;
            float lastCube_z = lastCube.transform.localScale.z;

            // Area of the kept cube, rounded to two decimals. Points are area / 0.1 * 3 and at
            // least 1: 0.8 × 1 gives 24 points and a full 1 × 1 gives 30.
            float lastCube_size = (float) Math.Round((lastCube_x * lastCube_z), 2);

            int lastCube_points = Math.Max( (int) Mathf.Round((float)(lastCube_size/0.1) * 3f), 1 );

            // Tier of the floor, ceil(count / 10): counts 1 to 10 give 1 and counts 11 to 20 give
            // 2.
            int pointFactor = (int) Math.Ceiling((double)( (float)count / (float)stepColor));

            floorList.Add(new KeyValuePair<int, int>(pointFactor, lastCube_points));

            // A perfect stack raises the pitch, lengthens the perfect streak and records a new
            // best streak.
            if (forced == true)
            {
                audioSource.pitch += 0.5f;
                helper.playSound("ingamePerfect");
                perfectCount++;

                ach_perfectCount++;
                if (ach_perfectCount > ach_perfectCountMax)
                {
                    ach_perfectCountMax = ach_perfectCount;

                    helper.googleManager.build_stacks = true;
                }
            }
            else
            {
                // A cut ends both streaks and resets the extra speed.
                perfectCount = 0;
                ach_perfectCount = 0;

                speedExtra = 0;

                // The overhang becomes a separate pooled cube. It starts with go's transform from
                // before the cut so it can be reshaped below, and its Rigidbody velocity is
                // cleared.
                GameObject prevObj = cubePooler.current.getPooledObject(true);


                prevObj.name = "fallingCube";
                prevObj.transform.localScale = prevScale;
                prevObj.transform.position = prevPos;
                prevObj.transform.rotation = prevRotation;

                prevObj.transform.GetComponent<Rigidbody>().velocity = Vector3.zero;

                System.Random random = new System.Random();
                // Next(0, 7) returns 0 to 6, so a bird landing spot is added about once in seven
                // cuts.
                int randomNumber = random.Next(0, 7);

                // Bird landing speed and snap distance grow with the tower's height.
                helper.birds.spotsGame._landingSpeedModifier = 0.75f + (0.003f * count);
                helper.birds.spotsGame._snapLandDistance = 0.04f + (0.001f * count);

                // Even counts cut along z and odd counts along x, which is the axis
                // lucky_setPosition offsets. The piece keeps the full top size on the other axis
                // and sits flush against the kept part: with width 1 and dir 0.2, the kept centre
                // is 0.1 and a piece 0.2 deep is centred at 0.1 + 0.5 = 0.6.
                if (count % 2 == 0)
                {
                    prevObj.transform.localScale = new Vector3(lastCube.localScale.x, lastCube.localScale.y, Mathf.Abs(dir.z));
                    prevObj.transform.position = lastCube.transform.position + Mathf.Sign(dir.z) * Vector3.forward * prevScale.z / 2;

                    if(randomNumber==0)
                        helper.birds.addNewSpot(prevObj.transform.position - Mathf.Sign(dir.z) * Vector3.forward * prevScale.z + Vector3.down * prevScale.y);
                }
                else
                {
                    prevObj.transform.localScale = new Vector3(Mathf.Abs(dir.x), lastCube.localScale.y, lastCube.localScale.z);
                    prevObj.transform.position = lastCube.transform.position + Mathf.Sign(dir.x) * Vector3.right * prevScale.x / 2;

                    if(randomNumber==0)
                        helper.birds.addNewSpot(prevObj.transform.position - Mathf.Sign(dir.x) * Vector3.right * prevScale.x + Vector3.down * prevScale.y);
                }
                prevObj.GetComponent<Renderer>().material.color = lastCube.GetComponent<Renderer>().material.color;
                prevObj.SetActive(true);

                prevObj.GetComponent<Cube>().CheckFallingObject();


                audioSource.pitch = 1;
                helper.playSound("ingameCut");
                
            }

            // Speed falls by 0.005 per floor and by any extra, never below 0.5: count 100 gives
            // 1.1.
            speed = 1.6f - speedIncrease * count;
            speed = speed - speedExtra;
            speed = Math.Max(speed, 0.5f);

            

            // Music pitch rises by 0.005 / 3 per floor, so count 60 gives 1.1.
            canvasManager.GetComponent<AudioSource>().pitch = 1 + this.speedIncrease * this.count / 3;
            
        }
    }

    /// <summary>
    /// Stacks value_stack cubes as perfects with cheat set, after awarding combo know-how. It then
    /// restores speed to its saved value plus the extra speed gathered before the combo.
    /// </summary>
    IEnumerator comboBreaker()
    {
        print("Start comboBreaker");

        comboBreakerActive = true;
        cheat = true;

        float audioPitchSave = audioSource.pitch;
        float speedSave = speed;
        // Extra speed gathered before this combo, without the current bonus; it is added back to
        // speed at the end.
        float speedExtraSumSave = speedExtraSum - speedExtra;

        giveKnowhow("combo");

        for (int i = 0; i < value_stack; i++)
        {
                
            // Each spawn after the first takes one off the perfect streak.
            if(i>0) ach_perfectCount--;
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

    private bool forcedPerfect = false;
    private bool forcedGameover = false;
    private int value_stack;

    /// <summary>
    /// Runs after a drop. After one delay it stacks value_stack - 1 more cubes, each snapped over
    /// the cube just dropped and passed to DOSize as a forced perfect, so a drop of N adds N floors
    /// except on the last drop. With no drops left, the loop's last cube ends the game. It then
    /// clears the combo flags and cube_spawned so _DoStart spawns the next cube, and resets sums
    /// and shifts.
    /// </summary>
    IEnumerator comboBreaker2()
    {
        Transform lastCubeSave = lastCube;


        comboBreakerActive = true;
        cheat = true;

        if(helper.dialogSettings.fastStacking){
            yield return helper.opt_delay_012;
        }else{
            yield return helper.opt_delay_02;
        }
        
        for (int i = 0; i < value_stack-1; i++)
        {
            // Stops early once a cube has ended the run.
            if(helper.canvasManager.isGameOver) break;

            SpawnNewCube();

            Vector3 newPos = go.transform.position;
            newPos.x = lastCubeSave.transform.position.x;
            newPos.z = lastCubeSave.transform.position.z;
            // SpawnNewCube has just incremented count, so this is the layer above the previous
            // top.
            newPos.y = count * scaleY;
            go.transform.position = newPos;

            forcedPerfect = true;

            // On the last iteration with no drops left, DOSize ends the run and hides this cube.
            if(count_drops == 0 && i+1 == value_stack-1){
                forcedGameover = true;
            }

            DOSize();

            if(helper.dialogSettings.fastStacking){
                yield return helper.opt_delay_012;
            }else{
                yield return helper.opt_delay_02;
            }
            
        }

        audioSource.pitch = 1;

        // Lets the next automatic roll start.
        shakeDone = true;

        comboBreakerActive = false;
        cube_spawned = false;

        cheat = false;
        forcedPerfect = false;

        resetValues();
    }

    /// <summary>
    /// Before play, stacks as forced perfects the number of foundation floors stored under
    /// rev_research_foundation (0 when unset), with the dice panel hidden. It then resets the flags
    /// and speed, starts _DoStart and shows the panel.
    /// </summary>
    IEnumerator setFoundation()
    {
        luckyUI.SetActive(false);

        int foundation = PlayerPrefs.GetInt("rev_research_foundation",0);

        if(foundation>0){
            cheat = true;
            forcedPerfect = true;
        }


        for (int i = 0; i < foundation; i++)
        {
            // These decrements cancel the perfect counts that DOSize adds, so foundation floors do
            // not count as perfects.
            ach_perfectCount--;
            helper.canvasManager.result_parts_perfect--;

            SpawnNewCube();

            Vector3 newPos = go.transform.position;
            newPos.x = lastCube.position.x;
            newPos.z = lastCube.position.z;
            go.transform.position = newPos;

            DOSize();
            perfectCount = 0;


            if(helper.dialogSettings.fastStacking){
                yield return helper.opt_delay_012;
            }else{
                yield return helper.opt_delay_02;
            }
            

        }

        comboBreakerActive = false;
        cube_spawned = false;
        cheat = false;
        forcedPerfect = false;
        audioSource.pitch = 1;
        speed = 1.6f;

        // Started by name; StopAllCoroutines in DoStart, DOSize and autoConstruct ends it.
        StartCoroutine("_DoStart");
        luckyUI.SetActive(true);
    }


    /// <summary>
    /// Hands the floor list and the final count to the result menu.
    /// </summary>
    void printResult()
    {
        helper.buildResultMenu.printResult(floorList, count);
    }

    public void showResultDialog(){
        helper.blueprintManager.showConstructionResult(helper.canvasManager.result_knowHow);
    }

    /// <summary>
    /// Builds a result without play from a string of the form count_knowhow split on '_'. int.Parse
    /// throws on non-numeric parts, and fewer than two parts throws on indexing. It sets count to
    /// the given count + 1, ends the run and fills floorList with one entry per floor.
    /// </summary>
    public void autoConstruct(string parameters)
    {
        // Makes any later DOSize call return at once.
        this.autoConstructCheat = true;

        string[] param = parameters.Split('_');

        int _autoCount = int.Parse(param[0]);
        int _autoKnowHow = int.Parse(param[1]);

        print("---AUTOCONSTRUCT---\n");
        count = _autoCount + 1;

        StopAllCoroutines();

        helper.canvasManager.isGameOver = true;

        for (int i = 0; i < count; i++)
        {
            // Every ten floors the know-how per floor drops by 20%, with a minimum of 4: know-how
            // 30 gives 30, 24, 18, 12, 6, then 4 from index 50 on.
            int floor = i / 10;

            float knowHowPart = _autoKnowHow * (1-((float)0.2*floor));
            if(knowHowPart<4) knowHowPart = 4;

            floorList.Add(new KeyValuePair<int, int>(floor+1, (int)knowHowPart));
        }

        printResult();
        canvasManager.OnGameOver(count);

        tween.Kill(true);
        tween = null;
    }

    /// <summary>
    /// Awards know-how: "floor" gives 20 on the first panel and "combo" gives 50 on the second. The
    /// base is raised by knowHowGain percent, then multiplied by 1 + the energy boost percent (only
    /// if energy was used, default 25) + gameModeBonus percent, and each cast truncates. Example
    /// with no game-mode bonus: 20 with a 10% gain is 22, and × 1.25 gives 27. The amount is added
    /// to result_knowHow and the panel is shown.
    /// </summary>
    public void giveKnowhow(string kind){
        int amount = 0;
        GameObject knowHow_container = helper.canvasManager.knowHow_container;
        UnityEngine.UI.Text knowHow_title = helper.canvasManager.knowHow_title;
        UnityEngine.UI.Text knowHow_text = helper.canvasManager.knowHow_text;

        if(kind=="floor"){
            knowHow_title.text = "Reached next floor";
            amount = 20;
        }


        if(kind=="combo"){
            knowHow_container = helper.canvasManager.knowHow_container2;
            knowHow_title = helper.canvasManager.knowHow_title2;
            knowHow_text = helper.canvasManager.knowHow_text2;


            knowHow_title.text = "Twin bonus";
            amount = 50;
        }

        Vector3 newPos = knowHow_container.transform.localPosition;
        // Moved up 150 here and back down 150 in hideKnowhow two seconds later.
        newPos.y += 150;
        knowHow_container.transform.localPosition = newPos;

        amount = (int) (amount*(1+((float) helper.blueprintManager.knowHowGain/100)));

        float sum = 1;
        if(helper.blueprintManager.energyUsed) sum += ((float) PlayerPrefs.GetFloat("knowhow_energyBoost",25)/100);
        sum += helper.canvasManager.gameModeBonus / 100f;
        
        amount = (int)(amount*sum);

        helper.canvasManager.result_knowHow += amount;

        knowHow_container.SetActive(true);

        knowHow_text.text = "+"+amount+" know-how";

        StartCoroutine(hideKnowhow(kind));

        

    }

    /// <summary>
    /// Fades the panel chosen by kind from opaque white to transparent while scaling it to 1.5 over
    /// 2 s, then restores scale, colour and position and hides it. If the run has ended by then,
    /// the fade's completion also makes both panels transparent.
    /// </summary>
    public IEnumerator hideKnowhow(string kind){
        GameObject knowHow_container = helper.canvasManager.knowHow_container;
        UnityEngine.UI.Text knowHow_title = helper.canvasManager.knowHow_title;
        UnityEngine.UI.Text knowHow_text = helper.canvasManager.knowHow_text;

        if(kind=="combo"){
            knowHow_container = helper.canvasManager.knowHow_container2;
            knowHow_title = helper.canvasManager.knowHow_title2;
            knowHow_text = helper.canvasManager.knowHow_text2;
        }


        // Zero-length tweens set the start colour at once.
        knowHow_title.DOColor( new Color32(255,255,255,255), 0);
        knowHow_text.DOColor( new Color32(255,255,255,255), 0);

        float scaleTime = 2;

        
        knowHow_container.transform.DOScale( 1.5f, scaleTime);
        knowHow_title.DOColor( new Color32(255,255,255,0), scaleTime);
        knowHow_text.DOColor( new Color32(255,255,255,0), scaleTime).OnComplete(()=>{
            resetKnowhowContainerIfGameOver();
        });

        yield return new WaitForSeconds(scaleTime);

        knowHow_container.transform.DOScale( 1, 0);
        knowHow_title.DOColor( new Color32(255,255,255,255), 0);
        knowHow_text.DOColor( new Color32(255,255,255,255), 0);

        Vector3 newPos = knowHow_container.transform.localPosition;
        newPos.y -= 150;
        knowHow_container.transform.localPosition = newPos;
        

        
        knowHow_container.gameObject.SetActive(false);


    }

    private void resetKnowhowContainerIfGameOver(){
        if(helper.canvasManager.isGameOver){
            resetKnowhowContainer(false);
        }
    }

    /// <summary>
    /// Sets the alpha of both panels' title and text to fully opaque or fully transparent and
    /// resets both containers to scale 1. DoStart shows them and game over hides them.
    /// </summary>
    private void resetKnowhowContainer(bool visible=true){
        byte visibility = 0;
        if(visible) visibility=255;


        UnityEngine.UI.Text knowHow_title = helper.canvasManager.knowHow_title;
        UnityEngine.UI.Text knowHow_text = helper.canvasManager.knowHow_text;


        knowHow_title.color = new Color(255,255,255,visibility);
        knowHow_text.color = new Color32(255,255,255,visibility);

        knowHow_title = helper.canvasManager.knowHow_title2;
        knowHow_text = helper.canvasManager.knowHow_text2;
        knowHow_title.color = new Color32(255,255,255,visibility);
        knowHow_text.color = new Color32(255,255,255,visibility);

        

        helper.canvasManager.knowHow_container.transform.DOScale( 1, 0);
        helper.canvasManager.knowHow_container2.transform.DOScale( 1, 0);
    }

    string side_active = "left";
    /// <summary>
    /// Shows the hand hint after 1 s, then repeats pressed for 2 s and released for 1 s until
    /// stopped.
    /// </summary>
    private IEnumerator cr_showHand()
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

    #region Lucky

    public GameObject luckyUI;
    public Image image_left, image_left2;
    public Text text_left_header, text_left_number, text_left_action;
    public Image image_middle_result;
    public Text text_middle_result, text_middle_left, text_middle_right, text_middle_action;

    public Image image_right, image_right2;
    public Text text_right_header, text_right_number, text_right_action;

    /// <summary>
    /// Running total per side; a drop stacks the active side's total as floors.
    /// </summary>
    private int value_left_sum = 0;
    private int value_left_new = 0;
    /// <summary>
    /// Shift steps per side: a positive shift moves the waiting cube 0.1 per step toward negative x
    /// or z, a negative shift the other way.
    /// </summary>
    private int value_left_shift = 0;
    private int value_right_sum = 0;
    private int value_right_new = 0;
    private int value_right_shift = 0;

    /// <summary>
    /// Drops left in the run and dice left for rerolls; DoStart resets them to 5 and 6.
    /// </summary>
    private int count_drops = 5;
    private int count_dice = 6;

    /// <summary>
    /// Starts a roll unless one is already running. The left value rolls at once and the right
    /// after 0.05 s with fast stacking or 0.5 s otherwise. Both take the same number of steps, so
    /// the right roll finishes last and applies the results.
    /// </summary>
    public void lucky_shake(bool fromInside)
    {
        if(!shakeDone) return;

        shakeDone = false;

        if(helper.dialogSettings.fastStacking){
            StartCoroutine(cr_lucky_shake("left",0));
            StartCoroutine(cr_lucky_shake("right", 0.05f));
        }else{
            StartCoroutine(cr_lucky_shake("left",0));
            StartCoroutine(cr_lucky_shake("right", 0.5f));
        }
        

        
    }

    

    private IEnumerator cr_lucky_shake(string kind, float delay)
    {  
        yield return new WaitForSeconds(delay);   

        // Only delays of 0 or 0.5 play the sound, so with fast stacking only the left roll is
        // heard.
        if(delay==0 || delay==0.5f) helper.playSound("shuffle");

        System.Random random = new System.Random();
        int randomNumber = 0;
        for (int i = 0; i < 10; i++)
        {
            // The upper bound is exclusive, so values run from 1 to 7. Each of the ten steps shows
            // a new value and the last one stays.
            randomNumber = random.Next(1, 8);

            if (kind == "left")
            {
                text_middle_left.text = randomNumber.ToString();
                value_left_new = randomNumber;
            }

            if (kind == "right")
            {
                text_middle_right.text = randomNumber.ToString();
                value_right_new = randomNumber;
            }

            if(helper.dialogSettings.fastStacking){
                yield return new WaitForSeconds(0.02f);
            }else{
                yield return new WaitForSeconds( 50f / 1000);
            }

            
        }
        // Makes sure the waiting cube is visible when the roll ends.
        go.SetActive(true);

        // The later right roll clears the guards and applies the rolled pair.
        if (kind == "right")
        {
            shakeDone = true;
            dropDone = true;

            lucky_calculateResults();
            lucky_setTexts();
            lucky_setPosition();
        }

        yield break;
    }

    string middle_result = string.Empty;
    private float perfectStackSensibility = 0.07f;

    /// <summary>
    /// Adds the new rolls to each side's sum and applies the rules, adding one message line for
    /// each rule that fires. A 1 shifts that side one step left and a 7 one step right; equal
    /// values give two dice; a total of 7 sets both sums to 1; a total of 13 gives one drop and
    /// widens the cubes. Example: left 3 and right 4 set both sums to 1. If no rule fires the
    /// message is "Nothing special".
    /// </summary>
    private void lucky_calculateResults()
    {
        value_left_sum = value_left_sum + value_left_new;
        value_right_sum = value_right_sum + value_right_new;

        middle_result = string.Empty;

        if (value_left_new == 1)
        {
            value_left_shift++;
            if (middle_result.Length > 0) middle_result = middle_result + "\n";
            middle_result = middle_result + "Left 1: Shift to left";
        }

        if (value_left_new == 7)
        {
            value_left_shift--;
            if (middle_result.Length > 0) middle_result = middle_result + "\n";
            middle_result = middle_result + "Left 7: Shift to right";
        }

        if (value_right_new == 1)
        {
            value_right_shift++;
            if (middle_result.Length > 0) middle_result = middle_result + "\n";
            middle_result = middle_result + "Right 1: Shift to left";

            // A right shift moves the cube at once when the right side is active.
            lucky_setPosition();
        }

        if (value_right_new == 7)
        {
            value_right_shift--;
            if (middle_result.Length > 0) middle_result = middle_result + "\n";
            middle_result = middle_result + "Right 7: Shift to right";

            lucky_setPosition();
        }

        if (value_left_new == value_right_new)
        {
            count_dice = count_dice + 2;

            if (middle_result.Length > 0) middle_result = middle_result + "\n";
            middle_result = middle_result + "Doublets: Got +2 Dice";

            helper.playSound("luck");
            lucky_colorEffect("green");
        }

        if (value_left_new + value_right_new == 7)
        {
            // Both sums become 1, not 0, so each side still stacks one floor.
            value_left_sum = 1;
            value_right_sum = 1;

            if (middle_result.Length > 0) middle_result = middle_result + "\n";
            middle_result = middle_result + "Awful 7: Back to 1";

            lucky_colorEffect("red");
        }

        if (value_left_new + value_right_new == 13)
        {
            count_drops++;

            StartCoroutine(lucky_grow());

            if (middle_result.Length > 0) middle_result = middle_result + "\n";
            middle_result = middle_result + "Lucky 13: Got +1 Drop and bigger parts";

            helper.playSound("luck");
            lucky_colorEffect("green");
        }

        if (middle_result.Length == 0)
        {
            middle_result = "Nothing special";
        }
    }

    /// <summary>
    /// Writes the rolled values, sums, shifts, dice and drops to the panel and gives the active
    /// side a warm tint; the inactive side's button offers to switch.
    /// </summary>
    private void lucky_setTexts()
    {
        text_middle_result.text = middle_result;

        text_middle_left.text = value_left_new.ToString();
        text_middle_right.text = value_right_new.ToString();

        text_middle_action.text = "Add more (" + count_dice + ")";

        text_left_header.text = "Position: " + lucky_getShift("Left");
        text_left_number.text = value_left_sum.ToString();

        text_right_header.text = "Position: " + lucky_getShift("Right");
        text_right_number.text = value_right_sum.ToString();

        if (side_active == "left")
        {
            text_left_action.text = "Drop Left (" + count_drops + ")";
            text_right_action.text = "Switch to Right";

            image_left.GetComponent<Image>().color = new Color32(255, 245, 230, 255);
            image_left2.GetComponent<Image>().color = new Color32(255, 245, 230, 255);

            image_right.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            image_right2.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }

        if (side_active == "right")
        {
            text_left_action.text = "Switch to Left";
            text_right_action.text = "Drop Right (" + count_drops + ")";

            image_left.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            image_left2.GetComponent<Image>().color = new Color32(255, 255, 255, 255);

            image_right.GetComponent<Image>().color = new Color32(255, 245, 230, 255);
            image_right2.GetComponent<Image>().color = new Color32(255, 245, 230, 255);
        }
    }

    /// <summary>
    /// Turns a shift into a label: 0 gives "Centered", 2 gives "Left +2" and -3 gives "Right +3".
    /// </summary>
    private string lucky_getShift(string kind)
    {
        string result = string.Empty;
        int valueShift = 0;

        if (kind == "Left") valueShift = value_left_shift;
        if (kind == "Right") valueShift = value_right_shift;

        if (valueShift == 0)
        {
            result = "Centered";
        }

        if (valueShift > 0)
        {
            result = "Left +" + valueShift;
        }

        if (valueShift < 0)
        {
            result = "Right +" + (-valueShift);
        }

        return result;
    }

    /// <summary>
    /// Spends one die on a reroll, but only when a die is left and no roll is running.
    /// </summary>
    public void lucky_button_middle()
    {
        if (count_dice > 0 && shakeDone)
        {
            count_dice = count_dice - 1;
            text_middle_action.text = "Add more (" + count_dice + ")";

            lucky_shake(false);
        }
    }

    /// <summary>
    /// Pressing the inactive side's button makes that side active and moves the waiting cube to its
    /// shift; pressing the active side's button drops. Ignored once forcedGameover is set.
    /// </summary>
    public void lucky_dropSwitch(string kind)
    {
        if(forcedGameover) return;

        if (kind == "left")
        {
            if (side_active == "right")
            {
                side_active = "left";
                lucky_setPosition();
            }
            else
            {
                lucky_drop();
            }
        }

        if (kind == "right")
        {
            if (side_active == "left")
            {
                side_active = "right";
                lucky_setPosition();
            }
            else
            {
                lucky_drop();
            }
        }

        lucky_setTexts();
    }

    /// <summary>
    /// Commits the waiting cube for the active side when a drop is left and no roll or drop is
    /// running. The side's sum becomes value_stack, one drop is spent and four dice are added, and
    /// a side with zero shift stacks as a forced perfect. DOSize stacks the cube and comboBreaker2
    /// adds the rest.
    /// </summary>
    private void lucky_drop()
    {
        if (count_drops > 0)
        {
            if(!dropDone || !shakeDone) return;

            dropDone = false;

            currentColor = buildingColor;
            go.GetComponent<Renderer>().material.SetColor("_Color", currentColor);

            if (side_active == "left")
            {
                value_stack = value_left_sum;
            }

            if (side_active == "right")
            {
                value_stack = value_right_sum;
            }

            count_drops = count_drops - 1;
            count_dice = count_dice + 4;

            if (side_active == "left" && value_left_shift == 0){
                forcedPerfect = true;
            }

            if (side_active == "right" && value_right_shift == 0){
                forcedPerfect = true;
            }
            
            DOSize();

            // On the final drop with a stack of 1, the stack is raised to 2 so comboBreaker2 runs
            // one iteration, and that iteration ends the game.
            if(value_stack == 1 && count_drops == 0){
                value_stack++;
                forcedGameover = true;
            }

            StartCoroutine(comboBreaker2());
            
        }


    }

    /// <summary>
    /// Clears sums and shifts after a drop; drops, dice and the last rolled values stay.
    /// </summary>
    private void resetValues()
    {
        value_left_sum = 0;
        value_left_shift = 0;
        value_right_sum = 0;
        value_right_shift = 0;
    }

    /// <summary>
    /// Widens the top and moving cubes by 0.08 on x and z. Rolls and drops stay blocked until
    /// the tweens finish.
    /// </summary>
    private IEnumerator lucky_grow()
    {
        // Runs just after cr_lucky_shake has set these guards, so rolls and drops wait for the 0.5
        // s widening.
        shakeDone = false;
        dropDone = false;

        lastCube.transform.DOScaleX(lastCube.transform.localScale.x + 0.08f, 0.5f);
        lastCube.transform.DOScaleZ(lastCube.transform.localScale.z + 0.08f, 0.5f);

        go.transform.DOScaleX(go.transform.localScale.x + 0.08f, 0.5f);
        go.transform.DOScaleZ(go.transform.localScale.z + 0.08f, 0.5f);

        // Widening also awards the combo know-how bonus.
        giveKnowhow("combo");

        yield return new WaitForSeconds(0.5f);

        shakeDone = true;
        dropDone = true;
    }

    /// <summary>
    /// Moves the waiting cube off the top cube by 0.1 per shift step of the active side, on x for
    /// odd counts and on z for even counts, matching the axis DOSize cuts. Example: shift 2 with an
    /// odd count gives x = top x - 0.2.
    /// </summary>
    private void lucky_setPosition()
    {
        Vector3 newPos = go.transform.position;

        float valueX = 0;
        float valueZ = 0;
        int valueShift = 0;

        if (side_active == "left")
        {
            valueShift = value_left_shift;
        }

        if (side_active == "right")
        {
            valueShift = value_right_shift;
        }

        if (count % 2 == 1)
        {
            valueX = valueShift * 0.1f;
        }
        else
        {
            valueZ = valueShift * 0.1f;
        }

        newPos.x = lastCube.transform.position.x - valueX;
        newPos.z = lastCube.transform.position.z - valueZ;
        go.transform.position = newPos;
    }

    /// <summary>
    /// Flashes the result panel green or red, 0.2 s out and 0.2 s back, then sets it to white.
    /// </summary>
    private void lucky_colorEffect(string kind)
    {
        if (kind == "green")
        {
            image_middle_result.DOColor(new Color32(200, 255, 180, 255), 0.2f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
            {
                image_middle_result.color = new Color32(255, 255, 255, 255);
            });
        }

        if (kind == "red")
        {
            image_middle_result.DOColor(new Color32(255, 150, 130, 255), 0.2f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
            {
                image_middle_result.color = new Color32(255, 255, 255, 255);
            });
        }
    }

    #endregion Lucky
}
