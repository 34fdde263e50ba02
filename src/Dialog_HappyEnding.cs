/*
 * Builds a closing family summary from choices stored in PlayerPrefs and counts a completed
 * playthrough. Every text and sprite is set in OnEnable, so the screen reflects the stored keys
 * each time the object is shown. Missing string keys read as "---".
 */
using UnityEngine;
using GameDataEditor;
using UnityEngine.UI;

public class Dialog_HappyEnding : MonoBehaviour
{
    public Helper2 helper;
    public GameObject dialogObject;

    #region ui
    public Text text_beginning;

    public Image image_child1;
    public Text text_child1_head;
    public Text text_child1_bottom;

    public Image image_child2;
    public Text text_child2_head;
    public Text text_child2_bottom;

    public Image image_pet;
    public Text text_pet_head;
    public Text text_pet_bottom;

    public Image image_wife;
    public Text text_wife_head;
    public Text text_wife_bottom;
    #endregion

    /// <summary>
    /// The playthrough counter increases on every enable while both purchase flags are 1, so
    /// showing the screen twice counts twice. GetInt without a default reads 0 for a missing key.
    /// </summary>
    private void OnEnable()
    {
        if (PlayerPrefs.GetInt("rev_wishes_my biggest wish_bought") ==1 && PlayerPrefs.GetInt("rev_love_happy ending_bought" ) ==1)
        {
            PlayerPrefs.SetInt("statistics_playthroughs", PlayerPrefs.GetInt("statistics_playthroughs", 0) + 1);
        }
        string myChild1 = PlayerPrefs.GetString("rev_love_child1name", "---");
        string myChild2 = PlayerPrefs.GetString("rev_love_child2name", "---");
        string myWife = PlayerPrefs.GetString("rev_love_wife", "---");
        string myAdoptionKind = PlayerPrefs.GetString("rev_love_adoptionKind", "---");

        // The adoption choice adds a phrase to exactly one of three texts: "child1" goes into the
        // first child's story, "child2" into the second's, and "you" into the wife paragraph. Any
        // other value adds nothing.
        string adopNameC1 = string.Empty;
        string adopNameC2 = string.Empty;
        string adopNameWife = string.Empty;

        if(myAdoptionKind == "child1")
        {
            adopNameC1 = " Also they adopted Warren.";
        }
        if (myAdoptionKind == "child2")
        {
            adopNameC2 = " and an adopted son named Warren";
        }
        if (myAdoptionKind == "you")
        {
            adopNameWife = ", also on your adopted son Warren";
        }

        text_beginning.text = "All I can say is, your family is awesome. You are blessed with your lovely wife " + myWife + " and your 2 childs " + myChild1 + " and " + myChild2 + ". You even have 3 grandchilds, can you believe that?";

        string child1musicalkind = PlayerPrefs.GetString("rev_love_child1music", "---");
        // Only "guitar" gains an article; any other stored value is inserted as it is.
        if (child1musicalkind == "guitar")
        {
            child1musicalkind = "a guitar";
        }

        // Any first-child name other than Luke takes the daughter branch, including the heading
        // and the sprite.
        if (myChild1 == "Luke")
        {
            text_child1_head.text = "Your son Luke";
            text_child1_bottom.text = "As a kid you got him " + child1musicalkind + " to support his musical talent. Today he is a" +
                " famous rockstar and tours the country together with his wife and their kids Chloe and Max." + adopNameC1;

            image_child1.sprite = helper.loadSprite("LoveIcons", "child1_boy_grownUp01");
        }
        else
        {
            text_child1_head.text = "Your daughter Lily";
            text_child1_bottom.text = "As a kid you got her " + child1musicalkind + " to support her musical talent. Today she is a" +
                " famous rockstar and tours the country together with her husband and their kids Chloe and Max." + adopNameC1;

            image_child1.sprite = helper.loadSprite("LoveIcons", "child1_girl_grownUp01");
        }

        string child2sport = PlayerPrefs.GetString("rev_love_child2sport", "---");
        // The item defaults to a baseball glove and only "football" replaces it, while child2sport
        // itself is inserted unchanged.
        string child2sportGlove = "baseball glove";
        if(child2sport == "football")
        {
            child2sportGlove = "football";
        }

        // Any second-child name other than Leo takes the daughter branch.
        if (myChild2 == "Leo")
        {
            text_child2_head.text = "Your son Leo";
            text_child2_bottom.text = "You soon noticed that he's the sporty one. The " + child2sportGlove + " was the beginning of his sports career. Today he is married" +
                " and has a daughter named Rachel" + adopNameC2 + ". Also he has a well payed job and is part of the national " + child2sport + " team.";

            image_child2.sprite = helper.loadSprite("LoveIcons", "child2_boy_grownUp01");
        }
        else
        {
            text_child2_head.text = "Your daughter Lea";
            text_child2_bottom.text = "You soon noticed that she's the sporty one. The " + child2sportGlove + " was the beginning of her sports career. Today she is married" +
                " and has a daughter named Rachel" + adopNameC2 + ". Also she has a well payed job and is part of the national " + child2sport + " team.";

            image_child2.sprite = helper.loadSprite("LoveIcons", "child2_girl_grownUp01");
        }

        string myPetKind = PlayerPrefs.GetString("rev_love_pet1","---");
        string myPetName = string.Empty;
        // Holds a sprite key: it is chosen by pet kind here and reassigned for the wife below.
        string hwName = string.Empty;
        if (myPetKind == "dog")
        {
            myPetName = "Bark Twain";
            hwName = "getADog01";
        }
        if (myPetKind == "cat")
        {
            myPetName = "Katy Purry";
            hwName = "getACat01";
        }
        if (myPetKind == "pig")
        {
            myPetName = "Kevin Bacon";
            hwName = "getAPig01";
        }
        text_pet_head.text = "Your pets " + myPetName + " and Feather Graham";
        text_pet_bottom.text = "Your " + myPetKind + " " + myPetName + " is a beloved part of your family and brings joy every day. Maybe quite old by now but" +
            " still vitally alive. After being fully recovered your bird Feather Graham flew back to her family. Her hatchlings still come visit you regularly.";

        image_pet.sprite = helper.loadSprite("LoveIcons", hwName);

        // For the three known names, the sprite key follows the wife's name.
        if (myWife == "Anna")
        {
            hwName = "dateWithAnna01";
        }
        if (myWife == "Betty")
        {
            hwName = "dateWithBetty01";
        }
        if (myWife == "Claire")
        {
            hwName = "dateWithClaire01";
        }
        text_wife_head.text = "Your wife " + myWife;
        text_wife_bottom.text = "You and your wife " + myWife + " love each other as much now as the first day you met. Today she is a very successful writer" +
            " and uses every free moment for gardening. You both are very proud on your childs " + myChild1 + " and " + myChild2 + adopNameWife + ".";
        image_wife.sprite = helper.loadSprite("LoveIcons", hwName);
    }
}
