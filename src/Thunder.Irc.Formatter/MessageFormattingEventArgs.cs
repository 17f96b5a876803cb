/*
 * Carries message data and text to the generic formatters, with no way to stop the chain.
 * FormatManager builds a new one for each generic formatter and copies Message back afterwards.
 */
#region Using Directives

using System;
using Meebey.SmartIrc4net;

#endregion

namespace Thunder.Irc.Formatter
{
    public class MessageFormattingEventArgs : EventArgs
    {
        #region Public Properties

        #region MessageData

        public IrcMessageData MessageData
        {
            get;
            private set;
        }

        #endregion

        #region Message

        public string Message
        {
            get;
            set;
        }

        #endregion

        #endregion

        #region Constructors

        public MessageFormattingEventArgs(IrcMessageData data, string message)
        {
            Message = message;
            MessageData = data;
        }

        #endregion
    }
}
