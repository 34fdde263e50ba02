/*
 * Passes game events to EasyMobile GameServices. Other game code calls these methods with scores,
 * counts or item names, and each method maps them to a named leaderboard or achievement and
 * reports it. Count-based achievements keep a counter in a field. The counter is loaded lazily
 * from PlayerPrefs whenever it reads 0, then either unlocks at fixed thresholds or reports a
 * percentage of a target. Staged achievements store a stage number in PlayerPrefs, so each tier
 * advances once and the lower tiers are re-sent with it. Cloud saves follow an
 * open-then-read-or-write order, with UTF-8 helpers converting between text and bytes.
 */
using System;
using System.Collections;
using UnityEngine;
using EasyMobile;

/// <summary>
/// Unity component whose methods mostly log and reach other managers through the helper field, so
/// helper must be assigned before those methods are called.
/// </summary>
public class GoogleManager : MonoBehaviour {
	/// <summary>
	/// Cached counters for the count and streak achievements. A value of 0 doubles as "not yet
	/// loaded", so each method reloads its counter from PlayerPrefs whenever it is 0 before
	/// updating it.
	/// </summary>
	private int ach_build_height;
	private int ach_build_count;
	private int ach_build_row50;
	private int ach_build_row100;
	private int ach_build_row150;
	private int ach_build_row200;
	private int ach_belongings_count;
    /// <summary>
    /// Stage numbers for the staged money, citizen and high-society achievements. 0 means not
    /// loaded, 1 is the starting stage (the PlayerPrefs default), and each tier passed raises the
    /// stage by one.
    /// </summary>
    public int ach_money;
    public int ach_citizens;
    public int ach_high_society;
    private int ach_task_success;
    private int ach_task_success100;
	private int ach_task_success_row;
    public int ach_knowhow;
    private int ach_blue_maxed;
    private int ach_blue_unlocked;
    private int ach_blue_studied;
    private int ach_wheel;
    private int ach_shuffel;
    private int ach_birds_scare;

	public bool bird_clicked;
	public bool floor10_upgraded;
	public bool base10_upgraded;
	public bool build_stacks;
	public bool belongings_bought;
	public bool pumpkin_clicked;
	public bool speedups_clicked;
	public bool present_clicked;
	/// <summary>
	/// Shared route to the counter, data, canvas and dialog managers and to the debug print used by
	/// most methods here.
	/// </summary>
	public Helper2 helper;

    /// <summary>
    /// Set by OpenSavedGameCallback only when opening succeeds; it keeps its previous value after a
    /// failed open.
    /// </summary>
    public SavedGame mySavedGame;
    /// <summary>
    /// Filled later by the ReadSavedGame callback with the decoded save text. It stays at its
    /// previous value until a read that returns data completes.
    /// </summary>
    public string stringLoaded = string.Empty;




    void Start () {
	}

    /// <summary>
    /// These subscriptions are paired with the removals in OnDisable, so re-enabling the component
    /// does not add the same handlers twice.
    /// </summary>
    void OnEnable() {
        GameServices.UserLoginSucceeded += OnUserLoginSucceeded;
        GameServices.UserLoginFailed += OnUserLoginFailed;
    }
	
    void OnDisable() {
        GameServices.UserLoginSucceeded -= OnUserLoginSucceeded;
        GameServices.UserLoginFailed -= OnUserLoginFailed;
    }

    /// <summary>
    /// Successful login is only logged; no leaderboard or saved-game work is started from here.
    /// </summary>
    void OnUserLoginSucceeded() {
		helper.addDebugPrint("User logged in successfully.");
    }


    void OnUserLoginFailed() {
		helper.addDebugPrint("User login failed.");
    }


	/// <summary>
	/// Maps a score kind to a leaderboard name and reports the score there; an unrecognised kind
	/// reports nothing. The names are passed exactly as written, trailing spaces included, so any
	/// edit must keep them character for character.
	/// </summary>
	public void leaderboard_setScore(string kind, int score) {
		helper.addDebugPrint("leaderboard_setScore: "+kind+" / "+score);
        // The five tower kinds correspond to the boards opened by showLeaderboard_skyscrapers,
        // which uses the same names and must stay in step with them.
        if (kind == "tower") {
            GameServices.ReportScore(score, "Tallest Skyscrapers");
        } else if (kind == "tower_hold") {
            GameServices.ReportScore(score, "Tallest Skyscrapers - Hold It Mode");
        } else if (kind == "tower_time") {
            GameServices.ReportScore(score, "Tallest Skyscrapers - Time It Mode");
        } else if (kind == "tower_tactics") {
            GameServices.ReportScore(score, "Tallest Skyscrapers - Tactics Mode");
        } else if (kind == "tower_lucky") {
            GameServices.ReportScore(score, "Tallest Skyscrapers - Lucky Mode");
        } else if (kind == "floor") {
            GameServices.ReportScore(score, "The Very Top – Level of Floor 10 ");
        } else if (kind == "base") {
            GameServices.ReportScore(score, "The Very Bottom – Level of Base 10 ");
        } else if (kind == "birds") {
            GameServices.ReportScore(score, "Scared Birds ");
        } else if (kind == "tasks") {
            GameServices.ReportScore(score, "Resolved Tasks ");
        } else if (kind == "pumpkins") {
            GameServices.ReportScore(score, "Squashed Pumpkins");
        } else if (kind == "presents") {
            GameServices.ReportScore(score, "Christmas Presents");
        }
	}




