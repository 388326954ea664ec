// Stand-in for the weather provider's data feed: serves stations.xml on the prefix given as the
// first argument (http://localhost:8080/ by default) until the process is ended.
using System;
using System.IO;
using System.Threading;

namespace WeatherFeed
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://localhost:8080/";
            FeedServer server = new FeedServer(prefix, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "stations.xml"));
            server.Start();
            Console.WriteLine("Weather feed stand-in on " + prefix + " (Ctrl+C ends it)");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
