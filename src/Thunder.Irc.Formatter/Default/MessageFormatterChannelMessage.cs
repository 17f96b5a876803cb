#region Using Directives

using System.Globalization;
using System.Security;
using Meebey.SmartIrc4net;

#endregion

namespace Thunder.Irc.Formatter.Default
{
    /// <summary>
    /// Prefixes channel text with the sender in angle brackets.
    /// </summary>
    internal class MessageFormatterChannelMessage : MessageFormatter
    {
        #region Properties

        #region MessageType

        public override ReceiveType MessageType
        {
            get
            {
                return ReceiveType.ChannelMessage;
            }
        }

        #endregion

        #endregion

        #region Overrides

        #region GetImagePathCore

        protected override string GetImagePathCore()
        {
            return "/Thunder.IrcClient;component/Content/Images/Editor/Chat.png";
        }

        #endregion

        #region FormatCore

        protected override void FormatCore(CancelMessageFormattingEventArgs args)
        {
            // The nick is escaped here because only the message body was escaped earlier. The
            // brackets are written as entities so they display as text, as in "&lt;bob&gt; hi".
            args.Message = string.Format(CultureInfo.InvariantCulture, "&lt;{0}&gt; {1}", SecurityElement.Escape(args.MessageData.Nick), args.Message);
        }

        #endregion

        #endregion
    }
}
