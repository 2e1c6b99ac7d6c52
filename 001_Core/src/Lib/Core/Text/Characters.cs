/*
 * Named character constants; being const, each value is compiled into callers as a literal and can
 * serve as a switch case label or attribute argument.
 */
namespace Caldarel.Equinox.Text {
	public static class Characters {
		public const char Colon = ':';
		public const char Space = ' ';
		public const char Slash = '/';
		public const char Backslash = '\\';
		public const char Asterisk = '*';
		/// <summary>
		/// Together with LineFeed, this gives the two-character CRLF line ending.
		/// </summary>
		public const char CarriageReturn = '\r';
		public const char LineFeed = '\n';
		public const char Comma = ',';
		public const char Plus = '+';
		public const char CurlyOpenBracket = '{';
		public const char CurlyClosedBracket = '}';
		public const char Quote = '"';
		public const char At = '@';
		public const char Dot = '.';
		public const char Semicolon = ';';
		public const char EqualitySign = '=';
		public const char RoundOpenBracket = '(';
		public const char RoundClosedBracket = ')';
		public const char Tabulator = '\t';
	}
}
