using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class Settings : MonoBehaviour
{

    public GameObject dialog_notReady;
    public Text text_notReady;

    public GameObject dialog_funFacts;

    public void show_notReady(string button)
    {
        dialog_notReady.SetActive(true);
        text_notReady.text = "Sir, to unlock the " + button + " you have to beat the game first.";
    }

    public void show_funFacts()
    {
        dialog_funFacts.SetActive(true);
    }
}
