using UnityEngine;

public class ButtonLike : TalroDorButtonBase
{

    public string facebookApp = "fb://profile/000000000000000";
    public string facebookAddress= "https://www.facebook.com/examplestudio";
    

    public override void OnClicked()
    {
        print("OnClicked "+name);
        // The web address opens as well when at most one second of level time passed across the
        // app link call.
        float t = Time.timeSinceLevelLoad;
        Application.OpenURL(facebookApp);
        if (Time.timeSinceLevelLoad - t <= 1f)
        {
            Application.OpenURL(facebookAddress);
        }
    }
}
