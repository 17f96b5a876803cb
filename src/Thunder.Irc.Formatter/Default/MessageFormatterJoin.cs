/*
 * Wraps join notices in a colored Span and names Join.png as their icon. FormatManager loads it
 * from this assembly as a default formatter and runs it only for ReceiveType.Join, after any
 * custom formatters that did not cancel.
 */
#region Using Directives

using System.Globalization;
using Meebey.SmartIrc4net;

#endregion

namespace Thunder.Irc.Formatter.Default
{
    internal class MessageFormatterJoin : MessageFormatter
    {
        #region Properties

        #region MessageType

        public override ReceiveType MessageType
        {
            get
            {
                return ReceiveType.Join;
            }
        }

        #endregion

        #endregion

        #region Overrides

        #region GetImagePathCore

        protected override string GetImagePathCore()
        {
            return "/Thunder.IrcClient;component/Content/Images/Editor/Join.png";
        }

        #endregion

        #region FormatCore

        protected override void FormatCore(CancelMessageFormattingEventArgs args)
        {
            // Uses the same color as the part formatter, so joins and parts look alike.
            args.Message = string.Format(CultureInfo.InvariantCulture, "<Span Foreground=\"#FF00AA00\">{0}</Span>", args.Message);
        }

        #endregion

        #endregion
    }
}
