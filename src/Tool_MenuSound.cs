/*
 * Looks up the GameManager's helper only when unassigned, then plays turnPage on every enable.
 */
using UnityEngine;
using UnityEngine.UI;

//play sound on enable
public class Tool_MenuSound : MonoBehaviour
{
	public Helper2 helper;

	void OnEnable()
	{
		if (helper == null)
		{
			helper = GameObject.Find("GameManager").GetComponent<Helper2>();
		}
		helper.playSound("turnPage");
	}
}
