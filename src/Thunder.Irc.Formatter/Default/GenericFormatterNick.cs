using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Thunder.Irc.Formatter.Default
{
    /// <summary>
    /// Bolds the client's own nickname wherever it appears as a whole word, ignoring case.
    /// </summary>
    internal class GenericFormatterNick : GenericFormatter
    {
        protected override void FormatCore(MessageFormattingEventArgs args)
        {
            // The nickname is regex-escaped so its characters match literally. A leading @ or +
            // prefix is included in the match and is bolded too. Tags and entities built earlier
            // match first and are kept as they stand, so a nickname such as "Span" or "amp" is
            // never bolded inside them.
            var pattern = new Regex(string.Format(CultureInfo.InvariantCulture, @"(?i)<[^>]*>|&#?\w+;|[@+]?(\b{0}\b)", Regex.Escape(Manager.IrcClient.Nickname ?? string.Empty)));
            // For nickname "bob", "hi @Bob" becomes "hi <Bold>@Bob</Bold>".
            args.Message = pattern.Replace(args.Message, match => match.Groups[1].Success ? string.Format(CultureInfo.InvariantCulture, "<Bold>{0}</Bold>", match.Value) : match.Value);
        }
    }

}
