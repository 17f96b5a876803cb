namespace Thunder.IrcClient
{
	/// <summary>
	/// The state of the connection, as the status bar shows it.
	/// </summary>
	public enum ConnectionState
	{
		Connected,
		Connecting,
		Disconnected,
		Disconnecting
	}
}