	/// <summary>
	/// Each check is independent, so one call unlocks every height tier at or below the score. For
	/// example, 160 unlocks the 50, 100 and 150 tiers. Already reached tiers are sent again on
	/// every later call.
	/// </summary>
	public void achievement_build_height(int score) {
		helper.addDebugPrint("achievement_build_height: "+score);
        if (score >= 50) {
            GameServices.UnlockAchievement("Pile it up! ");
        }
        if (score >= 100) {
            GameServices.UnlockAchievement("Brick by Brick ");
        }
        if (score >= 150) {
            GameServices.UnlockAchievement("Quite High ");
		}
        if (score >= 200) {
            GameServices.UnlockAchievement("Enjoy the View ");
        }
        if (score >= 250) {
            GameServices.UnlockAchievement("Stack Master ");
        }
	}


    /// <summary>
    /// Adds one build to a running total, seeded on the first call from the manual and blueprint
    /// build statistics, and reports that total against each target as a percentage. The total is
    /// not saved here, so whenever the field is 0 it is rebuilt from those two statistics.
    /// </summary>
    public void achievement_build_count() {
        if (ach_build_count == 0)
            ach_build_count = PlayerPrefs.GetInt("statistics_buildingManually", 0) + PlayerPrefs.GetInt("statistics_buildingBlueprint", 0);
        ach_build_count++;
		helper.addDebugPrint("achievement_build_count: "+ach_build_count);
        // Example: 30 builds give 60 for the 50-build target, 12 for 250 and 3 for 1000. The int
        // cast truncates, and values above 100 are passed on unchanged.
        helper.addDebugPrint("----50: "+ (int)(((float)ach_build_count * 100f) / 50f));
		helper.addDebugPrint("----250: "+ (int)(((float)ach_build_count * 100f) / 250f));
		helper.addDebugPrint("----1000: "+ (int)(((float)ach_build_count * 100f) / 1000f));
        GameServices.ReportAchievementProgress("Growing Town ", (int)(((float)ach_build_count * 100f) / 50f));
        GameServices.ReportAchievementProgress("Booming City ", (int)(((float)ach_build_count * 100f) / 250f));
        GameServices.ReportAchievementProgress("Metropolis ", (int)(((float)ach_build_count * 100f) / 1000f));
	}


	/// <summary>
	/// Tracks four separate streaks of results at or above 50, 100, 150 and 200. A score extends
	/// every streak whose threshold it meets and resets the rest to 0. For example, 120 increments
	/// the 50 and 100 streaks and resets the 150 and 200 streaks.
	/// </summary>
	public void achievement_build_row(int score) {
        if (score >= 50) {
			// Reloads from PlayerPrefs when the field is 0. After a reset the stored value is also
			// 0, so field and storage agree.
			if (ach_build_row50 == 0)
				ach_build_row50 = PlayerPrefs.GetInt("ach_build_row50", 0);
			// Counting stops at 10, so the unlocks at 3 and 10 each fire once per streak. A streak
			// held at 10 stays there until a lower score resets it.
			if (ach_build_row50 < 10) {
				ach_build_row50++;
                PlayerPrefs.SetInt("ach_build_row50", ach_build_row50);
				helper.addDebugPrint("achievement_build_row50: "+ach_build_row50);
                if (ach_build_row50 == 3) {
                    GameServices.UnlockAchievement("City Builder ");
                }
                if (ach_build_row50 == 10) {
                    GameServices.UnlockAchievement("City Talent ");
				}
			}
        } else {
			// The reset is saved immediately, so restarting the game does not resume a broken
			// streak.
			ach_build_row50 = 0;
            PlayerPrefs.SetInt("ach_build_row50", ach_build_row50);
        }


		if (score >= 100) {
            if (ach_build_row100 == 0)
                ach_build_row100 = PlayerPrefs.GetInt("ach_build_row100", 0);
            if (ach_build_row100 < 10) {
				ach_build_row100++;
                PlayerPrefs.SetInt("ach_build_row100", ach_build_row100);
				helper.addDebugPrint("achievement_build_row100: "+ach_build_row100);
                if (ach_build_row100 == 3) {
                    GameServices.UnlockAchievement("City Creator ");
                }
                if (ach_build_row100 == 10) {
                    GameServices.UnlockAchievement("City Specialist ");
                }
            }
		} else {
			ach_build_row100 = 0;
            PlayerPrefs.SetInt("ach_build_row100", ach_build_row100);
		}

		if (score >= 150) {
            if (ach_build_row150 == 0)
                ach_build_row150 = PlayerPrefs.GetInt("ach_build_row150", 0);
            if (ach_build_row150 < 10) {
				ach_build_row150++;
                PlayerPrefs.SetInt("ach_build_row150", ach_build_row150);
				helper.addDebugPrint("achievement_build_row150: "+ach_build_row150);
                if (ach_build_row150 == 3) {
                    GameServices.UnlockAchievement("City Architect ");
                }
                if (ach_build_row150 == 10) {
                    GameServices.UnlockAchievement("City Expert ");
                }
            }
		} else {
			ach_build_row150 = 0;
            PlayerPrefs.SetInt("ach_build_row150", ach_build_row150);
		}

		if (score >= 200) {
            if (ach_build_row200 == 0)
                ach_build_row200 = PlayerPrefs.GetInt("ach_build_row200", 0);
			if (ach_build_row200 < 10) {
				ach_build_row200++;
                PlayerPrefs.SetInt("ach_build_row200", ach_build_row200);
				helper.addDebugPrint("achievement_build_row200: "+ach_build_row200);
                // The 200 streak has only the ten-in-a-row unlock, with no three-in-a-row tier.
                if (ach_build_row200 == 10) {
                    GameServices.UnlockAchievement("City Master ");
				}
			}
		} else {
            ach_build_row200 = 0;
            PlayerPrefs.SetInt("ach_build_row200", ach_build_row200);
		}
	}


