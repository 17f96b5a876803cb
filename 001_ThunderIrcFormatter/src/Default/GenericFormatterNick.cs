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
            // prefix is included in the match and is bolded too.
            var pattern = new Regex(string.Format(CultureInfo.InvariantCulture, @"(?i)[@+]?(\b{0}\b)", Regex.Escape(Manager.IrcClient.Nickname ?? string.Empty)));
            // For nickname "bob", "hi @Bob" becomes "hi <Bold>@Bob</Bold>".
            args.Message = pattern.Replace(args.Message, match => string.Format(CultureInfo.InvariantCulture, "<Bold>{0}</Bold>", match.Value));
        }
    }

}
