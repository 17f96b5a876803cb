/*
 * Connects a real IrcClient to a loopback listener that the test drives as the server, feeds each
 * raw line to ParserManager and records every parser event as a string in Events. Parallel tests
 * are disabled because the constructor changes the process-wide current directory while the
 * managers initialize. Send writes a line and pumps the client once per line, so all events are
 * recorded before it returns. Receive reads what the client wrote back, and Format formats the
 * most recent text through FormatManager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Meebey.SmartIrc4net;
using Thunder.Irc.Formatter;
using Thunder.Irc.Parser;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ThunderIrc.Tests
{
    /// <summary>
    /// Plays the server on 127.0.0.1: the IrcClient connects and logs in as "me", and both libraries
    /// are joined to it as the client joins them.
    /// </summary>
    public sealed class Session : IDisposable
    {
        public readonly IrcClient Client = new IrcClient();
        public readonly ParserManager Parser;
        public readonly FormatManager Formatter;
        /// <summary>
        /// Entries are "opened X", "closed X", "added X", "member+ channel name", "member- channel
        /// name" or "text channel|message".
        /// </summary>
        public readonly List<string> Events = new List<string>();
        /// <summary>
        /// Keeps the message data behind each text so that Format can use the most recent one.
        /// </summary>
        public readonly List<(IrcMessageData Data, string Message)> Texts = new List<(IrcMessageData Data, string Message)>();
        /// <summary>
        /// Port 0 lets the system choose a free port, which is read back from LocalEndpoint when
        /// connecting.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly TcpClient peer;
        private readonly StreamReader reader;

        public Session(bool showJoinPart = true, string pluginFolder = null)
        {
            // The plugin folder is created relative to a temporary current directory, and both
            // Initialize calls run while it is current; the finally block restores the directory
            // even if they throw.
            var previous = Environment.CurrentDirectory;
            if (pluginFolder != null)
            {
                Environment.CurrentDirectory = Directory.CreateTempSubdirectory().FullName;
                Directory.CreateDirectory(pluginFolder);
                File.Copy(Path.Combine(AppContext.BaseDirectory, "ThunderIrc.TestPlugin.dll"), Path.Combine(pluginFolder, "ThunderIrc.TestPlugin.dll"));
                // Beside it a DLL whose dependencies (WPF) cannot be loaded here: it is skipped.
                var client = AppContext.BaseDirectory.Replace(Path.Combine("tests", "ThunderIrc.Tests"), Path.Combine("src", "Thunder.IrcClient")).Replace("net10.0", "net10.0-windows");
                File.Copy(Path.Combine(client, "Thunder.IrcClient.dll"), Path.Combine(pluginFolder, "Thunder.IrcClient.dll"));
            }
            // ShowJoinPart is set before Initialize runs and before any line is parsed.
            Parser = new ParserManager(Client) { ShowJoinPart = showJoinPart };
            Formatter = new FormatManager(Client);
            try
            {
                Parser.Initialize();
                Formatter.Initialize();
            }
            finally
            {
                Environment.CurrentDirectory = previous;
            }
            // Handlers are attached before Connect so that every line the server side writes
            // reaches the parser.
            Client.OnRawMessage += (sender, e) => Parser.ParseMessage(e.Data);
            Parser.ChannelOpened += channel => Events.Add("opened " + channel);
            Parser.ChannelClosed += channel => Events.Add("closed " + channel);
            Parser.ChannelAdded += channel => Events.Add("added " + channel);
            Parser.MemberAdded += (channel, name) => Events.Add("member+ " + channel + " " + name);
            Parser.MemberRemoved += (channel, name) => Events.Add("member- " + channel + " " + name);
            Parser.TextAdded += (channel, data, message) =>
            {
                Events.Add("text " + channel + "|" + message);
                Texts.Add((data, message));
            };
            listener.Start();
            // Connect completes against the listener's backlog, so the client can be accepted
            // after it returns.
            Client.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            peer = listener.AcceptTcpClient();
            reader = new StreamReader(peer.GetStream());
            Client.Login(new[] { "me" }, "Real Name");
            // Consumes the two lines Login writes, so a test's Receive starts with the client's
            // replies.
            Receive();
            Receive();
        }

        /// <summary>Writes each line as the server and lets the client handle it.</summary>
        public Session Send(params string[] lines)
        {
            foreach (var line in lines)
            {
                var bytes = System.Text.Encoding.UTF8.GetBytes(line + "\r\n");
                peer.GetStream().Write(bytes, 0, bytes.Length);
                // Blocks until the client has read and handled this one line, so events follow the
                // order of the lines sent.
                Client.ListenOnce(true);
            }
            return this;
        }

        /// <summary>The next line the server side receives.</summary>
        public string Receive()
        {
            return reader.ReadLine();
        }

        /// <summary>Formats the last text as MainWindow.ParserManager_TextAdded does.</summary>
        public string Format(out string imagePath)
        {
            var (data, message) = Texts[Texts.Count - 1];
            imagePath = Formatter.GetImagePath(data);
            // Throws if no text was raised. The \x01–\x03 control bytes are stripped before
            // formatting, so the ACTION markers never reach the formatter.
            return Formatter.FormatMessage(data, message.Replace("\x01", "").Replace("\x02", "").Replace("\x03", ""));
        }

        public void Dispose()
        {
            // The client disconnects before the server-side socket and listener are closed.
            Client.Disconnect();
            peer.Dispose();
            listener.Stop();
        }
    }
}