	/// <summary>
	/// Independent checks unlock every dozen tier reached; a count of 30 unlocks the 12 and 24
	/// tiers.
	/// </summary>
	public void achievement_build_stack(int count) {
		helper.addDebugPrint("achievement_build_stack: "+count);
        if (count >= 12) {
            GameServices.UnlockAchievement("A Full Dozen ");
        }
        if (count >= 24) {
            GameServices.UnlockAchievement("Accurate Worker ");
        }
        if (count >= 36) {
            GameServices.UnlockAchievement("Art of Construction ");
        }
        if (count >= 48) {
            GameServices.UnlockAchievement("Perfectionist ");
        }
	}


	/// <summary>
	/// Unlocks the achievement tied to a purchased item. Items are matched by exact name under the
	/// wishes kind, and by exact name, prefix or suffix under the love kind. Names that are not
	/// listed unlock nothing.
	/// </summary>
	public void achievement_belongings(string kind, string name) {
		helper.addDebugPrint("achievement_belongings: "+name);
		if (kind == "wishes") {
            if (name == "Wooden Raft") {
                GameServices.UnlockAchievement("Set the Sails ");
            } else if (name == "Stylish Bow Tie") {
                GameServices.UnlockAchievement("In Style ");
            } else if (name == "Original Star Wars Prop") {
                GameServices.UnlockAchievement("May the 4th ");
            } else if (name == "Electric Guitar") {
                GameServices.UnlockAchievement("Jam Session ");
            } else if (name == "Logistics Truck") {
                GameServices.UnlockAchievement("Want to move? ");
            } else if (name == "Karate Championship Sponsorship") {
                GameServices.UnlockAchievement("Black Belt ");
            } else if (name == "Hot-air Balloon") {
                GameServices.UnlockAchievement("Above The Clouds ");
            } else if (name == "Brussel Atomium") {
                GameServices.UnlockAchievement("Up and atom! ");
            } else if (name == "Golden Pocket Watch") {
                GameServices.UnlockAchievement("What time is it? ");
            } else if (name == "Big Lasertag Arena") {
                GameServices.UnlockAchievement("Legen Dary ");
            } else if (name == "Swimming Pool") {
                GameServices.UnlockAchievement("Life is Good ");
            } else if (name == "Greenland Igloo") {
                GameServices.UnlockAchievement("Ice Ice Baby ");
            } else if (name == "Demolition Tool") {
                GameServices.UnlockAchievement("Break it! ");
            } else if (name == "Private Golf Place") {
                GameServices.UnlockAchievement("Hole in One ");
            } else if (name == "Hightech Flying Carpet") {
                GameServices.UnlockAchievement("How is this even possible? ");
            } else if (name == "Personalized Bullion") {
                GameServices.UnlockAchievement("Pure Gold ");
            } else if (name == "Malibu Beach Villa") {
                GameServices.UnlockAchievement("Harlie Charper ");
            } else if (name == "Aston Martin X") {
                GameServices.UnlockAchievement("James Bond Alike ");
            } else if (name == "Submarine") {
                GameServices.UnlockAchievement("Deep down the Ocean");
            } else if (name == "Bavarian Lederhosen") {
                GameServices.UnlockAchievement("Bavarian Tradition ");
            } else if (name == "Ariane 5 Rocket") {
                GameServices.UnlockAchievement("Into Space ");
            } else if (name == "Manned Moon Mission") {
                GameServices.UnlockAchievement("One Small Step ");
            } else if (name == "Iron Man Suit") {
                GameServices.UnlockAchievement("Avenger in Red ");
            } else if (name == "Android Housekeeper") {
                GameServices.UnlockAchievement("Artificial Housekeeper ");
            } else if (name == "Batmobile") {
                GameServices.UnlockAchievement("The Dark Knight ");
            } else if (name == "Olympic Games Sponsorship") {
                GameServices.UnlockAchievement("Bronze, Silver, Gold ");
            } else if (name == "Original Mona Lisa") {
                GameServices.UnlockAchievement("Look at her Smile ");
            } else if (name == "Alien Contact") {
                GameServices.UnlockAchievement("First Contact ");
            } else if (name == "Borg Cube") {
                GameServices.UnlockAchievement("We are the Borg! ");
            } else if (name == "Grand Canyon") {
                GameServices.UnlockAchievement("Miracle of Nature ");
            } else if (name == "My Biggest Wish") {
                // The final wish also tries the completion achievement, which checks its own
                // PlayerPrefs flags before unlocking.
                GameServices.UnlockAchievement("My Biggest Wish ");
                achievement_game_completed();
            }

		} if (kind == "love") {
            if (name == "Friendship with Miss Melnitz") {
                GameServices.UnlockAchievement("Call me Janine");
            } else if (name.StartsWith("Marry")) {
                GameServices.UnlockAchievement("Just Married ");
            } else if (name.StartsWith("Birth of first child")) {
                GameServices.UnlockAchievement("Proud Dad ");
            } else if (name.StartsWith("Get a")) {
                GameServices.UnlockAchievement("A Loyal Companion ");
            } else if (name == "Janine and Egon forever") {
                GameServices.UnlockAchievement("Matchmaker ");
            } else if (name == "The wounded bird") {
                GameServices.UnlockAchievement("Feather Grayham ");
            } else if (name == "Birth of first grandchild") {
                GameServices.UnlockAchievement("Hello Grandpa ");
            } else if (name.StartsWith("Golden wedding")) {
                GameServices.UnlockAchievement("50 Years ");
            } else if (name == "Birth of third grandchild") {
                GameServices.UnlockAchievement("Life Is Strange ");
            } else if (name.StartsWith("Complete your family")) {
                GameServices.UnlockAchievement("Warm-hearted ");
            } else if (name.EndsWith("becomes famous")) {
                GameServices.UnlockAchievement("Music in the Air ");
            } else if (name.EndsWith("endgame")) {
                GameServices.UnlockAchievement("Well-deserved Champion ");
            } else if (name == "Lynn gets a baby") {
                GameServices.UnlockAchievement("Rich Uncle ");
            } else if (name.StartsWith("Pulitzer")) {
                GameServices.UnlockAchievement("The Pulitzer ");
            } else if (name == "Family train trip") {
                GameServices.UnlockAchievement("On Rails ");
            } else if (name == "Statue of Liberty") {
                GameServices.UnlockAchievement("Torchbearer ");
            } else if (name == "Happy Ending") {
                GameServices.UnlockAchievement("A Happy Ending ");
                // Like the final wish, the happy ending tries the completion achievement, so the
                // unlock depends on both purchase flags being set.
                achievement_game_completed();
            }
		}
	}

