using System.Collections;
using UnityEngine;

public class ButtonLike : TalroDorButtonBase
{

    public string facebookApp = "fb://profile/000000000000000";
    public string facebookAddress= "https://www.facebook.com/examplestudio";
    

    public override void OnClicked()
    {
        print("OnClicked "+name);
        StartCoroutine(OpenLinks());
    }

    private IEnumerator OpenLinks()
    {
        // The web address opens as well when at most one second of real time passed across the
        // app link call and the following frame.
        float t = Time.realtimeSinceStartup;
        Application.OpenURL(facebookApp);
        yield return null;
        if (Time.realtimeSinceStartup - t <= 1f)
        {
            Application.OpenURL(facebookAddress);
        }
    }
}
