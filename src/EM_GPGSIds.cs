/// <summary>
/// Holds game-service keys as compile-time string constants, one per achievement or leaderboard,
/// marked by an achievement_ or leaderboard_ prefix. The values follow the field name in upper case
/// with _ID appended, so achievement_taskmaster holds "ACHIEVEMENT_TASKMASTER_ID". Because these
/// are const, the compiler copies each value into the code that reads it, so changing one means
/// rebuilding every assembly that uses it. Being constants, they can also serve as switch labels or
/// attribute arguments. The class has no state and no methods, so callers only read these names.
/// </summary>
public static class EM_GPGSIds
{
  public const string achievement_almost_have_it_all = "ACHIEVEMENT_ALMOST_HAVE_IT_ALL_ID";
  public const string achievement_taskmaster = "ACHIEVEMENT_TASKMASTER_ID";
  /// <summary>
  /// A double underscore, as in top__level, marks where the matching title in
  /// EM_GameServicesConstants has a dash, "The Very Top – Level of Floor 10 "; the value keeps the
  /// double underscore as well.
  /// </summary>
  public const string leaderboard_the_very_top__level_of_floor_10 = "LEADERBOARD_THE_VERY_TOP__LEVEL_OF_FLOOR_10_ID";
  public const string achievement_round_and_round = "ACHIEVEMENT_ROUND_AND_ROUND_ID";
  public const string achievement_impressive_living_comfort = "ACHIEVEMENT_IMPRESSIVE_LIVING_COMFORT_ID";
  public const string achievement_sky_tower_deluxe = "ACHIEVEMENT_SKY_TOWER_DELUXE_ID";
  public const string achievement_blueprint_connoisseur = "ACHIEVEMENT_BLUEPRINT_CONNOISSEUR_ID";
  public const string achievement_we_are_the_borg = "ACHIEVEMENT_WE_ARE_THE_BORG_ID";
  /// <summary>
  /// Pairs with EM_GameServicesConstants.Leaderboard_Squashed_Pumpkins, whose title "Squashed
  /// Pumpkins" has no trailing space.
  /// </summary>
  public const string leaderboard_squashed_pumpkins = "LEADERBOARD_SQUASHED_PUMPKINS_ID";
  public const string achievement_a_full_dozen = "ACHIEVEMENT_A_FULL_DOZEN_ID";
  public const string achievement_bird_whisperer = "ACHIEVEMENT_BIRD_WHISPERER_ID";
  public const string achievement_bronze_silver_gold = "ACHIEVEMENT_BRONZE_SILVER_GOLD_ID";
  public const string achievement_perfectionist = "ACHIEVEMENT_PERFECTIONIST_ID";
  public const string achievement_city_builder = "ACHIEVEMENT_CITY_BUILDER_ID";
  public const string achievement_into_space = "ACHIEVEMENT_INTO_SPACE_ID";
  public const string achievement_matchmaker = "ACHIEVEMENT_MATCHMAKER_ID";
  public const string achievement_art_of_construction = "ACHIEVEMENT_ART_OF_CONSTRUCTION_ID";
  public const string achievement_mastered_the_challenge = "ACHIEVEMENT_MASTERED_THE_CHALLENGE_ID";
  /// <summary>
  /// Long number words are kept whole in the name, so searching for the title text
  /// "Quadragintillion Dollar Queen" in lower case with underscores finds this key.
  /// </summary>
  public const string achievement_quadragintillion_dollar_queen = "ACHIEVEMENT_QUADRAGINTILLION_DOLLAR_QUEEN_ID";
  public const string achievement_turbo_charger = "ACHIEVEMENT_TURBO_CHARGER_ID";
  public const string achievement_life_is_good = "ACHIEVEMENT_LIFE_IS_GOOD_ID";
  /// <summary>
  /// Punctuation in the title is dropped from the key: "What time is it? " becomes what_time_is_it.
  /// </summary>
  public const string achievement_what_time_is_it = "ACHIEVEMENT_WHAT_TIME_IS_IT_ID";
  public const string achievement_three_in_a_row = "ACHIEVEMENT_THREE_IN_A_ROW_ID";
  /// <summary>
  /// Same double-underscore convention as the top-level key, standing for the dash in "The Very
  /// Bottom – Level of Base 10 ".
  /// </summary>
  public const string leaderboard_the_very_bottom__level_of_base_10 = "LEADERBOARD_THE_VERY_BOTTOM__LEVEL_OF_BASE_10_ID";
  public const string achievement_city_master = "ACHIEVEMENT_CITY_MASTER_ID";
  /// <summary>
  /// The hyphen in the title "Well-deserved Champion " is removed, not replaced, so the key reads
  /// welldeserved.
  /// </summary>
  public const string achievement_welldeserved_champion = "ACHIEVEMENT_WELLDESERVED_CHAMPION_ID";
  public const string achievement_harlie_charper = "ACHIEVEMENT_HARLIE_CHARPER_ID";
  /// <summary>
  /// This is the base tallest-skyscrapers leaderboard; four more keys add a mode after a double
  /// underscore: hold_it_mode, time_it_mode, tactics_mode and lucky_mode.
  /// </summary>
  public const string leaderboard_tallest_skyscrapers = "LEADERBOARD_TALLEST_SKYSCRAPERS_ID";
  public const string achievement_the_more_the_better = "ACHIEVEMENT_THE_MORE_THE_BETTER_ID";
  public const string achievement_ice_ice_baby = "ACHIEVEMENT_ICE_ICE_BABY_ID";
  public const string achievement_up_and_atom = "ACHIEVEMENT_UP_AND_ATOM_ID";
  public const string achievement_city_architect = "ACHIEVEMENT_CITY_ARCHITECT_ID";
  public const string achievement_in_style = "ACHIEVEMENT_IN_STYLE_ID";
  public const string achievement_hole_in_one = "ACHIEVEMENT_HOLE_IN_ONE_ID";
  /// <summary>
  /// Mode variant of the tallest-skyscrapers leaderboard; the double underscore stands for " - " in
  /// the title "Tallest Skyscrapers - Hold It Mode".
  /// </summary>
  public const string leaderboard_tallest_skyscrapers__hold_it_mode = "LEADERBOARD_TALLEST_SKYSCRAPERS__HOLD_IT_MODE_ID";
  public const string achievement_idle_city_triumphant = "ACHIEVEMENT_IDLE_CITY_TRIUMPHANT_ID";
  public const string achievement_rich_uncle = "ACHIEVEMENT_RICH_UNCLE_ID";
  public const string achievement_wisenheimer = "ACHIEVEMENT_WISENHEIMER_ID";
  public const string achievement_admired_scholar = "ACHIEVEMENT_ADMIRED_SCHOLAR_ID";
  public const string achievement_city_specialist = "ACHIEVEMENT_CITY_SPECIALIST_ID";
  public const string achievement_booming_city = "ACHIEVEMENT_BOOMING_CITY_ID";
  public const string achievement_ambitious_student = "ACHIEVEMENT_AMBITIOUS_STUDENT_ID";
  public const string achievement_first_contact = "ACHIEVEMENT_FIRST_CONTACT_ID";
  public const string achievement_accurate_worker = "ACHIEVEMENT_ACCURATE_WORKER_ID";
  public const string achievement_smartpants = "ACHIEVEMENT_SMARTPANTS_ID";
  public const string achievement_multitasker = "ACHIEVEMENT_MULTITASKER_ID";
  public const string achievement_sky_tower = "ACHIEVEMENT_SKY_TOWER_ID";
  public const string achievement_base_charger = "ACHIEVEMENT_BASE_CHARGER_ID";
  public const string achievement_one_of_them = "ACHIEVEMENT_ONE_OF_THEM_ID";
  public const string achievement_life_is_strange = "ACHIEVEMENT_LIFE_IS_STRANGE_ID";
  public const string achievement_above_the_clouds = "ACHIEVEMENT_ABOVE_THE_CLOUDS_ID";
  public const string achievement_brick_by_brick = "ACHIEVEMENT_BRICK_BY_BRICK_ID";
  public const string achievement_reached_the_top = "ACHIEVEMENT_REACHED_THE_TOP_ID";
  public const string achievement_jam_session = "ACHIEVEMENT_JAM_SESSION_ID";
  public const string achievement_extremely_wellfilled_house = "ACHIEVEMENT_EXTREMELY_WELLFILLED_HOUSE_ID";
  public const string achievement_just_married = "ACHIEVEMENT_JUST_MARRIED_ID";
  /// <summary>
  /// Digits stay as they are in both the key and the value, for example 50 here and 4th in
  /// achievement_may_the_4th.
  /// </summary>
  public const string achievement_50_years = "ACHIEVEMENT_50_YEARS_ID";
  public const string achievement_shake_it = "ACHIEVEMENT_SHAKE_IT_ID";
  public const string achievement_on_rails = "ACHIEVEMENT_ON_RAILS_ID";
  public const string achievement_how_is_this_even_possible = "ACHIEVEMENT_HOW_IS_THIS_EVEN_POSSIBLE_ID";
  public const string achievement_spin_it = "ACHIEVEMENT_SPIN_IT_ID";
  public const string achievement_a_happy_ending = "ACHIEVEMENT_A_HAPPY_ENDING_ID";
  public const string achievement_blueprint_enthusiast = "ACHIEVEMENT_BLUEPRINT_ENTHUSIAST_ID";
  public const string achievement_feather_grayham = "ACHIEVEMENT_FEATHER_GRAYHAM_ID";
  public const string achievement_renovation_master = "ACHIEVEMENT_RENOVATION_MASTER_ID";
  public const string achievement_hello_grandpa = "ACHIEVEMENT_HELLO_GRANDPA_ID";
  public const string achievement_idle_city_tycoon = "ACHIEVEMENT_IDLE_CITY_TYCOON_ID";
  public const string achievement_more_more_more = "ACHIEVEMENT_MORE_MORE_MORE_ID";
  public const string achievement_james_bond_alike = "ACHIEVEMENT_JAMES_BOND_ALIKE_ID";
  public const string achievement_black_belt = "ACHIEVEMENT_BLACK_BELT_ID";
  public const string achievement_set_the_sails = "ACHIEVEMENT_SET_THE_SAILS_ID";
  /// <summary>
  /// EM_GameServicesConstants has no Opened_Presents field, so this key has no title of the same
  /// name there.
  /// </summary>
  public const string leaderboard_opened_presents = "LEADERBOARD_OPENED_PRESENTS_ID";
  public const string achievement_pile_it_up = "ACHIEVEMENT_PILE_IT_UP_ID";
  public const string achievement_full_house = "ACHIEVEMENT_FULL_HOUSE_ID";
  public const string achievement_may_the_4th = "ACHIEVEMENT_MAY_THE_4TH_ID";
  public const string achievement_stack_master = "ACHIEVEMENT_STACK_MASTER_ID";
  public const string achievement_tap_tap_birds = "ACHIEVEMENT_TAP_TAP_BIRDS_ID";
  public const string achievement_torchbearer = "ACHIEVEMENT_TORCHBEARER_ID";
  public const string achievement_city_talent = "ACHIEVEMENT_CITY_TALENT_ID";
  public const string achievement_music_in_the_air = "ACHIEVEMENT_MUSIC_IN_THE_AIR_ID";
  public const string achievement_proud_dad = "ACHIEVEMENT_PROUD_DAD_ID";
  public const string achievement_get_the_coin_rolling = "ACHIEVEMENT_GET_THE_COIN_ROLLING_ID";
  public const string achievement_miracle_of_nature = "ACHIEVEMENT_MIRACLE_OF_NATURE_ID";
  public const string achievement_crowded_house = "ACHIEVEMENT_CROWDED_HOUSE_ID";
  public const string achievement_bavarian_tradition = "ACHIEVEMENT_BAVARIAN_TRADITION_ID";
  /// <summary>
  /// Time It mode variant of the tallest-skyscrapers leaderboard, with the same naming convention
  /// as the other mode keys.
  /// </summary>
  public const string leaderboard_tallest_skyscrapers__time_it_mode = "LEADERBOARD_TALLEST_SKYSCRAPERS__TIME_IT_MODE_ID";
  public const string achievement_you_did_it = "ACHIEVEMENT_YOU_DID_IT_ID";
  public const string achievement_turbo_charger_unlimited = "ACHIEVEMENT_TURBO_CHARGER_UNLIMITED_ID";
  public const string achievement_five_in_a_row = "ACHIEVEMENT_FIVE_IN_A_ROW_ID";
  public const string achievement_want_to_move = "ACHIEVEMENT_WANT_TO_MOVE_ID";
  public const string achievement_enjoy_the_view = "ACHIEVEMENT_ENJOY_THE_VIEW_ID";
  public const string achievement_floor_charger = "ACHIEVEMENT_FLOOR_CHARGER_ID";
  public const string achievement_blueprint_collector = "ACHIEVEMENT_BLUEPRINT_COLLECTOR_ID";
  public const string achievement_break_it = "ACHIEVEMENT_BREAK_IT_ID";
  public const string achievement_a_good_start = "ACHIEVEMENT_A_GOOD_START_ID";
  public const string achievement_efficient_producer = "ACHIEVEMENT_EFFICIENT_PRODUCER_ID";
  public const string achievement_wellfilled_house = "ACHIEVEMENT_WELLFILLED_HOUSE_ID";
  /// <summary>
  /// The title "Know-it-all " loses its hyphens, so the key is knowitall.
  /// </summary>
  public const string achievement_knowitall = "ACHIEVEMENT_KNOWITALL_ID";
  public const string achievement_scare_them_all = "ACHIEVEMENT_SCARE_THEM_ALL_ID";
  public const string achievement_fullest_house = "ACHIEVEMENT_FULLEST_HOUSE_ID";
  public const string achievement_fuller_house = "ACHIEVEMENT_FULLER_HOUSE_ID";
  public const string achievement_legen_dary = "ACHIEVEMENT_LEGEN_DARY_ID";
  public const string achievement_look_at_her_smile = "ACHIEVEMENT_LOOK_AT_HER_SMILE_ID";
  /// <summary>
  /// The matching title, "Resolved Tasks ", ends with a space, unlike the mode leaderboards.
  /// </summary>
  public const string leaderboard_resolved_tasks = "LEADERBOARD_RESOLVED_TASKS_ID";
  public const string achievement_million_dollar_baby = "ACHIEVEMENT_MILLION_DOLLAR_BABY_ID";
  public const string achievement_quite_high = "ACHIEVEMENT_QUITE_HIGH_ID";
  public const string achievement_the_pulitzer = "ACHIEVEMENT_THE_PULITZER_ID";
  public const string achievement_lucky_seven = "ACHIEVEMENT_LUCKY_SEVEN_ID";
  public const string achievement_city_expert = "ACHIEVEMENT_CITY_EXPERT_ID";
  public const string achievement_wise_guy = "ACHIEVEMENT_WISE_GUY_ID";
  public const string achievement_reached_the_ground = "ACHIEVEMENT_REACHED_THE_GROUND_ID";
  /// <summary>
  /// The matching title, "Scared Birds ", ends with a space, while "Squashed Pumpkins" does not.
  /// </summary>
  public const string leaderboard_scared_birds = "LEADERBOARD_SCARED_BIRDS_ID";
  public const string achievement_turbo_charger_extended = "ACHIEVEMENT_TURBO_CHARGER_EXTENDED_ID";
  public const string achievement_deep_down_the_ocean = "ACHIEVEMENT_DEEP_DOWN_THE_OCEAN_ID";
  /// <summary>
  /// Tactics mode variant of the tallest-skyscrapers leaderboard.
  /// </summary>
  public const string leaderboard_tallest_skyscrapers__tactics_mode = "LEADERBOARD_TALLEST_SKYSCRAPERS__TACTICS_MODE_ID";
  /// <summary>
  /// Lucky mode variant of the tallest-skyscrapers leaderboard.
  /// </summary>
  public const string leaderboard_tallest_skyscrapers__lucky_mode = "LEADERBOARD_TALLEST_SKYSCRAPERS__LUCKY_MODE_ID";
  public const string achievement_too_much_is_not_enough = "ACHIEVEMENT_TOO_MUCH_IS_NOT_ENOUGH_ID";
  public const string achievement_ten_in_a_row = "ACHIEVEMENT_TEN_IN_A_ROW_ID";
  public const string achievement_my_biggest_wish = "ACHIEVEMENT_MY_BIGGEST_WISH_ID";
  public const string achievement_eager_freshman = "ACHIEVEMENT_EAGER_FRESHMAN_ID";
  public const string achievement_one_small_step = "ACHIEVEMENT_ONE_SMALL_STEP_ID";
  public const string achievement_metropolis = "ACHIEVEMENT_METROPOLIS_ID";
  public const string achievement_the_dark_knight = "ACHIEVEMENT_THE_DARK_KNIGHT_ID";
  public const string achievement_decillion_dollar_darling = "ACHIEVEMENT_DECILLION_DOLLAR_DARLING_ID";
  public const string achievement_took_the_challenge = "ACHIEVEMENT_TOOK_THE_CHALLENGE_ID";
  public const string achievement_avenger_in_red = "ACHIEVEMENT_AVENGER_IN_RED_ID";
  public const string achievement_lively_house = "ACHIEVEMENT_LIVELY_HOUSE_ID";
  public const string achievement_pure_gold = "ACHIEVEMENT_PURE_GOLD_ID";
  public const string achievement_city_creator = "ACHIEVEMENT_CITY_CREATOR_ID";
  public const string achievement_a_loyal_companion = "ACHIEVEMENT_A_LOYAL_COMPANION_ID";
  public const string achievement_centillion_dollar_cherry = "ACHIEVEMENT_CENTILLION_DOLLAR_CHERRY_ID";
  public const string achievement_architectural_perfection = "ACHIEVEMENT_ARCHITECTURAL_PERFECTION_ID";
  public const string achievement_warmhearted = "ACHIEVEMENT_WARMHEARTED_ID";
  public const string achievement_call_me_janine = "ACHIEVEMENT_CALL_ME_JANINE_ID";
  public const string achievement_coin_expert = "ACHIEVEMENT_COIN_EXPERT_ID";
  public const string achievement_artificial_housekeeper = "ACHIEVEMENT_ARTIFICIAL_HOUSEKEEPER_ID";
  public const string achievement_vigintillion_dollar_valentine = "ACHIEVEMENT_VIGINTILLION_DOLLAR_VALENTINE_ID";
  public const string achievement_scarecrow = "ACHIEVEMENT_SCARECROW_ID";
  public const string achievement_growing_town = "ACHIEVEMENT_GROWING_TOWN_ID";
  /// <summary>
  /// The title "Jam-packed House " loses its hyphen here as well, so the key is jampacked.
  /// </summary>
  public const string achievement_jampacked_house = "ACHIEVEMENT_JAMPACKED_HOUSE_ID";
}
