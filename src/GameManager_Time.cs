/*
 * Runs a timed stacking game. In each round one block slides back and forth until a tap places it.
 * The block is trimmed to its overlap with the block below, and the time the tap is then held is
 * compared with a randomly rolled target. DoStart lays a stored number of foundation blocks
 * through setFoundation, then starts the per-frame _DoStart loop. SpawnNewCube gives each block an
 * endless tween whose OnKill callback, DOSize, does the placing, trimming, scoring and game-over
 * work. Releasing the button rates the hold, and comboBreaker2 then auto-stacks as many blocks as
 * the target says, so shared fields such as count, lastCube, go, tween and cheat carry state
 * between these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
public class GameManager_Time : TalroDorHelper
{

    public Material materialBackground;
    public Material materialForeground;
    public Helper2 helper;

    /// <summary>
    /// Height of one block: a new block spawns at y = (1 + count) * scaleY, and each placed block
    /// lifts the camera by this amount.
    /// </summary>
    public float scaleY = 0.15f; //initial Scale

    /// <summary>
    /// Block interval for the colour shift, the darker floor block with its know-how reward, and
    /// the floor index ceil(count / 10) stored in floorList.
    /// </summary>
    private int stepColor = 10;
    /// <summary>
    /// One (floor index, area value) pair per placed block, handed to the result menu by
    /// printResult.
    /// </summary>
    private List<KeyValuePair<int, int>> floorList = new List<KeyValuePair<int, int>>();
    private float blockFactor = 0.05f; //initial Factor
    private float citizenFactor = 3f;
    /// <summary>
    /// Seconds for one pass of the sliding tween, so a smaller value means a faster block; DOSize
    /// lowers it per block, down to 0.5.
    /// </summary>
    private float speed = 1.6f; //initial Speed
    private float speedIncrease = 0.008f; //Speed
    private float speedExtra = 0f;
    private float speedExtraSum = 0f;

    private int perfectCount = 0;
    /// <summary>
    /// While set, DOSize snaps the block straight onto lastCube, skips the perfect-part counter and
    /// moves the camera with zero duration.
    /// </summary>
    private bool cheat = false;
    /// <summary>
    /// While set, DOSize returns before placing anything, so killing the tween in autoConstruct
    /// adds no block.
    /// </summary>
    private bool autoConstructCheat = false;
    private System.Random rnd = new System.Random();

    /// <summary>
    /// Current run of perfect placements; ach_perfectCountMax keeps the best run since DoStart.
    /// </summary>
    private int ach_perfectCount;
    public int ach_perfectCountMax;
    /// <summary>
    /// While set, _DoStart ignores input and spawns nothing, and cube_startMove does nothing.
    /// </summary>
    private bool comboBreakerActive = false;

    private Renderer rend;
    private int _count;

    /// <summary>
    /// Number of blocks spawned so far, including the one still sliding.
    /// </summary>
    int count
    {
        get => _count;
        set
        {
            // The score shown is value - 1, so the sliding block is not counted; the count = 0 in
            // Awake shows -1.
            canvasManager.SetScore(value - 1);
            _count = value;
        }
    }

    /// <summary>
    /// True while a sliding tween exists; set to null once a block is placed.
    /// </summary>
    private bool isSpawned { get => this.tween != null; set => isSpawned = value; }
    /// <summary>
    /// Cleared when a target roll starts and set again only at the end of comboBreaker2, so a
    /// single roll happens per round.
    /// </summary>
    private bool shakeDone = true;
    private bool dropDone = true;
    /// <summary>
    /// Sliding tween of the current block; killing it runs DOSize through OnKill.
    /// </summary>
    private Tweener tween;
    /// <summary>
    /// Top placed block, which each new block is positioned, sized and trimmed against.
    /// </summary>
    public Transform lastCube;
    public Transform cubeStart;
    private Color colorFrom;
    private Color colorTo;
    private Color buildingColor;
    private Color buildingColorDark;
    private Color currentColor;
    public GameObject cameraContainer;
    /// <summary>
    /// Largest offset along the sliding axis that still counts as perfect; the block is then
    /// snapped exactly onto lastCube.
    /// </summary>
    private float perfectStackSensibility = 0.07f;
    
    bool showHand = false;
    float showHandTime = 0f;

    public GameObject handOpject;
    public GameObject handPressed;
    public Text handText;

    public GameObject timeUI;
    public GameObject targetUI;
    public Text text_target_header;
    public Text text_target_time;
    public Text text_result_header;
    public Text text_result_time;
    public GameObject resultUI;
    public Text text_result_description;
    /// <summary>
    /// value_target is the rolled number of seconds to hold and also the number of blocks
    /// comboBreaker2 auto-stacks.
    /// </summary>
    float value_target;
    float value_result;
    float value_result_start;
    float value_percentage;
    bool forcedPerfect;
    /// <summary>
    /// Set when a block spawns and cleared at the end of comboBreaker2 or setFoundation, so
    /// _DoStart spawns one block per round.
    /// </summary>
    bool cube_spawned;

    bool time_buttonPressed = false;
    /// <summary>
    /// Size step set from the hold accuracy in time_buttonUp (-0.1 to 0.1); DOSize adds it to the x
    /// and z scale of each perfect block.
    /// </summary>
    float time_sizeChange = 0f;

    /// <summary>
    /// The block currently being spawned or placed; DOSize works on it, and it becomes lastCube on
    /// success.
    /// </summary>
    private GameObject go;

    /// <summary>
    /// Resets the scene state for a new game: colours, speed values, the start block's scale, the
    /// score, pooled cubes and the camera.
    /// </summary>
    public void Awake()
    {
        DG.Tweening.DOTween.Init();
        colorFrom = UtilsColor.GetRandomColor();
        colorTo = UtilsColor.GetRandomColor();

        colorFrom = new Color32(116, 76, 167, 255);
        colorTo = new Color32(102, 101, 177, 255);

        materialBackground.SetColor("_Color2", new Color32(85, 158, 134, 255));

        lastCube = cubeStart;
        ((Component)this.lastCube).GetComponent<Renderer>().material.SetColor("_Color", this.colorFrom);

        this.speed = 1.6f;
        this.speedIncrease = 0.008f;
        this.speedExtra = 0f;
        this.speedExtraSum = 0f;

        this.perfectCount = 0;
        cheat = false;
        this.autoConstructCheat = false;


        this.count = 0;

        this.lastCube.localScale = new Vector3(1f, this.scaleY, 1f);


        this.helper.canvasManager.isGameOver = false;

        this.buildingColor = this.colorFrom;
        this.buildingColorDark = this.buildingColor * 0.7f;

        // Returns every pooled cube, so blocks from an earlier game are gone before the start
        // block is reused.
        cubePooler.current.deactivateAllCubes();

        this.helper.uiMenuManager.camera_main.orthographicSize = 2f;
        this.cameraContainer.transform.position = new Vector3(10.05f, (14.48f), -10.05f);
    }

    /// <summary>
    /// Begins a run when the game is not over: it resets the run counters and UI, shows the
    /// know-how texts, then lays the foundation, which starts the input loop.
    /// </summary>
    public void DoStart()
    {

        print("DoStart ");

        // Emptied here even when the game is over, so the result list only holds blocks placed
        // after this call.
        this.floorList = new List<KeyValuePair<int, int>>();

        if (!this.helper.canvasManager.isGameOver)
        {
            StopAllCoroutines();
            helper.canvasManager.isGameOver = false;

            ach_perfectCount = 0;
            ach_perfectCountMax = 0;

            targetUI.GetComponent<Image>().color = new Color(1, 1, 1, 1);

            resultUI.SetActive(false);
            value_result = 0;
            value_percentage = 0;
            time_sizeChange = 0f;


            text_target_header.text = "Tap and Hold";

            lastCube = cubeStart;

            // value_result was just zeroed, so this hides the last-result panel.
            time_setTexts();

            resetKnowhowContainer(true);

            StartCoroutine(setFoundation());
        }
        else
        {
            // After a game over, the restart is left to the canvas manager instead.
            canvasManager.DoRestart();
        }
    }

    /// <summary>
    /// Per-frame loop for rounds: it spawns a block and rolls a target, a tap places the block and
    /// starts timing, and releasing the button scores the hold.
    /// </summary>
    private IEnumerator _DoStart()
    {
        while (true)
        {
            if (!comboBreakerActive)
            {

                // Only one block per round; comboBreaker2 clears cube_spawned when the round ends.
                if (!cube_spawned)
                {
                    SpawnNewCube();
                    time_shake();
                }

                #region key handling #keyhandling

                if (Input.GetMouseButtonDown(0))
                {
                    // Mouse position is in pixels from the bottom of the screen, so taps in the
                    // lowest 100 pixels are ignored.
                    if (Input.mousePosition.y > 100)
                    {
                        time_buttonDown();
                        // Killing the tween runs DOSize, which places the block at its current
                        // position; tween is then nulled so time_buttonUp will proceed.
                        this.tween.Kill(true);
                        this.tween = null;
                    }
                }

                // A release only counts after a press that passed the check above.
                if (Input.GetMouseButtonUp(0) && time_buttonPressed == true)
                {
                    time_buttonUp();
                }

                #endregion
            }

            yield return 0;
        }
    }

    /// <summary>
    /// Takes a pooled block and colours it. It places the block one step off lastCube on the axis
    /// for this count, raises count, and starts an endless back-and-forth tween whose kill places
    /// it.
    /// </summary>
    void SpawnNewCube()
    {
        cube_spawned = true;

        this.go = cubePooler.current.getPooledObject(false);

        go.name = "Cube(Clone)";
        go.transform.rotation = Quaternion.identity;

        // On the first block the start block gets colorFrom; after that colorFrom moves on every
        // stepColor blocks.
        if (count == 0)
        {
            ((Component)this.lastCube).GetComponent<Renderer>().material.SetColor("_Color", this.colorFrom);
            this.colorTo = UtilsColor.GetRandomColor();
        }
        else if (this.count % this.stepColor == 0)
        {
            this.colorFrom = this.colorTo;
            this.colorTo = UtilsColor.GetRandomColor();

        }

        // A lerp factor of 0 gives colorFrom, which becomes the background target colour.
        Color firstColor = Color.Lerp(colorFrom, colorTo, 0);

        currentColor = buildingColor;
        // Every tenth block (10, 20, ...) is drawn darker and grants floor know-how; block 0 does
        // not.
        if (this.count % this.stepColor == 0 && this.count != 0)
        {
            currentColor = buildingColorDark;
            giveKnowhow("floor");
        }

        go.GetComponent<Renderer>().material.SetColor("_Color", currentColor);

        // A new 5-second background fade only starts once the previous one has finished.
        if (!DG.Tweening.DOTween.IsTweening(materialBackground))
        {
            Color secondColor = UtilsColor.GetRandomDarkColor();
            secondColor.a = 0f;

            DG.Tweening.DOTween.Kill(materialBackground, false);
            DG.Tweening.DOTween.Kill(materialForeground, false);
            materialBackground.DOColor(firstColor, "_Color2", 5f);
            materialForeground.DOColor(secondColor, "_Color2", 5f);
        }

        Vector3 pos = go.transform.position;

        pos = this.lastCube.transform.position;

        // Even counts start 1.5 left in x and slide along x; odd counts start 1.5 forward in z and
        // slide along z. The check below uses the raised count, so its parity is flipped.
        if (this.count % 2 == 0)
        {
            pos.x -= 1.5f;
        }
        else
        {
            pos.z += 1.5f;
        }

        // y is set from count and not from lastCube, so each block sits one scaleY above the
        // previous level.
        pos.y = (1 + count) * scaleY;

        go.transform.position = pos;

        // Raised before the tween is made, so DOSize sees the new count and uses the same parity
        // rule as the tween choice below.
        this.count++;
        go.transform.localScale = this.lastCube.localScale;
        // The canvas manager gets the block below the sliding one, which is still lastCube at this
        // point.
        this.canvasManager.lastCube = ((Component)this.lastCube).gameObject;
        this.canvasManager.biggestSize = this.lastCube.localScale;

        // The tween slides to the world coordinate 1.5 or -1.5 and back, forever, with each pass
        // taking speed seconds.
        if (this.count % 2 == 0)
        {
            this.tween = go.transform.DOMoveZ(-1.5f, speed)
                    .SetEase(Ease.Linear)
                    .SetLoops(-1, LoopType.Yoyo)
                    .OnKill(DOSize);
        }
        else
        {
            this.tween = go.transform.DOMoveX(1.5f, speed)
                    .SetEase(Ease.Linear)
                    .SetLoops(-1, LoopType.Yoyo)
                    .OnKill(DOSize);
        }

        go.SetActive(true);

    }

    /// <summary>
    /// Places the block when its tween is killed. If it misses lastCube entirely the game ends;
    /// otherwise it is cut to the overlap, the overhang drops as a separate piece, and know-how,
    /// sound, speed and streaks update.
    /// </summary>
    private void DOSize()
    {
        if (cheat)
        {
            go.transform.position = lastCube.position;
        }


        // The cheat snap above still runs before this early return.
        if (this.autoConstructCheat)
        {
            return;
        }

        Vector3 size = go.transform.position - this.lastCube.position;
        bool bNearly = false;

        // count was raised in SpawnNewCube, so an even count here means the block slid along z.
        if (this.count % 2 == 0)
        {
            if ((float)Mathf.Abs(size.z) < this.perfectStackSensibility)
            {
                bNearly = true;
            }
        }
        else if ((float)Mathf.Abs(size.x) < this.perfectStackSensibility)
        {
            bNearly = true;
        }



        // A near hit is snapped to lastCube in x and z, so the recomputed offset is zero on both
        // axes and nothing is cut.
        if (bNearly)
        {
            Vector3 pos;
            pos = go.transform.position;
            pos.x = lastCube.position.x;
            pos.z = lastCube.position.z;
            go.transform.position = pos;

            size = go.transform.position - lastCube.position;

            if (!cheat)
            {
                this.helper.canvasManager.result_parts_perfect++;
            }
        }

        // A miss is an offset wider than the block. An offset exactly equal to the width passes,
        // leaving a zero-width block.
        if (Mathf.Abs(size.z) > go.transform.localScale.z || Mathf.Abs(size.x) > go.transform.localScale.x)

        {
            this.helper.canvasManager.isGameOver = true;

            // Assigning count to itself re-runs the setter, which refreshes the displayed score.
            count = count;

            // Stops _DoStart and any auto-stacking, so no further blocks spawn.
            StopAllCoroutines();

            resetKnowhowContainer(false);

            // The Rigidbody lets the missed block fall under physics.
            go.AddComponent<Rigidbody>();
            PlayerPrefs.SetInt("thisLevels", count);
            printResult();
            canvasManager.OnGameOver(count);

            helper.birds.spotsGame._landingSpeedModifier = 0.75f;
            helper.birds.spotsGame._snapLandDistance = 0.04f;
            helper.birds.addNewSpot(lastCube.position);

            print("GameOver");
            timeUI.SetActive(false);

            audioSource.pitch = 1;

            go.name = "fallingCube";
            go.GetComponent<Cube>().CheckFallingObject();


            helper.analytics.logEvent_statistics_building(count);
            helper.googleManager.leaderboard_setScore("tower_time", count);
            helper.googleManager.achievement_build_height(count);
            helper.googleManager.achievement_build_count();
            helper.googleManager.achievement_build_row(count);
        }
        else
        {
            // The unclipped transform is kept so the cut-off piece can be built from it after go
            // is resized.
            Vector3 currScale = go.transform.localScale;
            Vector3 currPos = go.transform.position;
            Quaternion currRot = go.transform.rotation;

            // Example: lastCube at x 0 with width 1 and an offset of +0.3 gives width 0.7 centred
            // at x 0.15, one scaleY above lastCube.
            go.transform.localScale = this.lastCube.localScale - new Vector3(Mathf.Abs(size.x), 0.0f, Mathf.Abs(size.z));
            go.transform.position = this.lastCube.transform.position + new Vector3(size.x, (float)(2.0 * (double)scaleY), size.z) / 2f;
            this.lastCube = go.transform;

            float fallingDuration = 0.5f;
            if (cheat)
            {
                fallingDuration = 0;
            }
            // Camera and birds rise one block height so the view follows the tower.
            cameraContainer.transform.DOMoveY(cameraContainer.transform.position.y + scaleY, fallingDuration);

            if (count > 20)
            {
                helper.birds.birdsMain.transform.DOMoveY(helper.birds.birdsMain.transform.position.y + scaleY, fallingDuration);
            }

            helper.birds.birdsBackground.transform.DOMoveY(helper.birds.birdsBackground.transform.position.y + scaleY, fallingDuration);


            //Berechnung knowhow
            float psx = this.lastCube.transform.localScale.x;
            float psz = this.lastCube.transform.localScale.z;

            // Area value example: an x scale of 0.7 and z of 1 gives an area of 0.7, so want is
            // round(7 * 3) = 21, with at least 1; the floor index is ceil(23 / 10) = 3 at count
            // 23.
            float area = (float)Math.Round(psx * psz, 2);

            int want = Math.Max((int)Mathf.Round((float)(area / 0.1) * 3), 1);

            int tax = (int)Math.Ceiling((float)count / (float)(stepColor));

            floorList.Add(new KeyValuePair<int, int>(tax, want));

            if (bNearly)
            {
                audioSource.pitch += .5f;
                helper.playSound("ingamePerfect");

                // The hold-based size step is applied only to perfect blocks, which includes every
                // block stacked by comboBreaker2 under cheat.
                if (time_sizeChange != 0f)
                {
                    go.transform.DOScaleX(go.transform.localScale.x + time_sizeChange, .5f);
                    go.transform.DOScaleZ(go.transform.localScale.z + time_sizeChange, .5f);
                }

                // A new best run also sets the build_stacks flag on the Google manager.
                ach_perfectCount++;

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

                // The overhang becomes a separate pooled falling piece built from the unclipped
                // transform saved above.
                GameObject currGameObject = cubePooler.current.getPooledObject(true);

                currGameObject.name = "fallingCube";
                currGameObject.transform.localScale = currScale;
                currGameObject.transform.position = currPos;
                currGameObject.transform.rotation = currRot;
                currGameObject.transform.GetComponent<Rigidbody>().velocity = Vector3.zero;

                System.Random rnd = new System.Random();
                // Next(0, 7) yields 0 to 6, so a bird spot is added for about one cut in seven.
                int penguinRNG = rnd.Next(0, 7);
                helper.birds.spotsGame._landingSpeedModifier = .75f + .003f * count;
                helper.birds.spotsGame._snapLandDistance = .04f + .001f * count;
                if (count % 2 == 0)
                {
                    // The piece spans the old block's overhang. With lastCube now at 0.15 (width
                    // 0.7) and the old width 1 with an offset of +0.3, it sits at 0.15 + 0.5 =
                    // 0.65 with width 0.3, covering 0.5 to 0.8.
                    currGameObject.transform.localScale = new Vector3(this.lastCube.localScale.x, this.lastCube.localScale.y, Mathf.Abs(size.z));
                    currGameObject.transform.position = this.lastCube.transform.position + Mathf.Sign(size.z) * Vector3.forward * currScale.z / 2f;
                    if (penguinRNG == 0)
                    {
                        helper.birds.addNewSpot(currGameObject.transform.position - Mathf.Sign(size.z) * Vector3.forward * currScale.z + Vector3.down * currScale.y);
                    }
                }
                else
                {
                    currGameObject.transform.localScale = new Vector3(Mathf.Abs(size.x), this.lastCube.localScale.y, this.lastCube.localScale.z);
                    currGameObject.transform.position = this.lastCube.transform.position + Mathf.Sign(size.x) * Vector3.right * currScale.x / 2f;
                    if (penguinRNG == 0)
                    {
                        helper.birds.addNewSpot(currGameObject.transform.position - Mathf.Sign(size.x) * Vector3.right * currScale.x + Vector3.down * currScale.y);
                    }
                }

                // The piece copies the colour of the block it was cut from.
                currGameObject.GetComponent<Renderer>().material.color = ((Component)this.lastCube).GetComponent<Renderer>().material.color;
                currGameObject.SetActive(true);
                currGameObject.GetComponent<Cube>().CheckFallingObject();

                audioSource.pitch = 1f;
                helper.playSound("ingameCut");
            }

            //Increase Speed
            speed -= speedIncrease;
            speed -= speedExtra;
            // speed is clamped at 0.5 seconds per pass. Music pitch rises as it falls: at a speed
            // of 1.2 with no extra sum, the pitch is 1 + 0.4 / 3, about 1.13.
            speed = Math.Max(speed, .5f);
            canvasManager.GetComponent<AudioSource>().pitch = 1 + (1.6f - (speed + speedExtraSum)) / 3;
        }
    }

    /// <summary>
    /// Auto-stacks five perfect blocks under cheat while saving and then restoring speed, and
    /// grants combo know-how once.
    /// </summary>
    IEnumerator comboBreaker()
    {
        comboBreakerActive = true;
        cheat = true;
        float audioPitchSave = this.audioSource.pitch;

        float speedSave = this.speed;
        // Restoring below sets speed to its saved value plus (speedExtraSum - speedExtra), which
        // discards the drops DOSize makes for the five blocks.
        float speedExtraSumSave = this.speedExtraSum - this.speedExtra;

        this.giveKnowhow("combo");

        for (int i = 0; i < 5; i++)
        {
            if (i > 0)
            {
                // The decrement offsets the streak increment DOSize makes for each block after the
                // first, so the five blocks raise ach_perfectCount by one in total.
                ach_perfectCount--;
            }

            SpawnNewCube();
            this.tween.Kill(true);

            perfectCount = 0;


            yield return helper.opt_delay_02;
        }


        comboBreakerActive = false;
        cheat = false;
        this.tween = null;

        audioSource.pitch = 1f;

        this.speed = speedSave;
        this.speedExtra = 0f;
        this.speedExtraSum = speedExtraSumSave;
        this.speed += this.speedExtraSum;
        this.speedExtraSum = 0f;
    }

    /// <summary>
    /// Ends a round by stacking value_target blocks at the last placed block's position, each
    /// forced perfect by cheat. It then clears the flags that let _DoStart spawn and roll the next
    /// round.
    /// </summary>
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

        // value_target is a whole number from the roll (2 to 12), so that many blocks are stacked
        // unless the game ends first.
        for (int i = 0; i < value_target; i++)
        {
            if (helper.canvasManager.isGameOver)
            {
                break;
            }

            SpawnNewCube();
            this.tween.OnKill(null);
            this.tween.Kill(true);

            perfectCount = 0;

            // This position is replaced inside DOSize, which under cheat moves the block onto
            // lastCube and then lifts it one scaleY.
            Vector3 pos = go.transform.position;
            pos = lastCubeSave.transform.position;
            pos.y = (count - 1) * scaleY;
            go.transform.position = pos;

            // With cheat set, DOSize snaps the block onto lastCube, so every block here takes the
            // perfect branch. The DOSize call here is direct because the tween's OnKill was
            // cleared above, so the kill does not run it a second time.
            forcedPerfect = true;
            DOSize();
            // Auto-stacked blocks count as perfect parts only when the hold did not shrink them.
            if (time_sizeChange >= 0f)
            {
                helper.canvasManager.result_parts_perfect++;
            }


            if (helper.dialogSettings.fastStacking)
            {
                yield return helper.opt_delay_012;
            }
            else
            {
                yield return helper.opt_delay_02;
            }
        }

        // Clearing cube_spawned and setting shakeDone lets the next _DoStart frame spawn a block
        // and roll a new target.
        comboBreakerActive = false;
        cube_spawned = false;
        cheat = false;
        forcedPerfect = false;
        this.shakeDone = true;

        yield return helper.opt_delay_01;
        audioSource.pitch = 1f;
    }

    /// <summary>
    /// Stacks the stored number of foundation blocks as perfect placements, then resets speed and
    /// the round flags and starts the _DoStart loop.
    /// </summary>
    IEnumerator setFoundation()
    {
        timeUI.SetActive(false);

        int foundation = PlayerPrefs.GetInt("rev_research_foundation", 0);

        // With zero foundation blocks the loop below is skipped and the run starts at once.
        if (foundation > 0)
        {
            cheat = true;
            forcedPerfect = true;
        }

        for (int i = 0; i < foundation; i++)
        {

            // Offsets the streak increment DOSize makes, so foundation blocks leave
            // ach_perfectCount unchanged.
            ach_perfectCount--;

            SpawnNewCube();

            Vector3 pos = go.transform.position;
            pos.x = lastCube.position.x;
            pos.z = lastCube.position.z;
            go.transform.position = pos;

            // Unlike comboBreaker2, OnKill is kept here, so this kill is what runs DOSize for the
            // block.
            this.tween.Kill(true);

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
        // A null tween lets time_buttonUp proceed once the player places a block.
        tween = null;
        yield return helper.opt_delay_02;
        audioSource.pitch = 1f;
        speed = 1.6f;
        // Started by name; the StopAllCoroutines calls in DoStart and on game over also stop it.
        StartCoroutine("_DoStart");
        timeUI.SetActive(true);
    }

    void printResult()
    {
        this.helper.buildResultMenu.printResult(this.floorList, count);
    }

    public void showResultDialog()
    {
        helper.blueprintManager.showConstructionResult(helper.canvasManager.result_knowHow);
    }

    /// <summary>
    /// Builds a result without playing. parameters is "number_baseWidth"; int.Parse throws on
    /// non-numbers, and fewer than two parts throws an index error.
    /// </summary>
    public void autoConstruct(string parameters)
    {
        this.autoConstructCheat = true;
        string[] p = parameters.Split('_');
        int number = int.Parse(p[0]);
        int baseWidth = int.Parse(p[1]);

        print("---AUTOCONSTRUCT---\n");

        // Through the setter, the score shows number.
        this.count = number + 1;

        this.StopAllCoroutines();



        this.helper.canvasManager.isGameOver = true;

        // Floor widths shrink 20% per ten blocks with a floor of 4: a base of 10 gives 10, 8, 6,
        // then 4 from block 30 on.
        for (int i = 0; i < this.count; i++)
        {
            int tax = i / 10;
            float width = (float)baseWidth * (1 - (0.2f * (float)tax));

            if (width < 4f)
            {
                width = 4f;
            }


            this.floorList.Add(new KeyValuePair<int, int>(tax + 1, (int)width));
        }

        this.printResult();

        this.canvasManager.OnGameOver(count);

        // autoConstructCheat makes DOSize return early, so this kill adds no block.
        this.tween.Kill(true);
        this.tween = null;
    }

    /// <summary>
    /// Adds know-how for a floor (20) or a combo (50); any other kind gives 0 and only updates the
    /// text. Bonuses are applied and the result is shown in that kind's popup.
    /// </summary>
    public void giveKnowhow(string kind)
    {


        int knowhow = 0;
        GameObject container = helper.canvasManager.knowHow_container;
        Text Title = helper.canvasManager.knowHow_title;
        Text text = helper.canvasManager.knowHow_text;

        if (kind == "floor")
        {
            Title.text = "Reached next floor";
            knowhow = 20;
        }

        if (kind == "combo")
        {
            container = helper.canvasManager.knowHow_container2;
            Title = helper.canvasManager.knowHow_title2;
            text = helper.canvasManager.knowHow_text2;

            Title.text = "Perfect stack";
            knowhow = 50;
        }

        // Example: 20 with a knowHowGain of 10 gives 22. With energy used at the default 25 and no
        // mode bonus, b is 1.25 and the result is 27 after truncation.
        knowhow = (int)((int)knowhow * (1f + helper.blueprintManager.knowHowGain / 100f));

        //Multiplikation von Boostern
        float b = 1f;
        if (helper.blueprintManager.energyUsed)
        {
            b += PlayerPrefs.GetFloat("knowhow_energyBoost", 25f) / 100f;
        }

        b += helper.canvasManager.gameModeBonus / 100f;

        knowhow = (int)((int)knowhow * b);

        helper.canvasManager.result_knowHow += knowhow;


        container.SetActive(true);
        text.text = "+" + knowhow + " know-how";

        StartCoroutine(hideKnowhow(kind));
    }

    /// <summary>
    /// Grows and fades the popup for the kind over two seconds, then resets its scale and colour
    /// and hides it, so the next popup starts from full size and colour.
    /// </summary>
    public IEnumerator hideKnowhow(string kind)
    {
        GameObject container = helper.canvasManager.knowHow_container;
        Text Title = helper.canvasManager.knowHow_title;
        Text text = helper.canvasManager.knowHow_text;

        if (kind == "combo")
        {
            container = helper.canvasManager.knowHow_container2;
            Title = helper.canvasManager.knowHow_title2;
            text = helper.canvasManager.knowHow_text2;
        }

        Title.DOColor(new Color32(255, 255, 255, 255), 0f);
        text.DOColor(new Color32(255, 255, 255, 255), 0f);

        float scaleTime = 2f;

        container.transform.DOScale(1.5f, scaleTime);
        Title.DOColor(new Color32(255, 255, 255, 0), scaleTime);
        // If the game ended during the fade, both popups are reset to hidden.
        text.DOColor(new Color32(255, 255, 255, 0), scaleTime).OnComplete(() =>
        {
            resetKnowhowContainerIfGameOver();
        });

        yield return new WaitForSeconds(scaleTime);

        container.transform.DOScale(1f, 0f);
        Title.DOColor(new Color32(255, 255, 255, 255), 0f);
        text.DOColor(new Color32(255, 255, 255, 255), 0f);
        container.SetActive(false);
    }

    private void resetKnowhowContainerIfGameOver()
    {
        if (helper.canvasManager.isGameOver)
        {
            resetKnowhowContainer(false);
        }
    }

    /// <summary>
    /// Sets both popups' title and text alpha to shown or hidden and snaps their scale back to 1.
    /// </summary>
    private void resetKnowhowContainer(bool visible)
    {
        byte fullVisible = 0;

        if (visible)
        {
            fullVisible = 255;
        }

        Text Title = helper.canvasManager.knowHow_title;
        Text text = helper.canvasManager.knowHow_text;

        Title.color = new Color(255, 255, 255, fullVisible);
        text.color = new Color32(255, 255, 255, fullVisible);

        Title = helper.canvasManager.knowHow_title2;
        text = helper.canvasManager.knowHow_text2;

        Title.color = new Color32(255, 255, 255, fullVisible);
        text.color = new Color32(255, 255, 255, fullVisible);

        helper.canvasManager.knowHow_container.transform.DOScale(1f, 0f);
        helper.canvasManager.knowHow_container2.transform.DOScale(1f, 0f);
    }

    /// <summary>
    /// Shows the hand hint and, after half a pass, flashes the pressed hand once per pass,
    /// scheduling hideHand by name 0.2 s after each flash.
    /// </summary>
    IEnumerator cr_showHand()
    {
        handOpject.SetActive(true);
        yield return new WaitForSeconds(speed / 2);

        while (true)
        {
            yield return new WaitForSeconds(speed);

            handPressed.SetActive(true);
            Invoke("hideHand", .2f);
        }
    }

    /// <summary>
    /// Restarts the current block's slide with sine easing along the same axis rule as
    /// SpawnNewCube; it does nothing during auto-stacking.
    /// </summary>
    void cube_startMove()
    {
        if (comboBreakerActive)
        {
            return;
        }

        if (this.count % 2 == 0)
        {
            this.tween = go.transform.DOMoveZ(-1.5f, speed)
                    .SetEase(Ease.InOutSine)
                    .SetLoops(-1, LoopType.Yoyo)
                    .OnKill(DOSize);
        }
        else
        {
            this.tween = go.transform.DOMoveX(1.5f, speed)
                    .SetEase(Ease.InOutSine)
                    .SetLoops(-1, LoopType.Yoyo)
                    .OnKill(DOSize);
        }
    }

    /// <summary>
    /// Rolls a target only when no roll is pending for this round; otherwise it returns at once.
    /// </summary>
    public void time_shake()
    {
        if (!this.shakeDone) { return; }

        this.shakeDone = false;
        StartCoroutine(cr_time_shake());
    }

    private IEnumerator cr_time_shake()
    {
        this.helper.playSound("shuffle");

        System.Random rnd = new System.Random();
        int rnd_nr = 0;

        // Ten quick rolls give a flicker, and only the last sets value_target. Next's upper bound
        // is exclusive, so the ranges are 2 to 5, 3 to 8 above 50 blocks, and 4 to 12 above 120.
        for (int i = 0; i < 10; i++)
        {
            if (this.count > 120)
            {
                rnd_nr = rnd.Next(4, 13);
            }
            else if (this.count > 50)
            {
                rnd_nr = rnd.Next(3, 9);
            }
            else
            {
                rnd_nr = rnd.Next(2, 6);
            }

            this.value_target = rnd_nr;
            this.text_target_time.text = rnd_nr.ToString();

            if (this.helper.dialogSettings.fastStacking)
            {
                yield return new WaitForSeconds(0.02f);
            }
            else
            {
                yield return new WaitForSeconds(0.05f);
            }
        }
    }

    #region time

    /// <summary>
    /// Shows the last result once a hold has been scored. Holding 4.2 s for a target of 4 shows
    /// "+5%" and "4.2 / 4".
    /// </summary>
    void time_setTexts()
    {
        if (value_result != 0)
        {
            resultUI.SetActive(true);
            string prefix = string.Empty;

            if (value_percentage > 0)
            {
                prefix = "+";
            }

            text_result_header.text = "Your last result: " + prefix + value_percentage + "%";
            text_result_time.text = value_result + " / " + value_target;


            // time_sizeChange only takes the values 0, ±0.05 and ±0.1, which map to these
            // messages.
            if (time_sizeChange == 0f)
            {
                text_result_description.text = "Your parts kept their size";
            }
            else if (time_sizeChange <= -0.1f)
            {
                text_result_description.text = "Your parts got way smaller";
            }
            else if (time_sizeChange < 0f)
            {
                text_result_description.text = "Your parts got smaller";
            }
            else if (time_sizeChange >= 0.1f)
            {
                text_result_description.text = "Your parts got way bigger";
            }
            else if (time_sizeChange > 0f)
            {
                text_result_description.text = "Your parts got bigger";
            }

        }
        else
        {
            resultUI.SetActive(false);
        }
    }

    void time_stopTime()
    {
    }

    /// <summary>
    /// Starts timing the hold as the tap places the block and flashes the target panel twice before
    /// restoring white.
    /// </summary>
    public void time_buttonDown()
    {
        print("buttonDown Start");

        time_sizeChange = 0f;

        time_buttonPressed = true;

        value_result_start = Time.time;

        text_target_header.text = "Keep holding for";

        targetUI.GetComponent<Image>().DOColor(new Color(1f, 1f, .5f, 1), .4f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
        {
            targetUI.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1);
        });
    }

    /// <summary>
    /// Scores the hold and starts the auto-stacking for the round.
    /// </summary>
    public void time_buttonUp()
    {
        // Returns while a block is still sliding, since the hold is only scored once the tap has
        // placed it.
        if (this.tween != null) { return; }



        time_buttonPressed = false;

        // Seconds held, rounded to hundredths.
        value_result = (float)Math.Round(Time.time - value_result_start, 2);

        // Signed percent off target: 4.2 s against 4 gives 105% of the target, so +5.
        value_percentage = -(float)Math.Round((float)100 - ((value_result * 100 / value_target)), 2);

        float percent = Math.Abs(value_percentage);
        // The bands tighten by 5% for every 15 blocks, using integer division, down to 0.1 at 270
        // blocks. At count 30, q is 0.9, so 5% off lies in the (4.5, 13.5] band and the size stays
        // unchanged.
        float q = Math.Max(1f - (0.05f * (count / 15)), 0.1f);

        print("count / 10 = " + (count / 15) + "; q = " + q);

        // The bands are contiguous and don't overlap, so exactly one of the following assignments
        // applies.
        if (percent <= 1f * q)
        {
            time_sizeChange = 0.10f;
        }
        if (percent > 1f * q && percent <= 5f * q)
        {
            time_sizeChange = 0.05f;
        }
        if (percent > 5f * q && percent <= 15f * q)
        {
            time_sizeChange = 0f;
        }
        if (percent > 15f * q && percent <= 25f * q)
        {
            time_sizeChange = -0.05f;
        }
        if (percent > 25f * q)
        {
            time_sizeChange = -0.10f;
        }


        text_target_header.text = "Tap and Hold";

        // Started after time_sizeChange is set, so every auto-stacked block gets the size step.
        StartCoroutine(comboBreaker2());

        print("buttonDown End with " + value_result);

        time_setTexts();

        // shakeDone is still false from this round's roll unless something reset it, so this
        // normally returns at once. The next roll happens when comboBreaker2 finishes and _DoStart
        // spawns again.
        time_shake();
    }
    #endregion
}
