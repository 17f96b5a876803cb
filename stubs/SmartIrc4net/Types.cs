// Stand-in for SmartIrc4net (Meebey.SmartIrc4net), which no registry here serves: the enums, event
// arguments and helpers that Thunder IRC calls, written from its callers.
using System;

namespace Meebey.SmartIrc4net
{
    public enum ReceiveType
    {
        Unknown, Login, Info, Motd, List, Name, Join, Part, Quit, Error, ErrorMessage,
        ChannelMessage, ChannelAction, QueryMessage, CtcpRequest
    }

    /// <summary>Numeric replies by their RFC 2812 numbers.</summary>
    public enum ReplyCode
    {
        Null = 0,
        EndOfStats = 219,
        EndOfWho = 315,
        EndOfWhoIs = 318,
        ListStart = 321,
        List = 322,
        ListEnd = 323,
        EndOfInviteList = 347,
        EndOfExceptionList = 349,
        NameReply = 353,
        EndOfLinks = 365,
        EndOfNames = 366,
        EndOfBanList = 368,
        EndOfWhoWas = 369,
        EndOfInfo = 374,
        EndOfMotd = 376,
        EndOfUsers = 394
    }

    /// <summary>
    /// Only Message is here, while SmartIrc4net's SendType also has Action, Notice, CtcpReply and
    /// CtcpRequest.
    /// </summary>
    public enum SendType
    {
        Message
    }

    public static class Rfc2812
    {
        public static string List()
        {
            return "LIST";
        }
    }

    public class IrcEventArgs : EventArgs
    {
        public IrcEventArgs(IrcMessageData data)
        {
            Data = data;
        }

        public IrcMessageData Data { get; private set; }
    }

    public class NickChangeEventArgs : EventArgs
    {
        public NickChangeEventArgs(string newNickname)
        {
            NewNickname = newNickname;
        }

        public string NewNickname { get; private set; }
    }

    public class CouldNotConnectException : Exception
    {
        public CouldNotConnectException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