	/// <summary>
	/// Reads the current wish count from the counter manager on each call instead of counting
	/// itself, then reports it against 100, 200, 300 and 400 belongings. For example, 150
	/// belongings give 150, 75, 50 and 37.
	/// </summary>
	public void achievement_belongings_count() {
        ach_belongings_count = helper.counterManager.cur_wishes;
		helper.addDebugPrint("achievement_belongings_count: "+ach_belongings_count);
        GameServices.ReportAchievementProgress("The More, The Better ", (int)(((float)ach_belongings_count * 100f) / 100f));
        GameServices.ReportAchievementProgress("Too Much Is Not Enough ", (int)(((float)ach_belongings_count * 100f) / 200f));
        GameServices.ReportAchievementProgress("More, More, More ", (int)(((float)ach_belongings_count * 100f) / 300f));
        GameServices.ReportAchievementProgress("Almost Have It All ", (int)(((float)ach_belongings_count * 100f) / 400f));
	}


	/// <summary>
	/// Advances a stored money stage from 1 to 6 as the balance passes 1e6, 1e33, 1e63, 1e123 and
	/// 1e303. Each new tier also re-sends every lower tier's unlock. The checks run in sequence, so
	/// one call can climb several stages: a balance of 1e40 at stage 1 moves to 2 and then to 3.
	/// </summary>
	public void achievement_money() {
		double balance = helper.dataManager.balance;
		// Stage 0 means not yet loaded. PlayerPrefs defaults to 1, the starting stage, and every
		// advance below is saved at once.
		if (ach_money == 0) {
			ach_money = PlayerPrefs.GetInt("ach_money", 1);
		}
        if (ach_money == 1 && balance > 1e6) {
            GameServices.UnlockAchievement("Million Dollar Baby ");
			ach_money = 2;
            PlayerPrefs.SetInt("ach_money", ach_money);
        }
		if (ach_money == 2 && balance > 1e33) {
            GameServices.UnlockAchievement("Decillion Dollar Darling ");
            GameServices.UnlockAchievement("Million Dollar Baby ");
			ach_money = 3;
            PlayerPrefs.SetInt("ach_money", ach_money);
        }
		if (ach_money == 3 && balance > 1e63) {
            GameServices.UnlockAchievement("Vigintillion Dollar Valentine ");
            GameServices.UnlockAchievement("Decillion Dollar Darling ");
            GameServices.UnlockAchievement("Million Dollar Baby ");
			ach_money = 4;
            PlayerPrefs.SetInt("ach_money", ach_money);
        }
		if (ach_money == 4 && balance > 1e123) {
            GameServices.UnlockAchievement("Quadragintillion Dollar Queen ");
            GameServices.UnlockAchievement("Vigintillion Dollar Valentine ");
            GameServices.UnlockAchievement("Decillion Dollar Darling ");
            GameServices.UnlockAchievement("Million Dollar Baby ");
			ach_money = 5;
            PlayerPrefs.SetInt("ach_money", ach_money);
        }
		// 1e303 is close to the largest double. Stage 6 is the last, so nothing further is checked
		// once it is reached.
		if (ach_money == 5 && balance > 1e303) {
            GameServices.UnlockAchievement("Centillion Dollar Cherry ");
            GameServices.UnlockAchievement("Quadragintillion Dollar Queen ");
            GameServices.UnlockAchievement("Vigintillion Dollar Valentine ");
            GameServices.UnlockAchievement("Decillion Dollar Darling ");
            GameServices.UnlockAchievement("Million Dollar Baby ");
			ach_money = 6;
            PlayerPrefs.SetInt("ach_money", ach_money);
        }
	}


