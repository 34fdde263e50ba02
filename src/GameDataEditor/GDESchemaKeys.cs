/*
 * Collects a fixed set of string keys as public static fields of one class, and each field's text
 * is spelled exactly like its own name. There are no methods and no instance state, so other code
 * reads the fields directly and nothing depends on call order. None of the fields is const or
 * readonly, so any code can reassign one at runtime, and every later reader then sees the new
 * text.
 */
namespace GameDataEditor
{
	/// <summary>
	/// The class can be instantiated even though it has only static members, and an instance
	/// exposes nothing beyond them.
	/// </summary>
	public class GDESchemaKeys
	{
		/// <summary>
		/// Renaming a field does not change its string value, so any code that relies on the text
		/// keeps working only while the value stays as written.
		/// </summary>
		public static string categories = "categories";
		public static string yourself = "yourself";
		public static string city = "city";
		public static string district = "district";
		public static string allUpgrades = "allUpgrades";
		public static string upgradeLevels = "upgradeLevels";
		public static string wallet = "wallet";
		public static string research = "research";
		public static string researchDistrict = "researchDistrict";
		public static string levels = "levels";
		public static string shop = "shop";
		public static string money = "money";
		public static string minimap = "minimap";
		public static string tower = "tower";
		public static string towerReward = "towerReward";
		public static string luxuryReward = "luxuryReward";
		public static string basement = "basement";
		public static string basementReward = "basementReward";
		/// <summary>
		/// From here to the end every key starts with "rev". Numbered variants such as
		/// revBlueprints2 are separate keys with their own text, not aliases of the unnumbered
		/// ones.
		/// </summary>
		public static string revBuildingUpgrades = "revBuildingUpgrades";
        public static string revCityUpgrades = "revCityUpgrades";
		public static string revResearch = "revResearch";
		public static string revWishesUpgrades = "revWishesUpgrades";
		public static string revLoveUpgrades = "revLoveUpgrades";
		public static string revWalletCollector = "revWalletCollector";
		public static string revPrestigeUpgrades = "revPrestigeUpgrades";
		public static string revBlueprints = "revBlueprints";
		public static string revBlueprints2 = "revBlueprints2";
		public static string revBirds = "revBirds";
		public static string revShuffle = "revShuffle";
		public static string revBlueUpgrades = "revBlueUpgrades";
		public static string revTasks = "revTasks";
		public static string revCharger = "revCharger";
		public static string revPromo = "revPromo";
		public static string revPromoUpgrades = "revPromoUpgrades";
		public static string revHalloweenRewards = "revHalloweenRewards";
		public static string revHalloween2Rewards = "revHalloween2Rewards";
        public static string revChristmasRewards = "revChristmasRewards";
        public static string revCookieRewards = "revCookieRewards";
        public static string revLoveRewards = "revLoveRewards";
        public static string revLetterRewards = "revLetterRewards";
        public static string revDailyReward = "revDailyReward";
        public static string revVIPs = "revVIPs";
        public static string revEasterRewards = "revEasterRewards";
		public static string revEggRewards = "revEggRewards";
		public static string revBeeRewards = "revBeeRewards";
		public static string revHoneyRewards = "revHoneyRewards";
        public static string revIceRewards = "revIceRewards";
        public static string revIce2Rewards = "revIce2Rewards";
		public static string revJanineRewards = "revJanineRewards";
		public static string revJanineQuestions = "revJanineQuestions";
		public static string revCitymapProgress = "revCitymapProgress";
		/// <summary>
		/// Each new key needs its own field, and its text should match its name, as every field
		/// above does.
		/// </summary>
		public static string revCitymapRewards = "revCitymapRewards";

	}
}
