/*
 * Base for formatters bound to one ReceiveType, found by FormatManager through reflection and
 * created with a parameterless constructor. Initialize stores the manager and then calls
 * InitializeCore, so setup there can use Manager. Format forwards to FormatCore, which may rewrite
 * args.Message or set args.Cancel. The empty defaults leave the text alone and name no image.
 */
#region Using Directives

using Meebey.SmartIrc4net;

#endregion

namespace Thunder.Irc.Formatter
{
    public abstract class MessageFormatter : IMessageFormatter
    {
        #region IMessageFormatter Members

        #region MessageType

        /// <summary>
        /// FormatManager reads this once, after Initialize, to choose the list the instance joins.
        /// </summary>
        public abstract ReceiveType MessageType
        {
            get;
        }

        #endregion

        #region ImagePath

        public string ImagePath
        {
            get
            {
                return GetImagePathCore();
            }
        }

        #endregion

        #region Manager

        public FormatManager Manager
        {
            get;
            private set;
        }

        #endregion
        
        #region Format

        public void Format(CancelMessageFormattingEventArgs args)
        {
            FormatCore(args);
        }

        #endregion

        #region Initialize

        public void Initialize(FormatManager manager)
        {
            Manager = manager;
            InitializeCore();
        }

        #endregion

        #endregion

        #region Virtual Methods

        protected virtual string GetImagePathCore()
        {
            return string.Empty;
        }

        #region FormatCore

        protected virtual void FormatCore(CancelMessageFormattingEventArgs args)
        {
        }

        #endregion

        #region InitializeCore

        protected virtual void InitializeCore()
        {
        }

        #endregion

        #endregion
    }
}