    /// <summary>
    /// Uses the same staged scheme as money, with the ladder chosen by the extreme-mode setting
    /// read on every call. The normal ladder has seven tiers from 1e5 to 1e33; the extreme ladder
    /// has three tiers at 1e6, 1e18 and 1e33.
    /// </summary>
    public void achievement_citizens(double count) {
        // Both ladders share the ach_citizens key and its stage numbers, so the stage reached in
        // one mode is where the other mode's ladder continues.
        bool mode = PlayerPrefs.GetInt("settings_extremeMode", 0) == 1;
        if (ach_citizens == 0)
            ach_citizens = PlayerPrefs.GetInt("ach_citizens", 1);
        if (!mode) {
            // Comparisons are strict: exactly 1e5 citizens does not unlock the first tier.
            if (ach_citizens == 1 && count > 1e5) {
                GameServices.UnlockAchievement("Lively House ");
				ach_citizens = 2;
                PlayerPrefs.SetInt("ach_citizens", ach_citizens);
            }
            if (ach_citizens == 2 && count > 1e6) {
                GameServices.UnlockAchievement("Well-filled House ");
                GameServices.UnlockAchievement("Lively House ");
				ach_citizens = 3;
                PlayerPrefs.SetInt("ach_citizens", ach_citizens);
            }
            if (ach_citizens == 3 && count > 1e12) {
                GameServices.UnlockAchievement("Full House ");
                GameServices.UnlockAchievement("Well-filled House ");
                GameServices.UnlockAchievement("Lively House ");
				ach_citizens = 4;
                PlayerPrefs.SetInt("ach_citizens", ach_citizens);
            }
            if (ach_citizens == 4 && count > 1e18) {
                GameServices.UnlockAchievement("Fuller House ");
                GameServices.UnlockAchievement("Full House ");
                GameServices.UnlockAchievement("Well-filled House ");
                GameServices.UnlockAchievement("Lively House ");
				ach_citizens = 5;
                PlayerPrefs.SetInt("ach_citizens", ach_citizens);
            }
            if (ach_citizens == 5 && count > 1e24) {
                GameServices.UnlockAchievement("Crowded House ");
                GameServices.UnlockAchievement("Fuller House ");
                GameServices.UnlockAchievement("Full House ");
                GameServices.UnlockAchievement("Well-filled House ");
                GameServices.UnlockAchievement("Lively House ");
				ach_citizens = 6;
                PlayerPrefs.SetInt("ach_citizens", ach_citizens);
            }
            if (ach_citizens == 6 && count > 1e30) {
                GameServices.UnlockAchievement("Jam-packed House ");
                GameServices.UnlockAchievement("Crowded House ");
                GameServices.UnlockAchievement("Fuller House ");
                GameServices.UnlockAchievement("Full House ");
                GameServices.UnlockAchievement("Well-filled House ");
                GameServices.UnlockAchievement("Lively House ");
				ach_citizens = 7;
                PlayerPrefs.SetInt("ach_citizens", ach_citizens);
            }
            if (ach_citizens == 7 && count > 1e33) {
                GameServices.UnlockAchievement("Sky Tower ");
                GameServices.UnlockAchievement("Jam-packed House ");
                GameServices.UnlockAchievement("Crowded House ");
                GameServices.UnlockAchievement("Fuller House ");
                GameServices.UnlockAchievement("Full House ");
                GameServices.UnlockAchievement("Well-filled House ");
                GameServices.UnlockAchievement("Lively House ");
				ach_citizens = 8;
                PlayerPrefs.SetInt("ach_citizens", ach_citizens);
            }
        } else {
            if (ach_citizens == 1 && count > 1e6) {
                GameServices.UnlockAchievement("Extremely well-filled House ");
                ach_citizens = 2;
                PlayerPrefs.SetInt("ach_citizens", ach_citizens);
            }
            if (ach_citizens == 2 && count > 1e18) {
                GameServices.UnlockAchievement("Fullest House ");
                GameServices.UnlockAchievement("Extremely well-filled House ");
                ach_citizens = 3;
                PlayerPrefs.SetInt("ach_citizens", ach_citizens);
            }
            if (ach_citizens == 3 && count > 1e33) {
                GameServices.UnlockAchievement("Sky Tower Deluxe ");
                GameServices.UnlockAchievement("Fullest House ");
                GameServices.UnlockAchievement("Extremely well-filled House ");
                ach_citizens = 4;
                PlayerPrefs.SetInt("ach_citizens", ach_citizens);
            }
        }
    }


    /// <summary>
    /// The floor and base kinds each unlock their own achievement; any other kind does nothing.
    /// </summary>
    public void achievement_reachedFloor10(string kind) {
		helper.addDebugPrint("achievement_reachedFloor10: "+kind);
        if (kind == "floor") {
            GameServices.UnlockAchievement("Reached the Top ");
        }
        if (kind == "base") {
            GameServices.UnlockAchievement("Reached the Ground ");
        }
    }


