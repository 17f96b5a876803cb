/*
 * Exercises ParserManager through a Session: each test sends raw server lines and compares the
 * Events log of opened, closed, member and text entries with what the parser raised. The tests
 * cover plugin and registered parsers running ahead of the built-in ones and cancelling them,
 * along with registration errors. They also cover the routing of channel and private text, join,
 * part, quit, NAMES, CTCP and numeric replies.
 */
using System;
using Meebey.SmartIrc4net;
using Thunder.Irc.Parser;
using Xunit;

namespace ThunderIrc.Tests
{
    public class ParserTests
    {
        /// <summary>
        /// Cancels any channel message whose text is exactly "stop", so the parsers after it never
        /// see that message.
        /// </summary>
        private sealed class RecordingParser : IMessageParser
        {
            public ParserManager Manager;
            public ReceiveType MessageType => ReceiveType.ChannelMessage;
            public void Initialize(ParserManager manager) => Manager = manager;
            public void Parse(CancelMessageProcessingEventArgs args) => args.Cancel = args.MessageData.Message == "stop";
        }

        [Fact]
        public void PluginParsersRunFirstAndCancelStopsTheRest()
        {
            using var session = new Session(pluginFolder: "Parsers");
            session.Send(":bob!b@h PRIVMSG #c :hello", ":bob!b@h PRIVMSG #c :stop");
            // The plugin's "plugin: " text is raised first for both lines, but "stop" is cancelled
            // there, so the built-in text appears only for "hello".
            Assert.Equal(new[] { "text #c|plugin: hello", "text #c|hello", "text #c|plugin: stop" }, session.Events);
        }

        [Fact]
        public void RegisteredParserRunsAheadAndIsRefusedWhenNullOrTwice()
        {
            using var session = new Session();
            var parser = new RecordingParser();
            session.Parser.RegisterMessageParser(ReceiveType.ChannelMessage, parser);
            session.Send(":bob!b@h PRIVMSG #c :stop", ":bob!b@h PRIVMSG #c :go");
            // The "stop" line is cancelled before the built-in parser and raises nothing, while
            // "go" passes through.
            Assert.Equal(new[] { "text #c|go" }, session.Events);
            // A null parser throws ArgumentNullException, and registering the same parser again
            // for the same type throws ArgumentOutOfRangeException.
            Assert.Throws<ArgumentNullException>(() => session.Parser.RegisterMessageParser(ReceiveType.Join, null));
            Assert.Throws<ArgumentOutOfRangeException>(() => session.Parser.RegisterMessageParser(ReceiveType.ChannelMessage, parser));
        }

        [Fact]
        public void ChannelTextAndActionsGoToTheirChannel()
        {
            using var session = new Session();
            session.Send(":bob!b@h PRIVMSG #c :hi there", ":bob!b@h PRIVMSG #c :\u0001ACTION waves\x01");
            // The ACTION text is raised with its \x01 markers intact; only Session.Format strips
            // them.
            Assert.Equal(new[] { "text #c|hi there", "text #c|\u0001ACTION waves\x01" }, session.Events);
        }

        [Fact]
        public void PrivateMessageGoesUnderSendersNick()
        {
            using var session = new Session();
            session.Send(":bob!b@h PRIVMSG me :psst");
            // A message addressed to "me" is raised under the sender's nick "bob", not under the
            // target.
            Assert.Equal(new[] { "text bob|psst" }, session.Events);
        }

        [Theory]
        [InlineData(true, new[] { "opened #c", "text #c|me has joined the channel", "member+ #c bob", "text #c|bob has joined the channel" })]
        [InlineData(false, new[] { "opened #c", "member+ #c bob" })]
        public void JoinOpensOwnChannelAndAddsOthers(bool showJoinPart, string[] expected)
        {
            // ShowJoinPart only decides whether the "has joined" text lines are raised; the
            // channel open and the member add happen either way.
            using var session = new Session(showJoinPart);
            session.Send(":me!m@h JOIN :#c", ":bob!b@h JOIN #c");
            Assert.Equal(expected, session.Events);
            Assert.Equal(new[] { "#c" }, session.Client.JoinedChannels);
        }

