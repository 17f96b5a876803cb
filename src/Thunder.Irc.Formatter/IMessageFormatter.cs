/*
 * Contract for type-specific formatters, which FormatManager groups by MessageType and whose chain
 * Cancel can stop.
 */
#region Using Directives

using Meebey.SmartIrc4net;

#endregion

namespace Thunder.Irc.Formatter
{
    public interface IMessageFormatter
    {
        string ImagePath { get; }

        ReceiveType MessageType { get; }

        void Format(CancelMessageFormattingEventArgs args);

        void Initialize(FormatManager manager);
    }

}
