/*
 * Carries an IRC message's data and its text through the type-specific formatters, which rewrite
 * Message in place. MessageData is fixed at construction, and a custom formatter that sets Cancel
 * ends formatting with Message as it then stands.
 */
#region Using Directives

using System.ComponentModel;
using Meebey.SmartIrc4net;

#endregion

namespace Thunder.Irc.Formatter
{
    public class CancelMessageFormattingEventArgs : CancelEventArgs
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

        public CancelMessageFormattingEventArgs(IrcMessageData data, string message)
        {
            Message = message;
            MessageData = data;
        }

        #endregion
    }
}
