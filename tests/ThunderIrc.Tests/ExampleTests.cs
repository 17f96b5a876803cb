/*
 * Runs the console example under dotnet against a loopback listener that plays the server, then
 * checks one session in order: the login and join lines sent, the line printed for a channel
 * message, and typed input forwarded before QUIT.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace ThunderIrc.Tests
{
    public class ExampleTests
    {
        [Fact]
        public void ExampleJoinsPrintsFormattedTextAndSendsTypedLines()
        {
            // Port 0 has the system pick a free port, which is read back from LocalEndpoint for
            // the arguments.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var dll = Path.Combine(AppContext.BaseDirectory.Replace(Path.Combine("tests", "ThunderIrc.Tests"), Path.Combine("examples", "ThunderIrcConsole")), "ThunderIrcConsole.dll");
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
            foreach (var arg in new[] { dll, "127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port.ToString(), "me", "#c" }) start.ArgumentList.Add(arg);
            using var example = Process.Start(start);
            using var peer = listener.AcceptTcpClient();
            var reader = new StreamReader(peer.GetStream());
            var writer = new StreamWriter(peer.GetStream()) { AutoFlush = true };
            Assert.Equal(new[] { "NICK me", "USER me 0 * :me", "JOIN #c" }, new[] { reader.ReadLine(), reader.ReadLine(), reader.ReadLine() });
            writer.Write(":bob!b@h PRIVMSG #c :hi & me\r\n");
            Assert.Equal("[#c] icon=/Thunder.IrcClient;component/Content/Images/Editor/Chat.png &lt;bob&gt; hi &amp; <Bold>me</Bold>", example.StandardOutput.ReadLine());
            example.StandardInput.WriteLine("PRIVMSG bob :yo");
            // Closing standard input ends the example's reading loop, which then sends QUIT.
            example.StandardInput.Close();
            Assert.Equal(new[] { "PRIVMSG bob :yo", "QUIT" }, new[] { reader.ReadLine(), reader.ReadLine() });
            // Closing the socket ends the example's listen loop, so it can exit.
            peer.Close();
            Assert.True(example.WaitForExit(10000));
            Assert.Equal(0, example.ExitCode);
            listener.Stop();
        }
    }
}
