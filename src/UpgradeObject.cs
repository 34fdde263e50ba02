using UnityEngine;

/// <summary>
/// Holds three text fields. Start and Update are empty.
/// </summary>
public class UpgradeObject : MonoBehaviour {

    string title;
    string line_one;
    string line_two;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
