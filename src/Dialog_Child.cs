/*
 * Fills the birth announcement dialog for the first or second child from saved names and loads its
 * picture.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dialog_Child : MonoBehaviour 
{
	public Helper2 helper;
	public Text[] texts;
	public Image image;

	private string sex;
	private string name;
	private string wife;
	private string secretary;
	private string hisher;
	private string graphicPath = "LoveIcons";
	private string graphicName = "dummy";
	/// <summary>
	/// Any kind other than first or second keeps sex and name from the previous call. A sex other
	/// than boy, including an empty one, takes the her wording and the girl picture.
	/// </summary>
	public void setTexts(string kind)
	{
		if(kind == "first")
		{
			sex = PlayerPrefs.GetString("rev_love_child1sex", string.Empty).ToLower();
			name = uppercaseFirst(PlayerPrefs.GetString("rev_love_child1name", string.Empty));
		}

		if(kind == "second")
		{
			sex = PlayerPrefs.GetString("rev_love_child2sex", string.Empty).ToLower();
			name = uppercaseFirst(PlayerPrefs.GetString("rev_love_child2name", string.Empty));
		}

		wife = uppercaseFirst(PlayerPrefs.GetString("rev_love_wife", string.Empty));
		// The secretary name falls back to a fixed default when nothing is saved.
		secretary = PlayerPrefs.GetString("friendshipJanine", "Miss Melnitz");

		if(sex == "boy")
		{
			hisher = "his";
			graphicName = "birthOfFirstChildBoy01";
		}
		else
		{
			hisher = "her";
			graphicName = "birthOfFirstChildGirl01";
		}

		texts[0].text = "Congratulations, it's a "+sex;
		texts[1].text = "Your wife "+wife+" and you just got a little baby "+sex+". " + uppercaseFirst(hisher) + " name is <b>"+name+"</b>.";
		texts[2].text = "To celebrate " + hisher + " birth you just got <b>1 Heart</b> and <b>5 spins</b> at the Wheel of Fortune.";
		texts[3].text = wife + " and you must be very happy.";
		texts[4].text = "Thanks, " + secretary;

		print("Try to load sprite: " + graphicPath + " " + graphicName);
		Sprite tempS = helper.loadSprite(graphicPath, graphicName);
		image.GetComponent<Image>().sprite = tempS;
	}

	private string uppercaseFirst(string s) 
	{ 
		// Null or empty input is returned as is, since there is no first character to raise.
		if(string.IsNullOrEmpty(s))
		{
			return s;
		}
	    char[] a = s.ToCharArray(); 
	    a[0] = char.ToUpper(a[0]); 
	    return new string(a); 
	}
}