        [Fact]
        public void PartRemovesOthersAndClosesOwnChannel()
        {
            using var session = new Session();
            session.Send(":bob!b@h PART #c :bye", ":me!m@h PART #c");
            // Another user's part removes the member and then reports it, while our own part
            // closes the channel with no text.
            Assert.Equal(new[] { "member- #c bob", "text #c|bob has left the channel", "closed #c" }, session.Events);
        }

        [Theory]
        [InlineData(true, new[] { "member-  bob", "text |bob has quit", "member-  me", "closed #a", "closed #b" })]
        [InlineData(false, new[] { "member-  bob", "member-  me", "closed #a", "closed #b" })]
        public void QuitLeavesEveryChannel(bool showJoinPart, string[] expected)
        {
            using var session = new Session(showJoinPart);
            session.Send(":me!m@h JOIN #a", ":me!m@h JOIN #b");
            // Clears the join events so that only the quit handling is compared.
            session.Events.Clear();
            // A QUIT carries no channel, so its member and text entries have an empty channel,
            // hence the double space. Our own quit then closes every joined channel in join order,
            // #a before #b.
            session.Send(":bob!b@h QUIT :gone", ":me!m@h QUIT :bye");
            Assert.Equal(expected, session.Events);
        }

        [Fact]
        public void NamesReplyAddsEachMemberAndOtherNameRepliesAreStatus()
        {
            using var session = new Session();
            // The 353 list is split on spaces, empty entries from the doubled and trailing spaces
            // are dropped, and the "@" prefix stays on the name; 366 raises nothing.
            session.Send(":srv 353 me = #c :@bob  alice ", ":srv 366 me #c :End of NAMES list");
            // A Name-type message without reply code 353 is reported as a status line with an
            // empty channel.
            session.Parser.ParseMessage(new IrcMessageData(session.Client, "srv", "srv", null, null, "#c", "odd", "odd", ReceiveType.Name, ReplyCode.Null));
            Assert.Equal(new[] { "member+ #c @bob", "member+ #c alice", "text |odd" }, session.Events);
        }

        [Fact]
        public void CtcpVersionIsAnsweredAndOthersOnlyReported()
        {
            using var session = new Session();
            session.Send(":bob!b@h PRIVMSG me :\x01TIME\x01", "PING :srv");
            // The PONG is the first line the server sees after the TIME request, which shows that
            // TIME sent no reply.
            Assert.Equal("PONG :srv", session.Receive());
            session.Send(":bob!b@h PRIVMSG me :\x01VERSION\x01");
            // VERSION is answered with a CTCP NOTICE to the sender naming the client, a dotted
            // version and Windows.
            Assert.Matches("^NOTICE bob :\x01VERSION Thunder Irc:[0-9.]+:Windows\x01$", session.Receive());
            Assert.Equal("text |Unknown CTCP request: \x01TIME\x01", session.Events[0]);
            Assert.Equal("text |CTCP Version request received", session.Events[^1]);
        }

        [Fact]
        public void ServerRepliesBecomeStatusLines()
        {
            using var session = new Session();
            // Replies with empty text (001, 251) raise nothing. ERROR and 401 gain the "<#Error> -
            // " prefix, 005 keeps only its trailing text, and 318 and 321–323 raise nothing.
            session.Send(":srv 001 me :Welcome", ":srv 001 me :", ":srv 251 me :2 users", ":srv 251 me :", ":srv 375 me :- srv MOTD", ":srv 372 me :- hello",
                "ERROR :Closing link", ":srv 401 me nobody :No such nick", ":srv 005 me NICKLEN=9 :are supported", ":srv 318 me bob :End of WHOIS",
                ":srv 321 me Channel :Users Name", ":srv 322 me #c 3 :topic", ":srv 323 me :End of LIST");
            Assert.Equal(new[] { "text |Welcome", "text |2 users", "text |- srv MOTD", "text |- hello", "text |<#Error> - Closing link",
                "text |<#Error> - No such nick", "text |are supported" }, session.Events);
        }
    }
}
