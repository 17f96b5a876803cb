// The libraries' example: connects to an IRC server, runs the parser and the formatter as the
// Thunder IRC client joins them, prints every event and text line, and sends each line typed on
// standard input as a raw IRC line.
using System;
using System.Threading;
using Meebey.SmartIrc4net;
using Thunder.Irc.Formatter;
using Thunder.Irc.Parser;

if (args.Length != 4)
{
    Console.Error.WriteLine("usage: dotnet run --project examples/ThunderIrcConsole -- HOST PORT NICK #CHANNEL");
    return 2;
}

var client = new IrcClient();
var parserManager = new ParserManager(client);
var formatManager = new FormatManager(client);
parserManager.Initialize();
formatManager.Initialize();
parserManager.ShowJoinPart = true;
client.OnRawMessage += (sender, e) => parserManager.ParseMessage(e.Data);

parserManager.ChannelOpened += channel => Console.WriteLine("channel opened: " + channel);
parserManager.ChannelClosed += channel => Console.WriteLine("channel closed: " + channel);
parserManager.ChannelAdded += channel => Console.WriteLine("channel added: " + channel);
parserManager.MemberAdded += (channel, name) => Console.WriteLine("member added: " + channel + " " + name);
parserManager.MemberRemoved += (channel, name) => Console.WriteLine("member removed: " + (channel.Length == 0 ? "(every channel)" : channel) + " " + name);
parserManager.TextAdded += (channel, data, message) =>
{
    // As MainWindow.ParserManager_TextAdded: control codes out, then the formatter's markup and icon.
    message = message.Replace("\x01", "").Replace("\x02", "").Replace("\x03", "");
    Console.WriteLine("[{0}] icon={1} {2}", string.IsNullOrEmpty(channel) ? "Status" : channel, formatManager.GetImagePath(data), formatManager.FormatMessage(data, message));
};

try
{
    client.Connect(args[0], int.Parse(args[1]));
}
catch (CouldNotConnectException ex)
{
    Console.Error.WriteLine(ex.Message);
    return 1;
}
client.Login(new[] { args[2] }, args[2]);
client.RfcJoin(args[3]);

new Thread(() =>
{
    string line;
    while ((line = Console.ReadLine()) != null)
    {
        client.WriteLine(line);
    }
    client.RfcQuit();
}) { IsBackground = true }.Start();

while (client.IsConnected)
{
    client.ListenOnce(true);
}
return 0;
