/// <summary>
/// Share targets; Native is zero and therefore the default value.
/// </summary>
public enum ShareType
{
  Native,
  Facebook,
  Twitter,
  Whatsapp,
}
