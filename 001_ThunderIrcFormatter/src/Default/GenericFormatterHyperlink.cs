namespace Thunder.Irc.Formatter.Default
{
    /// <summary>
    /// Loaded like every general formatter; leaves the message unchanged.
    /// </summary>
    internal class GenericFormatterHyperlink : GenericFormatter
    {
        protected override void FormatCore(MessageFormattingEventArgs args)
        {
        }
    }

}
