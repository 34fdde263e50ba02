using UnityEngine;

/// <summary>
/// Holds a category object and a level object; levelName is not used by setLevelName.
/// </summary>
public class MenuCategory : MonoBehaviour
{

	public GameObject menuCategory;
	public GameObject level;
	public string levelName = string.Empty;

	// Use this for initialization
	void Start ()
	{
		
	}

	void Awake ()
	{
		
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public void setLevelName (string levelName)
	{
		// This renames the GameObject itself, which changes what GameObject.Find matches.
		level.name = levelName;
	}

	public void setLevelActive (bool active)
	{
		level.SetActive (active);
	}
}
