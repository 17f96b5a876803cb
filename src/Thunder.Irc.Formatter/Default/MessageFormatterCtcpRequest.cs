#region Using Directives

using System.Globalization;
using Meebey.SmartIrc4net;

#endregion

namespace Thunder.Irc.Formatter.Default
{
    /// <summary>
    /// Shows CTCP requests in grey; no icon is given.
    /// </summary>
    internal class MessageFormatterCtcpRequest : MessageFormatter
    {
        #region Properties

        #region MessageType

        public override ReceiveType MessageType
        {
            get
            {
                return ReceiveType.CtcpRequest;
            }
        }

        #endregion

        #endregion

        #region Overrides

        #region FormatCore

        protected override void FormatCore(CancelMessageFormattingEventArgs args)
        {
            var message = args.Message;
            // The text was escaped earlier, so only the wrapping Span is markup.
            message = string.Format(CultureInfo.InvariantCulture, "<Span Foreground=\"#ff888888\">{0}</Span>", message);
            args.Message = message;
        }

        #endregion

        #endregion
    }
}
