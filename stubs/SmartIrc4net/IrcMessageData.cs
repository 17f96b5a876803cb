// Stand-in for SmartIrc4net (Meebey.SmartIrc4net), which no registry here serves: one incoming IRC
// line, and the sorting of a raw line into its kind, written from Thunder IRC's callers.
using System;
using System.Collections.Generic;

namespace Meebey.SmartIrc4net
{
    public class IrcMessageData
    {
        public IrcMessageData(IrcClient ircclient, string from, string nick, string ident, string host, string channel, string message, string rawmessage, ReceiveType type, ReplyCode replycode)
        {
            Irc = ircclient;
            From = from;
            Nick = nick;
            Ident = ident;
            Host = host;
            Channel = channel;
            Message = message;
            RawMessage = rawmessage;
            RawMessageArray = (rawmessage ?? string.Empty).Split(' ');
            Type = type;
            ReplyCode = replycode;
        }

        public IrcClient Irc { get; private set; }
        public string From { get; private set; }
        public string Nick { get; private set; }
        public string Ident { get; private set; }
        public string Host { get; private set; }
        public string Channel { get; private set; }
        public string Message { get; private set; }
        public string RawMessage { get; private set; }
        public string[] RawMessageArray { get; private set; }
        public ReceiveType Type { get; private set; }
        public ReplyCode ReplyCode { get; private set; }

        /// <summary>Splits a raw line into prefix, command and parameters and sorts it by kind.</summary>
        internal static IrcMessageData Parse(IrcClient client, string line)
        {
            string from = null, nick = null, ident = null, host = null, rest = line;
            if (rest.StartsWith(":", StringComparison.Ordinal))
            {
                var space = rest.IndexOf(' ');
                from = space < 0 ? rest.Substring(1) : rest.Substring(1, space - 1);
                rest = space < 0 ? string.Empty : rest.Substring(space + 1);
                var bang = from.IndexOf('!');
                var at = from.IndexOf('@');
                nick = bang < 0 ? (at < 0 ? from : from.Substring(0, at)) : from.Substring(0, bang);
                if (bang >= 0) ident = at > bang ? from.Substring(bang + 1, at - bang - 1) : from.Substring(bang + 1);
                if (at >= 0) host = from.Substring(at + 1);
            }

            var args = new List<string>();
            while (rest.Length > 0)
            {
                if (rest.StartsWith(":", StringComparison.Ordinal))
                {
                    args.Add(rest.Substring(1));
                    break;
                }
                var space = rest.IndexOf(' ');
                if (space < 0)
                {
                    args.Add(rest);
                    break;
                }
                if (space > 0) args.Add(rest.Substring(0, space));
                rest = rest.Substring(space + 1);
            }

            var command = args.Count > 0 ? args[0].ToUpperInvariant() : string.Empty;
            var message = args.Count > 1 ? args[args.Count - 1] : string.Empty;
            string channel = null;
            var type = ReceiveType.Unknown;
            var reply = ReplyCode.Null;
            int number;
            if (command.Length == 3 && int.TryParse(command, out number))
            {
                reply = (ReplyCode)number;
                // Numerics outside these ranges stay Unknown, while SmartIrc4net sorts more of
                // them, such as WHO and WHOIS replies, into kinds of their own.
                if (number >= 1 && number <= 4) type = ReceiveType.Login;
                else if (number >= 251 && number <= 255) type = ReceiveType.Info;
                else if (number >= 321 && number <= 323) type = ReceiveType.List;
                else if (number == 353 || number == 366) type = ReceiveType.Name;
                else if (number == 372 || number == 375 || number == 376) type = ReceiveType.Motd;
                else if (number >= 400 && number <= 599) type = ReceiveType.ErrorMessage;
                // 322 <me> <channel> ..., 353 <me> <=|*|@> <channel> :names, 366 <me> <channel> :...
                if (number == 322 || number == 366) channel = Arg(args, 2);
                if (number == 353) channel = Arg(args, 3);
            }
            else
            {
                // NOTICE, NICK, KICK, MODE and TOPIC lines stay Unknown here, while SmartIrc4net
                // gives each of these its own ReceiveType.
                switch (command)
                {
                    case "ERROR":
                        type = ReceiveType.Error;
                        break;
                    case "JOIN":
                        type = ReceiveType.Join;
                        channel = Arg(args, 1);
                        break;
                    case "PART":
                        type = ReceiveType.Part;
                        channel = Arg(args, 1);
                        break;
                    case "QUIT":
                        type = ReceiveType.Quit;
                        break;
                    case "PRIVMSG":
                        var target = Arg(args, 1) ?? string.Empty;
                        var toChannel = target.Length > 0 && "#&+!".IndexOf(target[0]) >= 0;
                        var ctcp = message.Length > 1 && message[0] == '\x01' && message[message.Length - 1] == '\x01';
                        if (toChannel) channel = target;
                        // A private ACTION becomes a CtcpRequest here, while SmartIrc4net reports
                        // it as a QueryAction.
                        if (ctcp && toChannel && message.StartsWith("\u0001ACTION ", StringComparison.Ordinal)) type = ReceiveType.ChannelAction;
                        else if (ctcp) type = ReceiveType.CtcpRequest;
                        else type = toChannel ? ReceiveType.ChannelMessage : ReceiveType.QueryMessage;
                        break;
                }
            }
            return new IrcMessageData(client, from, nick, ident, host, channel, message, line, type, reply);
        }

        private static string Arg(List<string> args, int index)
        {
            return index < args.Count ? args[index] : null;
        }
    }
}
