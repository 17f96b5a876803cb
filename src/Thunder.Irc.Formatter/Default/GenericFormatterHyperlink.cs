using System.Text.RegularExpressions;

namespace Thunder.Irc.Formatter.Default
{
    /// <summary>
    /// Turns each web address in the message into a Hyperlink element.
    /// </summary>
    internal class GenericFormatterHyperlink : GenericFormatter
    {
        protected override void FormatCore(MessageFormattingEventArgs args)
        {
            // The text is already escaped, so an address ends before whitespace, a tag or an
            // escaped bracket or quote; an escaped ampersand stays part of it.
            var pattern = new Regex(@"(?:https?://|www\.)(?:[^\s<&]|&amp;)+");
            // No NavigateUri attribute: a later formatter may add markup inside the address.
            args.Message = pattern.Replace(args.Message, "<Hyperlink>$0</Hyperlink>");
        }
    }

}
