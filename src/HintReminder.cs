using UnityEngine;

/// <summary>
/// Shows the tutorial hints. Each hint is a child object named after its key ("tower01",
/// "home02", ...) whose close button reports to TutorialManager.closeHint. The story dialogs
/// (child, biggest wish, happy ending, marriage) are opened directly by their callers.
/// </summary>
public class HintReminder : MonoBehaviour
{
    public GameObject hint_child;
    public GameObject hint_biggestWish;
    public GameObject hint_happyEnding;
    public GameObject hint_marriage;

    /// <summary>
    /// Shows the hint for key and marks it as seen in "hint_got" + Key (prestige01 is stored as
    /// Investors01), which the tutorial checks before showing it again.
    /// </summary>
    public void showDialog(string key)
    {
        print("#hint# showDialog " + key);

        gameObject.SetActive(true);
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            child.gameObject.SetActive(child.name == key);
        }

        string seenKey = key == "prestige01" ? "Investors01" : key.Substring(0, 1).ToUpper() + key.Substring(1);
        PlayerPrefs.SetInt("hint_got" + seenKey, 1);
    }
}
