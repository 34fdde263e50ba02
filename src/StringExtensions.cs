/// <summary>
/// Text helpers of the reward rows: a category such as "boost2x1h" becomes the currency
/// "Boost2x1h".
/// </summary>
public static class StringExtensions {
	public static string UppercaseFirst(this string text){
		if (string.IsNullOrEmpty(text)) {
			return text;
		}
		return char.ToUpper(text[0]) + text.Substring(1);
	}
}
