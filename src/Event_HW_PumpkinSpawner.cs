/*
 * Runs one respawning pumpkin: it waits a random delay, shows or creates a pumpkin at the first
 * target's saved pose, and pays out rewards when it is killed. OnEnable decides the path. On the
 * first enable it saves the original target's pose and reveals that target. On later enables it
 * clones a prefab chosen by getReplaceObject. Kills come in through wasKilled, and falls through
 * cr_checkFalling. Both destroy or retire the current target and start cr_sceduleRespawn again.
 * target, killReward, spawned and the rnd instance are shared by all of these paths.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Event_HW_PumpkinSpawner : MonoBehaviour
{
    public Helper2 helper;

    public int spawnDelay = 1;
    public Transform containerPosition;
    public Transform target;
    public Transform replace;
    public Transform replace_orig;
    public Transform replace_special01;
    public Transform replace_special02;
    public Transform replace_special03;
    /// <summary>
    /// World position and rotation of the first target, captured once; every respawned clone is
    /// created at this pose.
    /// </summary>
    private Vector3 posBuffer;
    private Quaternion rotBuffer;

    /// <summary>
    /// Reward for the pumpkin currently shown, as a multiple of the start-over counter plus one. It
    /// is set when a pumpkin appears and read by every payout in wasKilled.
    /// </summary>
    private int killReward = 1;
    private System.Random rnd;
    private int spawnRange_min;
    private int spawnRange_max;

    /// <summary>
    /// Stays true after the first enable, so later enables respawn clones instead of re-reading the
    /// pose of a target that may already be destroyed.
    /// </summary>
    private bool gotPositions;

    public List<LandingSpot> landingsSpots = new List<LandingSpot>();
    public bool spawned;

    public void OnEnable()
    {
        if (helper == null)
        {
            helper = GameObject.Find("GameManager").GetComponent<Helper2>();
        }
        spawnDelay = 1;
        spawnRange_min = 10;
        spawnRange_max = 100;
        // Seeding by instance id gives each spawner its own random sequence, even when several are
        // enabled in the same frame.
        rnd = new System.Random(GetInstanceID());
        if (gotPositions == false)
        {
            posBuffer = target.position;
            rotBuffer = target.rotation;
            gotPositions = true;
            StartCoroutine(cr_spawnFirst());
        }
        else {
            StartCoroutine(cr_sceduleRespawn());
        }
        StartCoroutine(cr_checkFalling());
    }
    private IEnumerator cr_spawnFirst()
    {
        target.gameObject.SetActive(false);

        // The division is integer division, done before the float conversion. Example: a roll of
        // 57 with party boost 7 gives 57*1/7 = 8 seconds, not 8.14.
        float waitingTime = rnd.Next(spawnRange_min, spawnRange_max) * spawnDelay / getPartyBoost();

        yield return new WaitForSeconds(waitingTime);

        // If the game isn't ready or is busy in-game, the first pumpkin is removed and a normal
        // respawn is scheduled instead.
        if (helper.startUpDone == false || helper.ingame == true)
        {
            destroyPumpkin();
            yield break;
        }

        target.gameObject.SetActive(true);
        // Adds a random tilt of 5 to 19 degrees on x and z, so pumpkins don't all stand upright
        // the same way.
        target.transform.Rotate(new Vector3(rnd.Next(5, 20), 0, rnd.Next(5, 20)));
        int current = PlayerPrefs.GetInt("event_halloween_startOverCounter", 0) + 1;
        killReward = current;
        spawned = true;
    }
    public void wasKilled()
    {
        spawned = false;
        // The respawn is started before the rewards are paid, so the next pumpkin is queued even
        // if a reward step fails.
        StartCoroutine(cr_sceduleRespawn());

        if (helper.dialogHalloweenRewards.reward_bird1) scareBirds();
        if (helper.dialogHalloweenRewards.reward_bird2)
        {
            // One chance in ten (roll 0 of 0..9) to lure birds, delayed one second.
            if (rnd.Next(0, 10) == 0)
            {
                Invoke("lureBirds", 1f);
            }
        }
        helper.playSound("pumpkin");
        helper.dialogHalloweenRewards.checkForReward(killReward);

        // Each kill uses up one unit of an active party. The remaining amount is saved, and the
        // party ends when it reaches zero.
        if (helper.eventData.party_restAmount > 0)
        {
            helper.eventData.party_restAmount--;
            PlayerPrefs.SetInt("event_party", helper.eventData.party_restAmount);
            // update infos
            helper.eventData.setPartyTexts();
            if (helper.eventData.party_restAmount == 0)
            {
                helper.eventData.stopParty();
            }
        }

        if (helper.taskManagerReal.currentTask.kind == "pumpkins")
        {
            helper.taskManagerReal.progressTask(killReward);
        }
        // The floating number starts at the container's screen position and shows killReward.
        helper.canvasManager.setMovingNumber2(Camera.main.WorldToScreenPoint(containerPosition.transform.position), killReward);


        if (helper.dialogHalloweenRewards.reward_sSpawner)
        {
            giveXP();
        }
        if (helper.dialogHalloweenRewards.reward_dSpawner)
        {
            giveDollar();
        }

        giveObject();
    }

    /// <summary>
    /// Maps party settings to a spawn speed divisor. Boost 1 with factor 5 gives 5. Boost 2 gives 2
    /// with factor 1 and 7 with factor 5. Every other combination gives 1.
    /// </summary>
    private int getPartyBoost()
    {
        int retValue = 1;
        if (helper.eventData.party_boost == 1)
        {
            if (helper.eventData.party_factor == 5)
            {
                retValue = 5;
            }
        }
        if (helper.eventData.party_boost == 2)
        {
            if (helper.eventData.party_factor == 1)
            {
                retValue = 2;
            }
            if (helper.eventData.party_factor == 5)
            {
                retValue = 7;
            }
        }
        return retValue;
    }

    public void resceduleRespawn()
    {
        StartCoroutine(cr_sceduleRespawn());
    }
    private IEnumerator cr_sceduleRespawn()
    {
        float waitingTime = rnd.Next(spawnRange_min, spawnRange_max) * spawnDelay / getPartyBoost();
        yield return new WaitForSeconds(waitingTime);

        // While the game isn't ready, this starts a new wait with a freshly rolled delay and ends
        // the current coroutine, so it polls at random intervals.
        if (helper.startUpDone == false || helper.ingame == true)
        {
            resceduleRespawn();
            yield break;
        }

        Vector3 pos = posBuffer;
        // Nothing is spawned when no replacement prefab is assigned.
        if (replace != null)
        {
            getReplaceObject();

            GameObject newBreakable = Instantiate(replace.gameObject, pos, rotBuffer);
            target = newBreakable.GetComponent<Transform>();

            // SetParent keeps the world position given to Instantiate. Rotating the container
            // afterwards turns the new pumpkin around the container's y axis by 0 to 179 degrees.
            newBreakable.transform.SetParent(containerPosition);
            newBreakable.transform.Rotate(new Vector3(rnd.Next(5, 20), 0, rnd.Next(5, 20)));
            containerPosition.transform.Rotate(new Vector3(0, rnd.Next(0, 180), 0));
            BreakableObject breakable = newBreakable.GetComponent<BreakableObject>();
            // Gives the new pumpkin's BreakableObject a reference back to this spawner.
            breakable.pumpkinScript = this;
            spawned = true;
        }
    }

    /// <summary>
    /// Picks which prefab to spawn and its reward. The rarest is tried first and the first
    /// successful roll wins. Without the double reward the chances are 3%, 10% and 20%, which
    /// become 6%, 20% and 40% with it. Rewards are 8x, 4x and 2x the base. Example: start-over
    /// counter 2 gives base 3, and a special02 pumpkin pays 12.
    /// </summary>
    private void getReplaceObject()
    {
        int representing = PlayerPrefs.GetInt("event_halloween_startOverCounter", 0) + 1;
        int boost = 1;
        if (helper.dialogHalloweenRewards.reward_pumpkinDouble)
        {
            boost = 2;
        }
        if (helper.dialogHalloweenRewards.reward_pumpkin3)
        {
            int x3 = 3 * boost;
            // rnd.Next(1, 101) returns 1..100, so "<= x3" succeeds in exactly x3 percent of rolls.
            if (rnd.Next(1, 101) <= x3)
            {
                replace = replace_special03;
                killReward = representing * 8;
                return;
            }
        }
        if (helper.dialogHalloweenRewards.reward_pumpkin2)
        {
            int x2 = 10 * boost;
            if (rnd.Next(1, 101) <= x2)
            {
                replace = replace_special02;
                killReward = representing * 4;
                return;
            }
        }
        if (helper.dialogHalloweenRewards.reward_pumpkin1)
        {
            int x1 = 20 * boost;
            if (rnd.Next(1, 101) <= x1)
            {
                replace = replace_special01;
                killReward = representing * 2;
                return;
            }
        }
        replace = replace_orig;
        killReward = representing;
    }

    public void scareBirds()
    {
        // Mutes the loud per-bird sound while every landing spot is triggered at once, plays a
        // single bird sound instead, and restores the flag after 0.5 seconds.
        helper.hallowingBirdSound = false; // do not make loud bird sounds
        for (int i = 0; i < landingsSpots.Count; i++)
        {
            LandingSpot l = landingsSpots[i];
            l.OnMouseDown();
        }
        helper.playBirdSound();
        Invoke("restoreBirdSound", 0.5f);
    }
    private void restoreBirdSound()
    {
        helper.hallowingBirdSound = true;
    }
    public void lureBirds()
    {
        print("lureBirds-----------------");
        for (int i = 0; i < landingsSpots.Count; i++)
        {
            LandingSpot l = landingsSpots[i];
            // Each landing spot independently has one chance in six of sending a flock child.
            if (rnd.Next(0, 6) == 0)
            {
                StartCoroutine(l.GetFlockChild2());
            }
        }
    }


    /// <summary>
    /// Polls at the helper's opt_delay_5 interval. A pumpkin whose local y drops below -5 has
    /// fallen out of the scene and is replaced.
    /// </summary>
    public IEnumerator cr_checkFalling()
    {
        while (true)
        {
            yield return helper.opt_delay_5;
            if (target != null)
            {
                if (target.localPosition.y < -5)
                {
                    destroyPumpkin();
                }
            }            
        }
    }
    /// <summary>
    /// Removes the current pumpkin, queues its replacement, and marks nothing as spawned.
    /// </summary>
    public void destroyPumpkin()
    {
        print("pumpkin destroyPumpkin");
        Destroy(target.gameObject);
        StartCoroutine(cr_sceduleRespawn());
        spawned = false;
    }

    public void OnDisable()
    {
        // Stops any pending respawn and the fall check. OnEnable starts them again, and because
        // gotPositions is kept, a re-enable respawns a clone.
        StopAllCoroutines();
        if (target != null)
        {
            Destroy(target.gameObject);
        }
    }

    public void giveXP()
    {
        // One chance in 15. The payout is 20 seconds of expansion income per reward unit. Example:
        // 50 per second with killReward 3 gives 3000.
        if (rnd.Next(0, 15) == 0)
        {
            print("giveXP");
            helper.playSound("knowhow");
            double attachedExpPerSecond = helper.tower.currentExpansionPerSecond;
            double amount = attachedExpPerSecond * 20 * killReward;
            helper.setBalanceFlow(amount, "Expansion");
        }
    }
    public void giveDollar()
    {
        // Same odds and formula as giveXP, but based on dollar income.
        if (rnd.Next(0, 15) == 0)
        {
            print("giveDollar");
            helper.playSound("knowhow");
            double attachedDollarsPerSecond = helper.tower.currentBalancePerSecond;
            double amount = attachedDollarsPerSecond * 20 * killReward;
            helper.setBalanceFlow(amount, "Dollar");
        }
    }
    public void giveObject()
    {
        // Each enabled sweets reward rolls independently, with odds of 1 in 25, 27, 29 and 31 and
        // amounts of 4, 3, 2 and 1, each times the saved multiplier. The sound plays once even if
        // several rolls succeed.
        int boost = PlayerPrefs.GetInt("event_hw_multiplier", 1);
        bool spawn = false;
        if (helper.dialogHalloweenRewards.reward_oSpawner1 && rnd.Next(0, 25) == 0)
        {
            helper.setBalanceFlow(4 * boost, "SweetsA");
            spawn = true;
        }
        if (helper.dialogHalloweenRewards.reward_oSpawner2 && rnd.Next(0, 27) == 0)
        {
            helper.setBalanceFlow(3 * boost, "SweetsB");
            spawn = true;
        }
        if (helper.dialogHalloweenRewards.reward_oSpawner3 && rnd.Next(0, 29) == 0)
        {
            helper.setBalanceFlow(2 * boost, "SweetsC");
            spawn = true;
        }
        if (helper.dialogHalloweenRewards.reward_oSpawner4 && rnd.Next(0, 31) == 0)
        {
            helper.setBalanceFlow(1 * boost, "SweetsD");
            spawn = true;
        }
        if (spawn == true)
        {
            helper.playSound("knowhow");
        }
    }



    /// <summary>
    /// Inclusive at both ends: between(5, 5, 10) is true.
    /// </summary>
    private bool between(int v, int l, int h)
    {
        if (v >= l && v <= h)
        {
            return true;
        }
        return false;
    }

}
