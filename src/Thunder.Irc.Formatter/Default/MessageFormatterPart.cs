/*
 * Wraps part notices in a colored Span and names Part.png as their icon. FormatManager loads it
 * from this assembly as a default formatter and runs it only for ReceiveType.Part, after any
 * custom formatters that did not cancel.
 */
#region Using Directives

using System.Globalization;
using Meebey.SmartIrc4net;

#endregion

namespace Thunder.Irc.Formatter.Default
{
    internal class MessageFormatterPart : MessageFormatter
    {
        #region Properties

        #region MessageType

        public override ReceiveType MessageType
        {
            get
            {
                return ReceiveType.Part;
            }
        }

        #endregion

        #endregion

        #region Overrides

        #region GetImagePathCore

        protected override string GetImagePathCore()
        {
            return "/Thunder.IrcClient;component/Content/Images/Editor/Part.png";
        }

        #endregion

        #region FormatCore

        protected override void FormatCore(CancelMessageFormattingEventArgs args)
        {
            // Uses the same color as the join formatter, so parts and joins look alike.
            args.Message = string.Format(CultureInfo.InvariantCulture, "<Span Foreground=\"#FF00AA00\">{0}</Span>", args.Message);
        }

        #endregion

        #endregion
    }
}
