/*
 * Wraps error text in a colored Span, and FormatManager runs it for ReceiveType.Error. It names no
 * image, so GetImagePath gives an empty string for errors unless a custom formatter supplies one.
 */
#region Using Directives

using System.Globalization;
using Meebey.SmartIrc4net;

#endregion

namespace Thunder.Irc.Formatter.Default
{
    internal class MessageFormatterError : MessageFormatter
    {
        #region Properties

        #region MessageType

        public override ReceiveType MessageType
        {
            get
            {
                return ReceiveType.Error;
            }
        }

        #endregion

        #endregion

        #region Overrides

        #region FormatCore

        protected override void FormatCore(CancelMessageFormattingEventArgs args)
        {
            args.Message = string.Format(CultureInfo.InvariantCulture, "<Span Foreground=\"#FFFF0000\">{0}</Span>", args.Message);
        }

        #endregion

        #endregion
    }
}
