/*
 * Three game-service titles; the Just Married value lacks the trailing space that
 * EM_GameServicesConstants uses.
 */
namespace EasyMobile
{
  public static class EM_GameServiceConstants
  {
    public const string Achievement_Just_Married = "Just Married";
    public const string Achievement_Proud_Father = "Proud Father";
    public const string Leaderboard_Tallest_Skyscrapers = "Tallest Skyscrapers";
  }
}
