// Stand-in for the GameSlyce spin wheel asset: the reward slices (Config), and the wheel that
// spins (SpinScroller). There is no wheel to draw: a spin picks one slice at random and, once the
// spin is over (the next frame), hands it to the scene's WheelManager.giveReward, as the wheel did.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GameSlyce
{
    public enum RewardType
    {
        Gold,
        Heart,
        Respin,
        Investor,
        Dollar,
        Expansion,
        Citizens,
        CitizensPlus,
        CitizensPlusPlus,
        AdSkips,
        Dice,
        Researcher,
    }

    public class RewardItem
    {
        public int amountOrID;
        public string description;
        public RewardType rewardType;
        public Color itemBgColor;
    }

    // The wheel's slices, filled by WheelManager before it sets the wheel up again.
    public class Config
    {
        public static readonly Config Instance = new Config();

        public RewardItem[] rewarItem = new RewardItem[0];
    }

    public class SpinScroller
    {
        public static readonly SpinScroller Instance = new SpinScroller();

        readonly List<RewardItem> slices = new List<RewardItem>();
        WheelManager spinningFor;
        RewardItem result;

        // The slices currently on the wheel, for tests.
        public IReadOnlyList<RewardItem> Slices { get { return slices; } }

        public bool IsSpinning { get { return result != null; } }

        // Rebuilds the wheel from Config's current slices.
        public IEnumerator ReSetupSpinWheel()
        {
            SetUp();
            yield break;
        }

        public void StartSpin()
        {
            if (IsSpinning)
                return;
            if (slices.Count == 0)
                SetUp();
            if (slices.Count == 0)
            {
                Debug.Log("[SpinScroller] no slices on the wheel; nothing to spin");
                return;
            }
            result = slices[Random.Range(0, slices.Count)];
            spinningFor = Object.FindObjectOfType<WheelManager>();
            Engine.Tick += StopSpin;
        }

        void StopSpin()
        {
            Engine.Tick -= StopSpin;
            RewardItem item = result;
            WheelManager wheel = spinningFor;
            result = null;
            spinningFor = null;
            if (wheel != null)
                wheel.giveReward(item);
        }

        void SetUp()
        {
            slices.Clear();
            if (Config.Instance.rewarItem != null)
                slices.AddRange(Config.Instance.rewarItem);
        }
    }
}
