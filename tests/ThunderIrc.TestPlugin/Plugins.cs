// A plug-in for the tests, copied into a Parsers/ or Formatters/ folder: it runs first and cancels
// any message that says "stop".
using Meebey.SmartIrc4net;
using Thunder.Irc.Formatter;
using Thunder.Irc.Parser;

namespace ThunderIrc.TestPlugin
{
    public class PluginParser : MessageParser
    {
        public override ReceiveType MessageType => ReceiveType.ChannelMessage;

        protected override void ParseCore(CancelMessageProcessingEventArgs args)
        {
            Manager.WriteText(args.MessageData.Channel, args.MessageData, "plugin: " + args.MessageData.Message);
            args.Cancel = args.MessageData.Message.Contains("stop");
        }
    }

    public class PluginFormatter : MessageFormatter
    {
        public override ReceiveType MessageType => ReceiveType.ChannelMessage;

        protected override string GetImagePathCore() => "plugin.png";

        protected override void FormatCore(CancelMessageFormattingEventArgs args)
        {
            args.Cancel = args.Message.Contains("stop");
            args.Message = args.Cancel ? args.Message : "[" + args.Message + "]";
        }
    }
}
