namespace Thunder.IrcClient
{
	/// <summary>
	/// The server and port the client worker connects to.
	/// </summary>
	public class ConnectionInfo
	{
		public string Address { get; set; }

		public int Port { get; set; }
	}
}
