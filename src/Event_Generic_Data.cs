/*
 * Holds state shared by the seasonal events. It counts presents opened and passes the new total to
 * whichever event's reward list is active. It also copies saved reward flags into public bools and
 * runs a "party" mode. A party sets party_factor to 5 and keeps a remaining count,
 * party_restAmount, saved under "event_party". Starting a party restarts the spawners that are not
 * showing an object, on the Halloween podium or the generic one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Event_Generic_Data : MonoBehaviour
{
    public Helper2 helper;
    /// <summary>
    /// 1 normally and 5 during a party. Other code reads it.
    /// </summary>
    public int party_factor = 1;
    public GameObject podiumEventClickable;
    public GameObject podiumEventClickable_hw;
    public bool reward_scarecrow = false;
    public bool reward_present1 = false;
    public bool reward_present2 = false;
    public bool reward_present3 = false;
    public bool reward_present4 = false;
    public bool reward_presentDouble = false;
    public bool reward_objectSpawner = false;
    public bool reward_objectSpawner2 = false;
    public bool reward_objectSpawner3 = false;
    public bool reward_object2Spawner = false;
    public bool reward_object2Spawner2 = false;
    public bool reward_object2Spawner3 = false;
    public bool reward_dollarSpawner = false;
    public bool reward_starcoinSpawner = false;
    /// <summary>
    /// This class adds to, shows and saves this count, but never counts it down.
    /// </summary>
    public int party_restAmount = 0;
    public int party_boost = 1;

    public Text text_killsLeft_halloween;
    public Text text_killsLeft_christmas;
    public Text text_killsLeft_love;
    public Text text_killsLeft_easter;
    public Text text_killsLeft_bee;
    public Text text_killsLeft_ice;

    public List<int> delays = new List<int>();

    public void checkForReward(int newKilled)
    {
        int presentsOpened = PlayerPrefs.GetInt("event_presentsOpened", 0);
        presentsOpened += newKilled;
        PlayerPrefs.SetInt("event_presentsOpened", presentsOpened);

        // With no lifetime value saved, it starts from the event total just computed before
        // newKilled is added.
        int presentsOpened_lifetime = PlayerPrefs.GetInt("event_presentsOpened_lifetime", presentsOpened);
        presentsOpened_lifetime += newKilled;
        PlayerPrefs.SetInt("event_presentsOpened_lifetime", presentsOpened_lifetime);

        helper.googleManager.present_clicked = true;

        // The running event's present list unlocks what the new total reaches.
        if (helper.christmasActive) helper.dialogChristmasPresentRewards.checkForReward(presentsOpened);
        if (helper.loveActive) helper.dialogLovePresentRewards.checkForReward(presentsOpened);
        if (helper.easterActive) helper.dialogEastPresentRewards.checkForReward(presentsOpened);
        if (helper.beeActive) helper.dialogBeePresentRewards.checkForReward(presentsOpened);
        if (helper.icecreamActive) helper.dialogIcePresentRewards.checkForReward(presentsOpened);
    }

    /// <summary>
    /// Only turns flags on. Clearing them is left to resetRewardData.
    /// </summary>
    public void activateRewards()
    {
        if (PlayerPrefs.GetInt("event_reward_scarecrow", 0) == 1)
        {
            reward_scarecrow = true;
        }
        if (PlayerPrefs.GetInt("event_reward_present1", 0) == 1)
        {
            reward_present1 = true;
        }
        if (PlayerPrefs.GetInt("event_reward_present2", 0) == 1)
        {
            reward_present2 = true;
        }
        if (PlayerPrefs.GetInt("event_reward_present3", 0) == 1)
        {
            reward_present3 = true;
        }
        if (PlayerPrefs.GetInt("event_reward_present4", 0) == 1)
        {
            reward_present4 = true;
        }
        if (PlayerPrefs.GetInt("event_reward_pDouble", 0) == 1)
        {
            reward_presentDouble = true;
        }
        if (PlayerPrefs.GetInt("event_reward_oSpawner1", 0) == 1)
        {
            reward_objectSpawner = true;
        }
        if (PlayerPrefs.GetInt("event_reward_oSpawner2", 0) == 1)
        {
            reward_objectSpawner2 = true;
        }
        if (PlayerPrefs.GetInt("event_reward_oSpawner3", 0) == 1)
        {
            reward_objectSpawner3 = true;
        }
        if (PlayerPrefs.GetInt("event_reward_o2Spawner1", 0) == 1)
        {
            reward_object2Spawner = true;
        }
        if (PlayerPrefs.GetInt("event_reward_o2Spawner2", 0) == 1)
        {
            reward_object2Spawner2 = true;
        }
        if (PlayerPrefs.GetInt("event_reward_o2Spawner3", 0) == 1)
        {
            reward_object2Spawner3 = true;
        }
        if (PlayerPrefs.GetInt("event_reward_dSpawner", 0) == 1)
        {
            reward_dollarSpawner = true;
        }
        if (PlayerPrefs.GetInt("event_reward_sSpawner", 0) == 1)
        {
            reward_starcoinSpawner = true;
        }
    }

    /// <summary>
    /// Clears each flag in memory and in PlayerPrefs. "event_reward_secret" is cleared too, though
    /// it has no bool here.
    /// </summary>
    public void resetRewardData()
    {
        reward_scarecrow = false;
        reward_present1 = false;
        reward_present2 = false;
        reward_present3 = false;
        reward_present4 = false;
        reward_presentDouble = false;
        reward_objectSpawner = false;
        reward_objectSpawner2 = false;
        reward_objectSpawner3 = false;
        reward_object2Spawner = false;
        reward_object2Spawner2 = false;
        reward_object2Spawner3 = false;
        reward_dollarSpawner = false;
        reward_starcoinSpawner = false;

        PlayerPrefs.SetInt("event_reward_scarecrow", 0);
        PlayerPrefs.SetInt("event_reward_present1", 0);
        PlayerPrefs.SetInt("event_reward_present2", 0);
        PlayerPrefs.SetInt("event_reward_present3", 0);
        PlayerPrefs.SetInt("event_reward_present4", 0);
        PlayerPrefs.SetInt("event_reward_pDouble", 0);
        PlayerPrefs.SetInt("event_reward_oSpawner1", 0);
        PlayerPrefs.SetInt("event_reward_oSpawner2", 0);
        PlayerPrefs.SetInt("event_reward_oSpawner3", 0);
        PlayerPrefs.SetInt("event_reward_o2Spawner1", 0);
        PlayerPrefs.SetInt("event_reward_o2Spawner2", 0);
        PlayerPrefs.SetInt("event_reward_o2Spawner3", 0);
        PlayerPrefs.SetInt("event_reward_dSpawner", 0);
        PlayerPrefs.SetInt("event_reward_sSpawner", 0);
        PlayerPrefs.SetInt("event_reward_secret", 0);
    }

    /// <summary>
    /// The full reset also zeroes "event_boost_jumpstart". So if "event_boost" is set,
    /// setEventBoost grants the 1000-present party again straight away.
    /// </summary>
    public void resetRewardData_complete()
    {
        resetRewardData();

        PlayerPrefs.SetInt("event_reward_offer", 0);
        PlayerPrefs.SetInt("event_reward_title1", 0);
        PlayerPrefs.SetInt("event_reward_title2", 0);
        PlayerPrefs.SetInt("event_party", 0);
        helper.eventData.party_restAmount = 0;
        PlayerPrefs.SetInt("prestige_bonus_event", 0);
        PlayerPrefs.SetInt("event_boost_jumpstart", 0);

        if (PlayerPrefs.GetInt("event_boost", 0) == 1)
        {
            setEventBoost();
        }
    }

    /// <summary>
    /// This overload adds nothing to the count. It is the one that activateParty's delayed Invoke
    /// calls by name.
    /// </summary>
    public void startParty()
    {
        startParty(0);
    }

    /// <summary>
    /// Example: 200 left plus startParty(1000) gives 1200, which is saved, with party_factor set to
    /// 5.
    /// </summary>
    public void startParty(int number)
    {
        print("startParty");
        party_factor = 5;
        party_restAmount += number;
        setPartyTexts();

        PlayerPrefs.SetInt("event_party", party_restAmount);

        if (helper.halloweenActive)
        {
            destroyNotSpawned_hw();
        }
        else
        {
            destroyNotSpawned();
        }
    }

    /// <summary>
    /// Only the saved count is zeroed. party_restAmount in memory keeps its value, and
    /// savebeforeQuit writes that value back.
    /// </summary>
    public void stopParty()
    {
        print("stopParty");
        party_factor = 1;
        PlayerPrefs.SetInt("event_party", 0);
    }

    /// <summary>
    /// The labels are set before the saved count is loaded, so they show the value already in
    /// memory. A saved count above zero restarts the party after 2 seconds.
    /// </summary>
    public void activateParty()
    {
        setPartyTexts();

        party_restAmount = PlayerPrefs.GetInt("event_party", 0);

        if (party_restAmount > 0)
        {
            Invoke("startParty", 2);
        }
    }

    /// <summary>
    /// The jumpstart flag limits the 1000-present party to one grant between full resets.
    /// </summary>
    public void setEventBoost()
    {
        if (PlayerPrefs.GetInt("event_boost_jumpstart", 0) == 0)
        {
            PlayerPrefs.SetInt("event_boost_jumpstart", 1);
            helper.eventData.startParty(1000);
        }

        PlayerPrefs.SetInt("event_boost", 1);
    }

    public void savebeforeQuit()
    {
        PlayerPrefs.SetInt("event_party", party_restAmount);
    }

    /// <summary>
    /// Only the first season found true gets its label. The Halloween label counts kills and the
    /// others count presents.
    /// </summary>
    public void setPartyTexts()
    {
        if (helper.halloweenTime)
        {
            text_killsLeft_halloween.text = party_restAmount + "\nkills left";
        }
        else if (helper.christmasTime)
        {
            text_killsLeft_christmas.text = party_restAmount + "\npresents left";
        }
        else if (helper.loveTime)
        {
            text_killsLeft_love.text = party_restAmount + "\npresents left";
        }
        else if (helper.easterTime)
        {
            text_killsLeft_easter.text = party_restAmount + "\npresents left";
        }
        else if (helper.beeTime)
        {
            text_killsLeft_bee.text = party_restAmount + "\npresents left";
        }
        else if (helper.icecreamTime)
        {
            text_killsLeft_ice.text = party_restAmount + "\npresents left";
        }
    }

    /// <summary>
    /// The child named "Event_Generic_PresentContainer (8)" is skipped. Every other child must
    /// carry an Event_Generic_Spawner, and only those with a target have it destroyed.
    /// </summary>
    public void destroyAll()
    {
        foreach (Transform node in podiumEventClickable.transform)
        {
            if (node.name == "Event_Generic_PresentContainer (8)")
            {
                continue;
            }

            Event_Generic_Spawner skript = node.GetComponent<Event_Generic_Spawner>();

            if (skript.target != null)
            {
                skript.destroyPumpkin();
            }
        }
    }

    public void destroyNotSpawned()
    {
        foreach (Transform node in podiumEventClickable.transform)
        {
            if (node.name == "Event_Generic_PresentContainer (8)")
            {
                continue;
            }

            Event_Generic_Spawner skript = node.GetComponent<Event_Generic_Spawner>();

            // Turning the spawner off and on again runs its OnDisable and OnEnable, which restarts
            // it. Spawners already showing an object are left alone.
            if (!skript.spawned)
            {
                skript.gameObject.SetActive(false);
                skript.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// The same pass as destroyAll, on the Halloween podium, skipping "Pumpkin Container (11)".
    /// </summary>
    public void destroyAll_hw()
    {
        foreach (Transform node in podiumEventClickable_hw.transform)
        {
            if (node.name == "Pumpkin Container (11)")
            {
                continue;
            }

            Event_HW_PumpkinSpawner skript = node.GetComponent<Event_HW_PumpkinSpawner>();

            if (skript.target != null)
            {
                skript.destroyPumpkin();
            }
        }
    }

    /// <summary>
    /// Restarts the Halloween spawners that are not showing a pumpkin, skipping "Pumpkin Container
    /// (11)".
    /// </summary>
    public void destroyNotSpawned_hw()
    {
        foreach (Transform node in podiumEventClickable_hw.transform)
        {
            if (node.name == "Pumpkin Container (11)")
            {
                continue;
            }

            Event_HW_PumpkinSpawner skript = node.GetComponent<Event_HW_PumpkinSpawner>();

            if (!skript.spawned)
            {
                skript.gameObject.SetActive(false);
                skript.gameObject.SetActive(true);
            }
        }
    }
}
