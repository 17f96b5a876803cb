/*
 * Formats channel actions: the message loses its first seven characters, and what remains follows
 * the sender's nick inside one colored Span. FormatManager loads it as a default formatter, runs
 * it only for ReceiveType.ChannelAction and reports Action.png as its icon.
 */
#region Using Directives

using System.Globalization;
using System.Security;
using Meebey.SmartIrc4net;

#endregion

namespace Thunder.Irc.Formatter.Default
{
    internal class MessageFormatterChannelAction : MessageFormatter
    {
        #region Properties

        #region MessageType

        public override ReceiveType MessageType
        {
            get
            {
                return ReceiveType.ChannelAction;
            }
        }

        #endregion

        #endregion

        #region Overrides

        #region GetImagePathCore

        protected override string GetImagePathCore()
        {
            return "/Thunder.IrcClient;component/Content/Images/Editor/Action.png";
        }

        #endregion

        #region FormatCore

        protected override void FormatCore(CancelMessageFormattingEventArgs args)
        {
            // A message shorter than seven characters makes Remove throw
            // ArgumentOutOfRangeException. Only the body was escaped before formatting, so the
            // nick is escaped on the next line.
            var action = args.Message.Remove(0, 7);
            args.Message = string.Format(CultureInfo.InvariantCulture, "<Span Foreground=\"#FFB200FF\">{0} {1}</Span>", SecurityElement.Escape(args.MessageData.Nick), action);
        }

        #endregion

        #endregion
    }
}
