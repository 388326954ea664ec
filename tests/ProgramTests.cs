using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using ixvevo.Weather;
using ixvevo.WeatherLib;
using SmartCenter;
using Xunit;

namespace Weather.Tests
{
    [Collection("Feed")]
    public class ProgramTests
    {
        [Fact]
        public void UpdaterRefreshesTheWeatherOnItsTimer()
        {
            WeatherData data = new WeatherData(null);
            // GetWeather reads only the first three fields, so the request asks for ZIP code 62701
            // in Fahrenheit.
            data.ParametersString = "62701;0;Zipcode;Springfield ,IL ,USA";
            InfoUpdater updater = new InfoUpdater();
            UpdateDataDelegate update = new UpdateDataDelegate(data.UpdateCallback);
            updater.UpdateData += update;
            // The test starts no fetch itself; 200 ms is short next to WaitForChange's ten-second
            // limit.
            updater.TimerInterval = TimeSpan.FromMilliseconds(200);
            try
            {
                Assert.True(FeedFixture.WaitForChange(data, "Weather"));
                Assert.Equal("Springfield", data.Weather.SelectSingleNode(HpWeatherXmlInfo.city).Value);
            }
            finally
            {
                // Removing the handler stops later timer ticks from fetching into this data after
                // the test.
                updater.UpdateData -= update;
            }
        }

        /// <summary>
        /// Hands back a fixed document and reports success only when one is set.
        /// </summary>
        private sealed class SavedWeather : IWeatherDataProvider
        {
            public XmlDocument Data;

            public bool TryGetWeatherData(out XmlDocument data)
            {
                data = Data;
                return data != null;
            }
        }

        [Fact]
        public void WeatherModelLoadsItsProvidersWeather()
        {
            XmlDocument weather = new XmlDocument();
            weather.LoadXml("<weatherRoot/>");
            WeatherModel model = new WeatherModel(new SavedWeather { Data = weather });

            Assert.True(FeedFixture.WaitForChange(model, "State"));
            Assert.Equal(ModelState.Active, model.State);
            Assert.Same(weather, model.WeatherData);
        }

        [Fact]
        public void TraceLogWritesTraceLinesToItsFileAndCloses()
        {
            string name = "WeatherTests" + Guid.NewGuid().ToString("N");
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "MellaDor", "TouchSmart", "SmartCenter 2.0");

            TRACE.InitializeLogFile(name);
            Trace.WriteLine("weather trace line");
            // Single throws unless exactly one log file matches the test's unique name.
            string file = Directory.GetFiles(folder, name + "_*.log.txt").Single();
            // An exclusive open fails while TRACE still holds the file open.
            Assert.Throws<IOException>(() => new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose());
            TRACE.CloseLogFile();

            // After CloseLogFile the same exclusive open succeeds, and the line written earlier is
            // in the file.
            using (FileStream closed = new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            using (StreamReader reader = new StreamReader(closed))
            {
                Assert.Contains("weather trace line", reader.ReadToEnd());
            }
            File.Delete(file);
        }
    }
}