    /// <summary>
    /// Unlocks only on exact level matches, so each level must be reported as it is reached. A jump
    /// from 99 straight to 101 would skip the 100 achievement.
    /// </summary>
    public void achievement_reachedLevel(string kind, int level) {
		helper.addDebugPrint("achievement_reachedLevel: "+kind+" / "+level);
        if (kind == "floor") {
            if (level == 100) {
                GameServices.UnlockAchievement("A Good Start ");
            } else if (level == 1000) {
                GameServices.UnlockAchievement("Impressive Living Comfort ");
            } else if (level == 3333) {
                GameServices.UnlockAchievement("Renovation Master ");
            }
        }
        if (kind == "base") {
            if (level == 50) {
                GameServices.UnlockAchievement("Get the Coin Rolling ");
            } else if (level == 200) {
                GameServices.UnlockAchievement("Efficient Producer ");
            } else if (level == 700) {
                GameServices.UnlockAchievement("Coin Expert ");
            }
        }
    }


    /// <summary>
    /// A single-tier form of the staged scheme: stage 1 moves to 2, and is saved, once the count
    /// exceeds 1e6.
    /// </summary>
    public void achievement_highSociety(double count) {
		if (ach_high_society == 0) {
			ach_high_society = PlayerPrefs.GetInt("ach_high_society", 1);
		}
		if (ach_high_society == 1 && count > 1e6) {
            GameServices.UnlockAchievement("One Of Them ");
			ach_high_society = 2;
			PlayerPrefs.SetInt("ach_high_society", ach_high_society);
        }
    }



	/// <summary>
	/// Maps each turbo charger event name to one achievement; unknown kinds are ignored.
	/// </summary>
	public void achievement_turboCharger(string kind) {
		helper.addDebugPrint("achievement_turboCharger: "+kind);
        if (kind == "unlock") {
            GameServices.UnlockAchievement("Turbo Charger ");
        } else if (kind == "allBases") {
            GameServices.UnlockAchievement("Base Charger ");
        } else if (kind == "allFloors") {
            GameServices.UnlockAchievement("Floor Charger ");
        } else if (kind == "extended") {
            GameServices.UnlockAchievement("Turbo Charger Extended ");
        } else if (kind == "unlimited") {
            GameServices.UnlockAchievement("Turbo Charger Unlimited ");
        }
    }


	/// <summary>
	/// Counts every resolved task, saves after each increment, and reports against 25, 100 and 500
	/// tasks; 10 tasks give 40, 10 and 2. Fully successful tasks also advance a second saved
	/// counter, reported against 50 and 200.
	/// </summary>
	public void achievement_task_success(bool hundredPercent) {
		if (ach_task_success == 0)
			ach_task_success = PlayerPrefs.GetInt("ach_task_success", 0);
        ach_task_success++;
		PlayerPrefs.SetInt("ach_task_success",ach_task_success);
		helper.addDebugPrint("achievement_task_success: "+ach_task_success);
        GameServices.ReportAchievementProgress("You did it! ", (int)(((float)ach_task_success * 100f) / 25f));
        GameServices.ReportAchievementProgress("Multitasker ", (int)(((float)ach_task_success * 100f) / 100f));
        GameServices.ReportAchievementProgress("Taskmaster ", (int)(((float)ach_task_success * 100f) / 500f));
		if (hundredPercent) {
			if (ach_task_success100 == 0)
				ach_task_success100 = PlayerPrefs.GetInt("ach_task_success100", 0);				ach_task_success100++;
			PlayerPrefs.SetInt("ach_task_success100",ach_task_success100);
            GameServices.ReportAchievementProgress("Took the Challenge ", (int)(((float)ach_task_success100 * 100f) / 50f));
            GameServices.ReportAchievementProgress("Mastered the Challenge ", (int)(((float)ach_task_success100 * 100f) / 200f));
		}
	}


	/// <summary>
	/// Tracks consecutive successful tasks up to a cap of 10, with unlocks at 3, 5 and 10, and
	/// resets to 0 on a failure. The value is saved after every call, success or not.
	/// </summary>
	public void achievement_task_success_row(bool success) {
		if (ach_task_success_row == 0)
			ach_task_success_row = PlayerPrefs.GetInt("ach_task_success_row", 0);
		if (success) {
			if (ach_task_success_row < 10) {
				ach_task_success_row++;
				if (ach_task_success_row == 3) {
                    GameServices.UnlockAchievement("Three in a Row ");
                } if (ach_task_success_row == 5) {
                    GameServices.UnlockAchievement("Five in a Row ");
                } if (ach_task_success_row == 10) {
                    GameServices.UnlockAchievement("Ten in a Row ");
                }
            }
		} else {
			ach_task_success_row = 0;
		}
		PlayerPrefs.SetInt("ach_task_success_row",ach_task_success_row);
	}


    /// <summary>
    /// Because the checks are else-ifs, only the highest tier the value exceeds is unlocked. For
    /// example, 2e6 unlocks only the 1e6 tier, so lower tiers rely on earlier calls made with
    /// smaller values.
    /// </summary>
    public void achievement_blue_knowhow(double knowhow) {
        if (knowhow > 1e7) {
            GameServices.UnlockAchievement("Know-it-all ");
        } else if (knowhow > 5e6) {
            GameServices.UnlockAchievement("Wisenheimer ");
        } else if (knowhow > 1e6) {
            GameServices.UnlockAchievement("Smartpants ");
        } else if (knowhow > 1e5) {
            GameServices.UnlockAchievement("Wise Guy ");
        }
	}
	
