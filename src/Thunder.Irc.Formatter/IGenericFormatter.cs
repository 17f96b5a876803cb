/*
 * Contract that FormatManager uses for formatters applied to every message: it calls Initialize
 * once at load and then Format for each message.
 */
#region Using Directives

using Meebey.SmartIrc4net;

#endregion

namespace Thunder.Irc.Formatter
{
    public interface IGenericFormatter
    {
        #region ImagePath

        string ImagePath { get; }

        #endregion

        #region Format

        void Format(MessageFormattingEventArgs args);

        #endregion

        #region Initialize

        void Initialize(FormatManager manager);

        #endregion
    }
}
