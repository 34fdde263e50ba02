/// <summary>
/// Empty subclass; everything it does comes from TalroDorHelper.
/// </summary>
public class MinimapBridge : TalroDorHelper
{

}
