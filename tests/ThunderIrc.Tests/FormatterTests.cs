/*
 * Drives FormatManager through a Session: each test sends server lines so the parser records a
 * text, then Format returns the escaped, kind-formatted markup together with the icon path. The
 * tests expect plugin formatters loaded from a folder to run ahead of the built-in formatting, and
 * the user's own nick to be bolded only in plain text, never inside generated markup.
 */
using Xunit;

namespace ThunderIrc.Tests
{
    public class FormatterTests
    {
        /// <summary>
        /// Built-in icons are expected under this resource prefix, while the plugin's "plugin.png"
        /// comes back unprefixed.
        /// </summary>
        private const string Images = "/Thunder.IrcClient;component/Content/Images/Editor/";

        [Fact]
        public void PluginFormattersRunFirstAndCancelReturnsTheTextAsItStands()
        {
            using var session = new Session(pluginFolder: "Formatters");
            session.Send(":bob!b@h PRIVMSG #c :a<b");
            // The plugin puts its bracketed form of the escaped text after the escaped nick, and
            // its icon replaces the built-in one.
            Assert.Equal("&lt;bob&gt; [a&lt;b]", session.Format(out var image));
            Assert.Equal("plugin.png", image);
            session.Send(":bob!b@h PRIVMSG #c :stop me");
            // When the plugin cancels, the text is expected back exactly as sent, with no nick
            // prefix or markup.
            Assert.Equal("stop me", session.Format(out image));
        }

        [Theory]
        [InlineData(":b&b!b@h PRIVMSG #c :a<b & Me!", "&lt;b&amp;b&gt; a&lt;b &amp; <Bold>Me</Bold>!", "Chat.png")]
        [InlineData(":bob!b@h PRIVMSG #c :\u0001ACTION waves at @me\x01", "<Span Foreground=\"#FFB200FF\">bob waves at <Bold>@me</Bold></Span>", "Action.png")]
        [InlineData(":bob!b@h PRIVMSG me :\x01TIME\x01", "<Span Foreground=\"#ff888888\">Unknown CTCP request: TIME</Span>", "")]
        [InlineData(":bob!b@h PRIVMSG #c :see <http://x.test/?a=1&b=2> or www.y.test", "&lt;bob&gt; see &lt;<Hyperlink>http://x.test/?a=1&amp;b=2</Hyperlink>&gt; or <Hyperlink>www.y.test</Hyperlink>", "Chat.png")]
        [InlineData("ERROR :bad", "<Span Foreground=\"#FFFF0000\">&lt;#Error&gt; - bad</Span>", "")]
        [InlineData(":bob!b@h JOIN #c", "<Span Foreground=\"#FF00AA00\">bob has joined the channel</Span>", "Join.png")]
        [InlineData(":bob!b@h PART #c", "<Span Foreground=\"#FF00AA00\">bob has left the channel</Span>", "Part.png")]
        public void MessagesAreEscapedThenFormattedByKindWithTheirIcon(string line, string markup, string icon)
        {
            using var session = new Session();
            session.Send(line);
            Assert.Equal(markup, session.Format(out var image));
            // An empty icon means GetImagePath is expected to return an empty string rather than
            // the bare prefix.
            Assert.Equal(icon.Length == 0 ? string.Empty : Images + icon, image);
        }

        [Theory]
        [InlineData("amp", ":bob!b@h PRIVMSG #c :a & amp", "&lt;bob&gt; a &amp; <Bold>amp</Bold>")]
        [InlineData("Span", ":bob!b@h JOIN #c", "<Span Foreground=\"#FF00AA00\">bob has joined the channel</Span>")]
        public void OwnNickIsNotBoldedInsideMarkup(string nick, string line, string markup)
        {
            using var session = new Session();
            // Renaming "me" to "amp" or "Span" makes the nick appear inside the "&amp;" entity or
            // the Span tag, and only the free-standing "amp" word may be bolded.
            session.Send(":me!m@h NICK :" + nick, line);
            Assert.Equal(markup, session.Format(out _));
        }
    }
}