	/// <summary>
	/// Guarded only by an in-memory flag, so the unlock is sent at most once per component lifetime
	/// and again after a restart.
	/// </summary>
	public void achievement_blue_maxed() {
		if (ach_blue_maxed == 0) {
            GameServices.UnlockAchievement("Architectural Perfection ");
            ach_blue_maxed = 1;
        }
	}

    /// <summary>
    /// Counts unlocked blueprints against 15, 30 and 60 and saves the total after reporting; 6
    /// blueprints give 40, 20 and 10.
    /// </summary>
    public void achievement_blue_unlocked() {
        if (ach_blue_unlocked == 0)
            ach_blue_unlocked = PlayerPrefs.GetInt("ach_blue_unlocked", 0);
        ach_blue_unlocked++;
        GameServices.ReportAchievementProgress("Blueprint Collector ", (int)(((float)ach_blue_unlocked * 100f) / 15f));
        GameServices.ReportAchievementProgress("Blueprint Enthusiast ", (int)(((float)ach_blue_unlocked * 100f) / 30f));
        GameServices.ReportAchievementProgress("Blueprint Connoisseur ", (int)(((float)ach_blue_unlocked * 100f) / 60f));
		PlayerPrefs.SetInt("ach_blue_unlocked",ach_blue_unlocked);
	}

	/// <summary>
	/// Counts studied blueprints against 10, 25 and 50, saves the total, then passes it to the
	/// outfit dialog so that dialog can apply its own reward thresholds.
	/// </summary>
	public void achievement_blue_studied() {
        if (ach_blue_studied == 0)
            ach_blue_studied = PlayerPrefs.GetInt("ach_blue_studied", 0);
        ach_blue_studied++;
        GameServices.ReportAchievementProgress("Eager Freshman ", (int)(((float)ach_blue_studied * 100f) / 10f));
        GameServices.ReportAchievementProgress("Ambitious Student ", (int)(((float)ach_blue_studied * 100f) / 25f));
        GameServices.ReportAchievementProgress("Admired Scholar ", (int)(((float)ach_blue_studied * 100f) / 50f));
        PlayerPrefs.SetInt("ach_blue_studied", ach_blue_studied);
		helper.addDebugPrint("achievement_blue_studied: "+ach_blue_studied);
		helper.dialogOutfit.checkForReward("smart", ach_blue_studied);
	}

    /// <summary>
    /// Seeds from the spin statistic, adds one and reports against 7, 77 and 777. For example, 3
    /// spins give 42, 3 and 0. The count is not saved here, so a reload depends on that statistic.
    /// </summary>
    public void achievement_wheel() {
        if (ach_wheel == 0)
            ach_wheel = PlayerPrefs.GetInt("statistics_spins", 0);
        ach_wheel++;
        GameServices.ReportAchievementProgress("Spin it! ", (int)(((float)ach_wheel * 100f) / 7f));
        GameServices.ReportAchievementProgress("Round and Round ", (int)(((float)ach_wheel * 100f) / 77f));
        GameServices.ReportAchievementProgress("Lucky Seven ", (int)(((float)ach_wheel * 100f) / 777f));
        helper.addDebugPrint("achievement_wheel: " + ach_wheel);
    }

    /// <summary>
    /// Uses an in-memory flag, so the unlock is sent once per component lifetime.
    /// </summary>
    public void achievement_shuffle() {
        if (ach_shuffel == 0) {
            GameServices.UnlockAchievement("Shake it! ");
			ach_shuffel = 1;
            helper.addDebugPrint("achievement_shuffle");
        }
    }

    /// <summary>
    /// Seeds from the bird-click statistic and reports against 100, 500 and 2500; 250 clicks give
    /// 250, 50 and 10. The count is not saved here.
    /// </summary>
    public void achievement_birds_scare() {
        if (ach_birds_scare == 0)
            ach_birds_scare = PlayerPrefs.GetInt("statistics_birdsClicked", 0);
        ach_birds_scare++;
        GameServices.ReportAchievementProgress("Tap Tap Birds ", (int)(((float)ach_birds_scare * 100f) / 100f));
        GameServices.ReportAchievementProgress("Scare Them All ", (int)(((float)ach_birds_scare * 100f) / 500f));
        GameServices.ReportAchievementProgress("Scarecrow ", (int)(((float)ach_birds_scare * 100f) / 2500f));
        helper.addDebugPrint("achievement_birds_scare: "+ach_birds_scare);
    }

    /// <summary>
    /// Unlocks with no count or guard; the caller decides when the condition has been met.
    /// </summary>
    public void achievement_birds_all() {
        GameServices.UnlockAchievement("Bird Whisperer ");
    }    

    /// <summary>
    /// Unlocks only when both final purchases are flagged as bought in PlayerPrefs. The
    /// extreme-mode setting then picks the normal or the extreme completion achievement.
    /// </summary>
    public void achievement_game_completed() {
        if (PlayerPrefs.GetInt("rev_wishes_my biggest wish_bought", 0) == 1 && PlayerPrefs.GetInt("rev_love_happy ending_bought", 0) == 1) {
            if (PlayerPrefs.GetInt("settings_extremeMode", 0) == 0) {
                GameServices.UnlockAchievement("Idle City Tycoon ");
				helper.addDebugPrint("achievement_game_completed: normal");
            } else {
                GameServices.UnlockAchievement("Idle City Triumphant ");
				helper.addDebugPrint("achievement_game_completed: extreme");
			}
        }
    }


