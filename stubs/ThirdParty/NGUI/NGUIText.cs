// Stands in for the NGUI-style UI library's NGUIText: StripSymbols removes the library's inline
// markup from a text, so typed text cannot recolour or restyle itself: colour codes [rrggbb] and
// [rrggbbaa], the colour end [-], and the style tags [b] [i] [u] [s] [sub] [sup] [c] [url=...] with
// their [/...] ends.
using System.Text.RegularExpressions;

public static class NGUIText
{
	static readonly Regex s_Symbols = new Regex(
		@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?(?:b|i|u|s|sub|sup|c)|url=[^\]]*|/url)\]",
		RegexOptions.Compiled);

	public static string StripSymbols(string text)
	{
		if (string.IsNullOrEmpty(text))
			return text;
		return s_Symbols.Replace(text, string.Empty);
	}
}
