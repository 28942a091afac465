/*
 * Example for the Gets libraries. On the XML settings file given as its argument it reads a value
 * through XmlSettings, writes one and saves the file, logging each step through
 * LoggerRepositoryWrapper (log4net, to the console); it puts what it read and wrote into a
 * Gets.Utils ObservableRangeCollection, and opens and closes a document in a Workspace.
 */
using System;
using System.Linq;
using Gets.Api.UIDevelopment.ViewModels;
using Gets.CrosscuttingConcerns;
using Gets.Utils;
using log4net.Appender;
using log4net.Layout;

namespace GetsExample
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: GetsExample <settings.xml>");
                return 2;
            }

            var appender = new ConsoleAppender { Layout = new PatternLayout("%-5level %logger - %message%newline") };
            ILoggerProvider loggers = new LoggerRepositoryWrapper("GetsExample", new IAppender[] { appender });
            ILogger log = loggers.GetLogger("Example");

            ISettings settings = new XmlSettings(args[0]);
            log.Info("Loaded settings {0}", args[0]);
            string title = settings.Read<string>(@"Component\Title");
            log.Info(@"Read Component\Title = {0}", title);
            int runCount = settings.Read<int>(@"User\RunCount") + 1;
            settings.Write(@"User\RunCount", runCount);
            log.Info(@"Wrote User\RunCount = {0}", runCount);
            settings.Save();
            log.Info("Saved settings, changes pending: {0}", settings.HaveChanged);

            var values = new ObservableRangeCollection<string>();
            values.CollectionChanged += (sender, e) => log.Info("Collection {0}: {1}", e.Action, string.Join(", ", values));
            values.AddRange(new[] { title, runCount.ToString() });

            var workspace = new Workspace(new ConsoleBusyIndicator());
            workspace.RegisterFactory(typeof(string), content => new TextDocument((string)content));
            workspace.OpenDocument(title);
            log.Info("Opened document '{0}', active: {1}, open documents: {2}",
                workspace.Documents.Single().Title, workspace.Documents.Single().IsActive, workspace.Documents.Count);
            log.Info("Closed document: {0}, open documents: {1}", workspace.CloseDocument(title), workspace.Documents.Count);
            return 0;
        }

        /// <summary>A document named after its content.</summary>
        private sealed class TextDocument : DocumentViewModel
        {
            public TextDocument(string name)
            {
                DocumentName = name;
            }

            public override bool IsDirty
            {
                get { return false; }
            }
        }

        /// <summary>The Workspace's busy indicator, on the console.</summary>
        private sealed class ConsoleBusyIndicator : IBusyIndicator
        {
            public string Message { get; set; }

            public double ProgressPercent { get; set; }

            public bool IsIndeterminate { get; set; }

            public void Show()
            {
                Show(Message ?? string.Empty);
            }

            public void Show(string message)
            {
                Console.WriteLine("busy: {0}", message);
            }

            public void Close()
            {
                Console.WriteLine("busy: done");
            }
        }
    }
}
