/*
 * Turns raw IRC message text into escaped markup by running three groups of formatters found
 * through reflection. Initialize fills the groups: custom ones come from DLLs in a Formatters
 * folder under the current directory, and default and generic ones come from this assembly. Until
 * Initialize runs, FormatMessage only escapes the text. FormatMessage runs the custom and then the
 * default formatters for the message's ReceiveType, and then every generic formatter, each seeing
 * the previous output.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security;
using Meebey.SmartIrc4net;

#endregion

namespace Thunder.Irc.Formatter
{
    public sealed class FormatManager
    {
        #region Public Properties

        public IrcClient IrcClient
        {
            get;
            private set;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Holds the plug-in formatters keyed by the ReceiveType each reports. Several per type are
        /// kept in load order, and all of them are consulted before the defaults.
        /// </summary>
        private readonly Dictionary<ReceiveType, List<IMessageFormatter>> customFormatters = new Dictionary<ReceiveType, List<IMessageFormatter>>();

        private readonly Dictionary<ReceiveType, List<IMessageFormatter>> defaultFormatters = new Dictionary<ReceiveType, List<IMessageFormatter>>();

        private readonly List<IGenericFormatter> genericFormatters = new List<IGenericFormatter>();

        #endregion

        #region Constructors

        public FormatManager(IrcClient client)
        {
            IrcClient = client;
        }

        #endregion

        #region Public Methods

        public string FormatMessage(IrcMessageData data, string message)
        {
            // For example "a<b" reaches the formatters as "a&lt;b".
            var eventArgs = new CancelMessageFormattingEventArgs(data, SecurityElement.Escape(message));
            if (customFormatters.ContainsKey(data.Type))
            {
                foreach (var formatter in customFormatters[data.Type])
                {
                    formatter.Format(eventArgs);
                    if (eventArgs.Cancel)
                    {
                        break;
                    }
                }
            }
            // A cancelled run returns at once and skips the default and generic formatters, so the
            // custom formatter's text is final.
            if (eventArgs.Cancel)
            {
                return eventArgs.Message;
            }

            if (defaultFormatters.ContainsKey(data.Type))
            {
                // Cancel is not checked here. Every default formatter for the type runs, and one
                // that sets Cancel does not stop the generic formatters.
                foreach (var formatter in defaultFormatters[data.Type])
                {
                    formatter.Format(eventArgs);
                }
            }

            foreach (var formatter in genericFormatters)
            {
                // Each generic formatter gets a fresh args object holding the current text. Its
                // result is copied back, so the chain continues through eventArgs.
                var args = new MessageFormattingEventArgs(eventArgs.MessageData, eventArgs.Message);
                formatter.Format(args);
                eventArgs.Message = args.Message;
            }
            return eventArgs.Message;
        }

        /// <summary>
        /// Custom formatters load first. A second call appends another instance of every formatter,
        /// so each would then run twice per message.
        /// </summary>
        public void Initialize()
        {
            LoadCustomFormatters();
            LoadDefaultFormatters();
            LoadGenericFormatters();
        }

        #endregion

        #region Private Methods

        #region LoadFormatters

        #region LoadCustomFormatters

        private void LoadCustomFormatters()
        {
            if (!Directory.Exists("Formatters"))
            {
                return;
            }
            var path = Path.Combine(Environment.CurrentDirectory, "Formatters");
            var files = Directory.GetFiles(path, "*.dll");

            foreach (var file in files)
            {
                try
                {
                    // A BadImageFormatException, such as one from a native DLL, skips the file.
                    // Other exceptions, for example from a formatter's constructor or Initialize,
                    // leave Initialize.
                    LoadFormatters(Assembly.LoadFile(file), customFormatters);
                }
                catch (BadImageFormatException)
                {
                    continue;
                }
                catch (ReflectionTypeLoadException)
                {
                    // A plug-in whose dependencies cannot be loaded is skipped like any other bad file.
                    continue;
                }
            }
        }

        #endregion

        #region LoadDefaultFormatters

        private void LoadDefaultFormatters()
        {
            LoadFormatters(Assembly.GetAssembly(GetType()), defaultFormatters);
        }

        #endregion

        private void LoadFormatters(Assembly assembly, IDictionary<ReceiveType, List<IMessageFormatter>> formatters)
        {
            var types = assembly.GetTypes();

            foreach (var type in types)
            {
                // Only classes deriving from MessageFormatter are picked up, and each needs a
                // public parameterless constructor. A type that implements IMessageFormatter
                // directly is ignored.
                if (type.IsSubclassOf(typeof(MessageFormatter)))
                {
                    var formatter = Activator.CreateInstance(type) as IMessageFormatter;
                    if (formatter != null)
                    {
                        formatter.Initialize(this);

                        // Formatters sharing a ReceiveType share one list and run in the order
                        // GetTypes returned them.
                        if (!formatters.ContainsKey(formatter.MessageType))
                        {
                            formatters.Add(formatter.MessageType, new List<IMessageFormatter>());
                        }
                        formatters[formatter.MessageType].Add(formatter);
                    }
                }
            }
        }

        #region LoadGenericFormatters

        private void LoadGenericFormatters()
        {
            var types = Assembly.GetAssembly(GetType()).GetTypes();

            foreach (var type in types)
            {
                if (type.IsSubclassOf(typeof(GenericFormatter)))
                {
                    var formatter = Activator.CreateInstance(type) as IGenericFormatter;
                    if (formatter != null)
                    {
                        formatter.Initialize(this);
                        genericFormatters.Add(formatter);
                    }
                }
            }
        }

        #endregion

        #endregion

        public string GetImagePath(IrcMessageData data)
        {
            // Returns the first non-empty ImagePath, checking custom formatters before default
            // ones. For example, a channel action gets Action.png unless a custom action formatter
            // names another image. Generic formatters are never asked.
            if (customFormatters.ContainsKey(data.Type))
            {
                foreach (var formatter in customFormatters[data.Type])
                {
                    if (!string.IsNullOrEmpty(formatter.ImagePath))
                    {
                        return formatter.ImagePath;
                    }
                }
            }
            if (defaultFormatters.ContainsKey(data.Type))
            {
                foreach (var formatter in defaultFormatters[data.Type])
                {
                    if (!string.IsNullOrEmpty(formatter.ImagePath))
                    {
                        return formatter.ImagePath;
                    }
                }
            }
            // Types with no formatter, or none naming an image, such as errors, get an empty
            // string.
            return string.Empty;
        }

        #endregion
    }
}
