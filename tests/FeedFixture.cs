using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Windows.Threading;
using WeatherFeed;
using Xunit;

namespace Weather.Tests
{
    /// <summary>
    /// Starts the feed stand-in where the tests' App.config points FeedUrl.
    /// </summary>
    public sealed class FeedFixture : IDisposable
    {
        public FeedServer Server { get; private set; }

        public FeedFixture()
        {
            Uri feedUrl = new Uri(ConfigurationManager.AppSettings["FeedUrl"]);
            Server = new FeedServer(feedUrl.GetLeftPart(UriPartial.Authority) + "/",
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "stations.xml"));
            Server.Start();
        }

        public void Dispose()
        {
            Server.Stop();
        }

        /// <summary>
        /// Runs this thread's dispatcher until the source reports the property changed, or ten
        /// seconds pass. Returns whether it was reported.
        /// </summary>
        public static bool WaitForChange(INotifyPropertyChanged source, string propertyName)
        {
            bool changed = false;
            DispatcherFrame frame = new DispatcherFrame();
            PropertyChangedEventHandler handler = (sender, e) =>
            {
                if (e.PropertyName == propertyName)
                {
                    changed = true;
                    frame.Continue = false;
                }
            };
            DispatcherTimer timer = new DispatcherTimer(TimeSpan.FromSeconds(10), DispatcherPriority.Normal,
                (sender, e) => frame.Continue = false, Dispatcher.CurrentDispatcher);
            source.PropertyChanged += handler;
            Dispatcher.PushFrame(frame);
            source.PropertyChanged -= handler;
            timer.Stop();
            return changed;
        }
    }

    /// <summary>
    /// The tests share the feed and static state, so they run one at a time in this collection.
    /// </summary>
    [CollectionDefinition("Feed")]
    public class FeedCollection : ICollectionFixture<FeedFixture>
    {
    }
}
