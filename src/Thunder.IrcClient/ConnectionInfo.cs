namespace Thunder.IrcClient
{
	/// <summary>
	/// The server and port the client worker connects to, and the channel it joins once logged in.
	/// </summary>
	public class ConnectionInfo
	{
		public string Address { get; set; }

		public int Port { get; set; }

		public string Channel { get; set; }
	}
}
