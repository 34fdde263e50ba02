/*
 * Display titles of achievements and leaderboards as Title_Case string constants; most of them
 * have a lower-case key of the same name in EM_GPGSIds. Field names drop the title's punctuation
 * and spaces: "Want to move? " becomes Achievement_Want_to_move, and "Jam-packed House " becomes
 * Achievement_Jampacked_House. Most values end with a space and some do not, so any exact
 * comparison must use these constants rather than retyped or trimmed text. Being const, each value
 * is compiled into the code that reads it, and a change needs a rebuild of every user.
 */
namespace EasyMobile
{
  public static class EM_GameServicesConstants
  {
    /// <summary>
    /// Like most titles here, the value ends with a space, so a trimmed string will not equal it.
    /// </summary>
    public const string Achievement_Idle_City_Triumphant = "Idle City Triumphant ";
    public const string Achievement_Turbo_Charger_Extended = "Turbo Charger Extended ";
    public const string Achievement_Harlie_Charper = "Harlie Charper ";
    public const string Achievement_Crowded_House = "Crowded House ";
    /// <summary>
    /// The mode leaderboards have no trailing space; the double underscore in the name stands for "
    /// - " in the title.
    /// </summary>
    public const string Leaderboard_Tallest_Skyscrapers__Time_It_Mode = "Tallest Skyscrapers - Time It Mode";
    public const string Achievement_Into_Space = "Into Space ";
    public const string Achievement_Decillion_Dollar_Darling = "Decillion Dollar Darling ";
    public const string Achievement_Booming_City = "Booming City ";
    /// <summary>
    /// EM_GPGSIds has no key named christmas_presents, so this title has no same-named key there.
    /// </summary>
    public const string Leaderboard_Christmas_Presents = "Christmas Presents";
    /// <summary>
    /// The hyphen is dropped in the name but kept in the value, so the name cannot be turned back
    /// into the title by swapping underscores for spaces.
    /// </summary>
    public const string Achievement_Jampacked_House = "Jam-packed House ";
    public const string Leaderboard_Resolved_Tasks = "Resolved Tasks ";
    public const string Achievement_Set_the_Sails = "Set the Sails ";
    public const string Achievement_Almost_Have_It_All = "Almost Have It All ";
    /// <summary>
    /// The question mark is kept in the value, followed by the usual trailing space; the name
    /// leaves it out.
    /// </summary>
    public const string Achievement_Want_to_move = "Want to move? ";
    public const string Achievement_We_are_the_Borg = "We are the Borg! ";
    public const string Achievement_You_did_it = "You did it! ";
    public const string Achievement_Avenger_in_Red = "Avenger in Red ";
    public const string Achievement_City_Creator = "City Creator ";
    public const string Achievement_Efficient_Producer = "Efficient Producer ";
    public const string Achievement_Look_at_her_Smile = "Look at her Smile ";
    public const string Achievement_What_time_is_it = "What time is it? ";
    /// <summary>
    /// Unlike most achievement titles here, this one has no trailing space.
    /// </summary>
    public const string Achievement_Deep_down_the_Ocean = "Deep down the Ocean";
    public const string Achievement_Pile_it_up = "Pile it up! ";
    public const string Achievement_Above_The_Clouds = "Above The Clouds ";
    public const string Achievement_50_Years = "50 Years ";
    public const string Achievement_Coin_Expert = "Coin Expert ";
    public const string Achievement_Base_Charger = "Base Charger ";
    public const string Achievement_Hole_in_One = "Hole in One ";
    public const string Achievement_Multitasker = "Multitasker ";
    public const string Achievement_Mastered_the_Challenge = "Mastered the Challenge ";
    public const string Achievement_In_Style = "In Style ";
    public const string Achievement_Jam_Session = "Jam Session ";
    public const string Achievement_Admired_Scholar = "Admired Scholar ";
    public const string Leaderboard_Tallest_Skyscrapers__Tactics_Mode = "Tallest Skyscrapers - Tactics Mode";
    public const string Achievement_Wisenheimer = "Wisenheimer ";
    public const string Achievement_Get_the_Coin_Rolling = "Get the Coin Rolling ";
    public const string Achievement_On_Rails = "On Rails ";
    public const string Achievement_Renovation_Master = "Renovation Master ";
    public const string Achievement_Floor_Charger = "Floor Charger ";
    public const string Achievement_Turbo_Charger_Unlimited = "Turbo Charger Unlimited ";
    public const string Achievement_Quite_High = "Quite High ";
    /// <summary>
    /// No trailing space, unlike "Scared Birds " further down, though both are leaderboard titles.
    /// </summary>
    public const string Leaderboard_Squashed_Pumpkins = "Squashed Pumpkins";
    public const string Achievement_Bavarian_Tradition = "Bavarian Tradition ";
    public const string Achievement_Life_Is_Strange = "Life Is Strange ";
    public const string Achievement_Reached_the_Ground = "Reached the Ground ";
    public const string Achievement_Round_and_Round = "Round and Round ";
    public const string Achievement_Wise_Guy = "Wise Guy ";
    public const string Achievement_Accurate_Worker = "Accurate Worker ";
    /// <summary>
    /// The commas in the value are absent from the name, so "More, More, More " maps to
    /// More_More_More.
    /// </summary>
    public const string Achievement_More_More_More = "More, More, More ";
    public const string Achievement_Pure_Gold = "Pure Gold ";
    public const string Achievement_The_More_The_Better = "The More, The Better ";
    public const string Achievement_Ten_in_a_Row = "Ten in a Row ";
    public const string Achievement_Vigintillion_Dollar_Valentine = "Vigintillion Dollar Valentine ";
    public const string Achievement_Bronze_Silver_Gold = "Bronze, Silver, Gold ";
    /// <summary>
    /// EM_GameServiceConstants instead has Achievement_Proud_Father with "Proud Father", which is a
    /// different string from this one.
    /// </summary>
    public const string Achievement_Proud_Dad = "Proud Dad ";
    /// <summary>
    /// Another title without the trailing space.
    /// </summary>
    public const string Achievement_Call_me_Janine = "Call me Janine";
    public const string Achievement_Took_the_Challenge = "Took the Challenge ";
    public const string Achievement_My_Biggest_Wish = "My Biggest Wish ";
    public const string Achievement_Centillion_Dollar_Cherry = "Centillion Dollar Cherry ";
    public const string Achievement_Five_in_a_Row = "Five in a Row ";
    public const string Achievement_First_Contact = "First Contact ";
    /// <summary>
    /// EM_GameServiceConstants has a field with the same name whose value "Just Married" has no
    /// trailing space, so the two constants are not equal strings.
    /// </summary>
    public const string Achievement_Just_Married = "Just Married ";
    /// <summary>
    /// The dash in this value is an en dash, not an ASCII hyphen, and the value ends with a space;
    /// a match must use the same characters.
    /// </summary>
    public const string Leaderboard_The_Very_Top__Level_of_Floor_10 = "The Very Top – Level of Floor 10 ";
    public const string Achievement_Fullest_House = "Fullest House ";
    public const string Achievement_Metropolis = "Metropolis ";
    public const string Achievement_Enjoy_the_View = "Enjoy the View ";
    public const string Achievement_Ice_Ice_Baby = "Ice Ice Baby ";
    public const string Achievement_Ambitious_Student = "Ambitious Student ";
    public const string Achievement_Black_Belt = "Black Belt ";
    public const string Achievement_Sky_Tower_Deluxe = "Sky Tower Deluxe ";
    /// <summary>
    /// Same name and same value as EM_GameServiceConstants.Leaderboard_Tallest_Skyscrapers, with no
    /// trailing space, so the two compare equal.
    /// </summary>
    public const string Leaderboard_Tallest_Skyscrapers = "Tallest Skyscrapers";
    public const string Achievement_Sky_Tower = "Sky Tower ";
    public const string Achievement_Full_House = "Full House ";
    public const string Achievement_Stack_Master = "Stack Master ";
    public const string Achievement_Turbo_Charger = "Turbo Charger ";
    public const string Achievement_City_Builder = "City Builder ";
    public const string Achievement_The_Pulitzer = "The Pulitzer ";
    public const string Achievement_Wellfilled_House = "Well-filled House ";
    public const string Achievement_City_Master = "City Master ";
    public const string Achievement_Idle_City_Tycoon = "Idle City Tycoon ";
    /// <summary>
    /// "Know-it-all " becomes Knowitall, with both hyphens removed from the name.
    /// </summary>
    public const string Achievement_Knowitall = "Know-it-all ";
    public const string Achievement_Too_Much_Is_Not_Enough = "Too Much Is Not Enough ";
    public const string Achievement_Shake_it = "Shake it! ";
    public const string Leaderboard_Tallest_Skyscrapers__Lucky_Mode = "Tallest Skyscrapers - Lucky Mode";
    public const string Achievement_Extremely_wellfilled_House = "Extremely well-filled House ";
    public const string Achievement_Artificial_Housekeeper = "Artificial Housekeeper ";
    public const string Achievement_Lively_House = "Lively House ";
    public const string Achievement_A_Loyal_Companion = "A Loyal Companion ";
    public const string Achievement_May_the_4th = "May the 4th ";
    public const string Achievement_Impressive_Living_Comfort = "Impressive Living Comfort ";
    public const string Achievement_City_Architect = "City Architect ";
    public const string Achievement_Million_Dollar_Baby = "Million Dollar Baby ";
    public const string Achievement_One_Of_Them = "One Of Them ";
    public const string Achievement_Growing_Town = "Growing Town ";
    public const string Achievement_Taskmaster = "Taskmaster ";
    public const string Achievement_Spin_it = "Spin it! ";
    public const string Achievement_City_Specialist = "City Specialist ";
    public const string Achievement_Tap_Tap_Birds = "Tap Tap Birds ";
    public const string Achievement_Torchbearer = "Torchbearer ";
    public const string Achievement_Warmhearted = "Warm-hearted ";
    /// <summary>
    /// Uses an en dash and a trailing space, like the Floor 10 title above.
    /// </summary>
    public const string Leaderboard_The_Very_Bottom__Level_of_Base_10 = "The Very Bottom – Level of Base 10 ";
    public const string Achievement_Feather_Grayham = "Feather Grayham ";
    public const string Achievement_One_Small_Step = "One Small Step ";
    public const string Achievement_Music_in_the_Air = "Music in the Air ";
    public const string Achievement_Architectural_Perfection = "Architectural Perfection ";
    /// <summary>
    /// The name keeps the lower-case "atom" from the title and drops the exclamation mark.
    /// </summary>
    public const string Achievement_Up_and_atom = "Up and atom! ";
    public const string Achievement_Rich_Uncle = "Rich Uncle ";
    public const string Achievement_Scarecrow = "Scarecrow ";
    public const string Achievement_Lucky_Seven = "Lucky Seven ";
    public const string Achievement_Legen_Dary = "Legen Dary ";
    public const string Achievement_How_is_this_even_possible = "How is this even possible? ";
    public const string Achievement_City_Talent = "City Talent ";
    public const string Achievement_City_Expert = "City Expert ";
    public const string Achievement_Perfectionist = "Perfectionist ";
    public const string Achievement_Art_of_Construction = "Art of Construction ";
    public const string Achievement_The_Dark_Knight = "The Dark Knight ";
    public const string Achievement_Fuller_House = "Fuller House ";
    public const string Achievement_Quadragintillion_Dollar_Queen = "Quadragintillion Dollar Queen ";
    public const string Achievement_Scare_Them_All = "Scare Them All ";
    public const string Achievement_Matchmaker = "Matchmaker ";
    public const string Achievement_Welldeserved_Champion = "Well-deserved Champion ";
    public const string Achievement_Break_it = "Break it! ";
    public const string Achievement_Blueprint_Enthusiast = "Blueprint Enthusiast ";
    public const string Achievement_Blueprint_Connoisseur = "Blueprint Connoisseur ";
    public const string Achievement_James_Bond_Alike = "James Bond Alike ";
    public const string Achievement_Bird_Whisperer = "Bird Whisperer ";
    public const string Achievement_Reached_the_Top = "Reached the Top ";
    public const string Achievement_Brick_by_Brick = "Brick by Brick ";
    public const string Achievement_Life_is_Good = "Life is Good ";
    public const string Achievement_Miracle_of_Nature = "Miracle of Nature ";
    public const string Achievement_Blueprint_Collector = "Blueprint Collector ";
    /// <summary>
    /// The last of the four mode leaderboards; like the others it has no trailing space.
    /// </summary>
    public const string Leaderboard_Tallest_Skyscrapers__Hold_It_Mode = "Tallest Skyscrapers - Hold It Mode";
    public const string Achievement_Three_in_a_Row = "Three in a Row ";
    public const string Achievement_Eager_Freshman = "Eager Freshman ";
    public const string Achievement_Smartpants = "Smartpants ";
    public const string Achievement_Hello_Grandpa = "Hello Grandpa ";
    public const string Achievement_A_Happy_Ending = "A Happy Ending ";
    public const string Achievement_A_Full_Dozen = "A Full Dozen ";
    public const string Achievement_A_Good_Start = "A Good Start ";
    /// <summary>
    /// Unlike the mode leaderboards, this leaderboard title ends with a space.
    /// </summary>
    public const string Leaderboard_Scared_Birds = "Scared Birds ";
  }
}
