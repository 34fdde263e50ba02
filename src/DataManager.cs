/*
 * Loads the balance and expansion totals from PlayerPrefs strings on Awake and writes them back
 * with saveData. The round-trip "R" format keeps each double exact across saves.
 */
using UnityEngine;

public class DataManager : MonoBehaviour 
{
	// references
	public Helper2 helper;
	// variables
	public double balance = 0.0d;
	public double expansion = 0.0d;
	
	private void Awake()
	{
		print("============== <b>DataManager Awake</b> =============\n");
		Debug.logger.logEnabled = false;

		// Load last values
		balance = System.Convert.ToDouble(PlayerPrefs.GetString("balance", "0"));
		expansion = System.Convert.ToDouble(PlayerPrefs.GetString("expansion", "0"));
	}
	
	public void saveData()
	{
		PlayerPrefs.SetString("balance", balance.ToString("R"));
		PlayerPrefs.SetString("expansion", expansion.ToString("R"));
	}
}
