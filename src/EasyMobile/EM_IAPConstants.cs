/*
 * In-app purchase product names as string constants. Each field is the value with a Product_
 * prefix and its spaces turned into underscores, so "Monthly May 20 1" is
 * Product_Monthly_May_20_1. Values must match as written, including their spacing and spelling, so
 * code should reference these constants rather than retype the names. Being const, the values are
 * compiled into the code that reads them.
 */
namespace EasyMobile
{
  public static class EM_IAPConstants
  {
    /// <summary>
    /// Spelled Monthy in both the name and the value; a lookup with "Monthly August 20" would not
    /// match.
    /// </summary>
    public const string Product_Monthy_August_20 = "Monthy August 20";
    public const string Product_115_Gold = "115 Gold";
    public const string Product_Big_VIP_Bundle = "Big VIP Bundle";
    public const string Product_Monthly_April_20 = "Monthly April 20";
    public const string Product_Monthly_January_20 = "Monthly January 20";
    public const string Product_Permanent_Citizens = "Permanent Citizens";
    public const string Product_Onetime_VIP_Special = "Onetime VIP Special";
    public const string Product_Monthly_December_19 = "Monthly December 19";
    public const string Product_Monthly_February_20 = "Monthly February 20";
    /// <summary>
    /// May 20 has two entries told apart only by the trailing 1 or 2, and so do June 20 and March
    /// 20.
    /// </summary>
    public const string Product_Monthly_May_20_2 = "Monthly May 20 2";
    /// <summary>
    /// There is no space before the year here, unlike "Monthly June 20 1", so the two naming styles
    /// must not be normalised into each other.
    /// </summary>
    public const string Product_Monthly_June19 = "Monthly June19";
    public const string Product_Monthly_June_20_2 = "Monthly June 20 2";
    public const string Product_Monthy_October_20 = "Monthy October 20";
    public const string Product_Monthly_July_20 = "Monthly July 20";
    public const string Product_Monthy_September_20 = "Monthy September 20";
    public const string Product_40_Spins = "40 Spins";
    public const string Product_20_Ad_Skips = "20 Ad Skips";
    public const string Product_Monthly_May_20_1 = "Monthly May 20 1";
    public const string Product_100_Ad_Skips = "100 Ad Skips";
    public const string Product_Monthly_May19 = "Monthly May19";
    public const string Product_Monthly_April19 = "Monthly April19";
    public const string Product_55_Gold = "55 Gold";
    public const string Product_Special_Offer_2 = "Special Offer 2";
    public const string Product_Monthly_June_20_1 = "Monthly June 20 1";
    public const string Product_Monthly_October19 = "Monthly October19";
    public const string Product_Special_Offer_1 = "Special Offer 1";
    public const string Product_625_Gold = "625 Gold";
    public const string Product_Special_Offer_3 = "Special Offer 3";
    public const string Product_Special_Offer_4 = "Special Offer 4";
    public const string Product_Special_Offer_5 = "Special Offer 5";
    public const string Product_Special_Offer_6 = "Special Offer 6";
    public const string Product_Special_Offer_7 = "Special Offer 7";
    public const string Product_Monthly_August19 = "Monthly August19";
    public const string Product_Present_Valentine_20 = "Present Valentine 20";
    public const string Product_1300_Gold = "1300 Gold";
    public const string Product_Monthly_November_19 = "Monthly November 19";
    public const string Product_60_Ad_Skips = "60 Ad Skips";
    public const string Product_10_Spins = "10 Spins";
    public const string Product_60_Spins = "60 Spins";
    public const string Product_Monthly_March19 = "Monthly March19";
    public const string Product_Monthly_March_20_1 = "Monthly March 20 1";
    public const string Product_Monthly_March_20_2 = "Monthly March 20 2";
    public const string Product_Mega_VIP_Bundle = "Mega VIP Bundle";
    /// <summary>
    /// The two-digit suffix is part of the text, so "Daily Reward 1" would not equal "Daily Reward
    /// 01".
    /// </summary>
    public const string Product_Daily_Reward_01 = "Daily Reward 01";
    public const string Product_Daily_Reward_02 = "Daily Reward 02";
    public const string Product_Daily_Reward_03 = "Daily Reward 03";
    public const string Product_240_Gold = "240 Gold";
  }
}
