/*
 * Base for formatters that run on every message after the type-specific ones. Initialize stores
 * the FormatManager before calling InitializeCore, so a subclass can use Manager there and in
 * FormatCore, for instance to read the client's current nickname. Format only forwards to
 * FormatCore, whose empty default leaves the text unchanged.
 */
namespace Thunder.Irc.Formatter
{
    public abstract class GenericFormatter : IGenericFormatter
    {
        #region Public Properties

        #region Manager

        public FormatManager Manager
        {
            get;
            private set;
        }

        #endregion

        #region ImagePath

        /// <summary>
        /// Calls GetImagePathCore on every read, not once.
        /// </summary>
        public string ImagePath
        {
            get
            {
                return GetImagePathCore();
            }
        }

        #endregion

        #endregion

        #region Public Methods

        #region Format

        public void Format(MessageFormattingEventArgs args)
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

        protected virtual void FormatCore(MessageFormattingEventArgs args)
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
