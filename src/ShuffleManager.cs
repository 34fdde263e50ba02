using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shuffle menu's dice counter. Dice are kept as a number in the string key "key"; a new
/// player has 5.
/// </summary>
public class ShuffleManager : MonoBehaviour
{
    public Text text_dice;

    public void setText()
    {
        text_dice.text = PlayerPrefs.GetString("key", "5");
    }

    /// <summary>
    /// Refreshes the menu after the dollar balance changed, one frame later like the other button
    /// updates.
    /// </summary>
    public IEnumerator updateShuffleButtons()
    {
        yield return null;
        setText();
    }
}
