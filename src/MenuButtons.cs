/*
 * Button that, on click, logs its name and erases all PlayerPrefs.
 */
using UnityEngine;

public class MenuButtons : TalroDorButtonBase
{
	void Start ()
	{
	}

	void Update ()
	{

	}

	public override void OnClicked ()
	{
		print ("OnClicked " + name);

		PlayerPrefs.DeleteAll ();
	}

}