    /// <summary>
    /// Starts an asynchronous open of the one named save slot with automatic conflict resolution.
    /// The result arrives later in OpenSavedGameCallback, not when this method returns.
    /// </summary>
    public void OpenSavedGame() {
        Debug.Log("OpenSavedGame 1");
        // Open saved game
        GameServices.SavedGames.OpenWithAutomaticConflictResolution("savedGame01", OpenSavedGameCallback);
    }

    /// <summary>
    /// This callback will be triggered after ES has fetched and resolved conflicts for the saved game data (if any), 
    /// and then completed the request.
    /// </summary>
    /// <param name="savedGame">Saved game.</param>
    /// <param name="error">Error.</param>
    public void OpenSavedGameCallback(SavedGame savedGame, string error)
    {
        Debug.Log("OpenSavedGame 2");
        // A null or empty error means success, and only then is the handle stored for later reads
        // and writes.
        if (string.IsNullOrEmpty(error))
        {
            Debug.Log("OpenSavedGame 2a");
            helper.addDebugPrint("Saved game opened successfully!");

            mySavedGame = savedGame;
        }
        else
        {
            Debug.Log("OpenSavedGame 2b");
            helper.addDebugPrint("Open saved game failed with error: " + error);
        }

        // The settings dialog coroutine starts whether the open succeeded or failed, so it has to
        // cope with mySavedGame not being set.
        StartCoroutine(helper.dialogSettings.cr_displaySavedGame());
    }

    /// <summary>
    /// Writes raw bytes asynchronously to an open save; use ToBytes first to store text. If the
    /// handle is not open, this only logs and writes nothing.
    /// </summary>
    public void WriteSavedGame(SavedGame savedGame, byte[] data)
    {
        if (savedGame.IsOpen)
        {
            GameServices.SavedGames.WriteSavedGameData(savedGame, data, (updatedSavedGame, error) =>
           {
               if (string.IsNullOrEmpty(error))
               {
                   helper.addDebugPrint("Saved game data has been written successfully!");
               }
               else
               {
                   helper.addDebugPrint("Writing saved game data failed with error: " + error);
               }
           });
        }
        else
        {
            helper.addDebugPrint("You must open the saved game before writing to it.");
        }
    }


    //	Save String loaded.
    public void ReadSavedGame(SavedGame savedGame)
    {
        // The read finishes in the callback, so stringLoaded changes only later. Callers must wait
        // for it rather than reading it right after this returns.
        if (savedGame.IsOpen)
        {
            GameServices.SavedGames.ReadSavedGameData(savedGame, (game, data, error) =>
           {
               if (string.IsNullOrEmpty(error))
               {
                   helper.addDebugPrint("Saved game data has been retrieved successfully!");

                    // Convert data to string.
                   if (data.Length > 0)
                   {
                        // An empty payload is only logged and leaves stringLoaded unchanged.
                        stringLoaded = FromBytes(data);
                   }
                   else
                       helper.addDebugPrint("The saved game has no data!");
               }
               else
               {
                   helper.addDebugPrint("Reading saved game data failed with error: " + error);
               }
           });
        }
        else
        {
            helper.addDebugPrint("You must open the saved game before reading its data.");
        }
    }

    /// <summary>
    /// Convert a string to byte array to save.
    /// </summary>
    /// <returns>The bytes.</returns>
    /// <param name="saveString">Save string.</param>
    public byte[] ToBytes(string saveString)
    {
        // The encoding must match FromBytes so that saved text decodes back to the same string.
        byte[] tempArr = System.Text.Encoding.UTF8.GetBytes(saveString);
        return tempArr;
    }

    /// <summary>
    /// Convert a byte[] to a string after read.
    /// </summary>
    /// <returns>The string.</returns>
    /// <param name="bytes">Bytes.</param>
    public string FromBytes(byte[] bytes)
    {
        // Decodes the whole array as UTF-8. ReadSavedGame calls this only when the data is
        // non-empty.
        string savedString = System.Text.Encoding.UTF8.GetString(bytes);
        return savedString;
    }



    /// <summary>
    /// Lets callers check whether GameServices has finished initialising.
    /// </summary>
    public bool isGoogleInitialized() {
        return GameServices.IsInitialized();
    }


    /// <summary>
    /// Opens the board for the current game mode; any mode other than the five listed opens
    /// nothing. The regular mode uses the board that leaderboard_setScore fills for the tower kind,
    /// so the names on both sides must stay identical.
    /// </summary>
    public void showLeaderboard_skyscrapers() {
		print("showLeaderboard_skyscrapers for "+helper.canvasManager.gameMode);
        if (helper.canvasManager.gameMode == "regular")
            GameServices.ShowLeaderboardUI("Tallest Skyscrapers");
        if (helper.canvasManager.gameMode == "hold")
            GameServices.ShowLeaderboardUI("Tallest Skyscrapers - Hold It Mode");
        if (helper.canvasManager.gameMode == "time")
            GameServices.ShowLeaderboardUI("Tallest Skyscrapers - Time It Mode");
        if (helper.canvasManager.gameMode == "tactics")
            GameServices.ShowLeaderboardUI("Tallest Skyscrapers - Tactics Mode");
        if (helper.canvasManager.gameMode == "lucky")
            GameServices.ShowLeaderboardUI("Tallest Skyscrapers - Lucky Mode");
    }
}
