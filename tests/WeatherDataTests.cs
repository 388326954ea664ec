using System.Xml;
using ixvevo.WeatherLib;
using Xunit;

namespace Weather.Tests
{
    [Collection("Feed")]
    public class WeatherDataTests
    {
        private readonly FeedFixture _feed;

        public WeatherDataTests(FeedFixture feed)
        {
            _feed = feed;
        }

        private static WeatherData Fetch(string parametersString)
        {
            // WeatherData posts its result to the dispatcher of the thread that built it, so it
            // has to be built here, where WaitForChange pumps that dispatcher.
            WeatherData data = new WeatherData(null);
            data.ParametersString = parametersString;
            data.UpdateCallback(null, null);
            Assert.True(FeedFixture.WaitForChange(data, "Weather"));
            return data;
        }

        private static string Read(XmlDocument weather, string xpath)
        {
            return weather.SelectSingleNode(xpath).Value;
        }

        [Fact]
        public void UpdateFetchesTheSavedLocationsWeatherInItsUnits()
        {
            WeatherData data = Fetch("95014;1;Zipcode;Cupertino ,CA ,USA");

            Assert.False(WeatherStations.IsNetworkLost);
            Assert.Equal("Cupertino", Read(data.Weather, HpWeatherXmlInfo.city));
            Assert.Equal("c", Read(data.Weather, HpWeatherXmlInfo.unitsNode + "/@temperature"));
            Assert.Equal("16", Read(data.Weather, HpWeatherXmlInfo.todayNode + "/@temp"));
            Assert.Equal(5, data.Weather.SelectNodes(HpWeatherXmlInfo.forecastNode).Count);
        }

        [Fact]
        public void UpdateFetchesACityCodeLocationsOwnStation()
        {
            // Field 2 "Citycode" makes the request send CityCode=70001 rather than a ZIP code.
            WeatherData data = Fetch("70001;0;Citycode;London,United Kingdom");

            Assert.Equal("London", Read(data.Weather, HpWeatherXmlInfo.city));
            Assert.Equal("46", Read(data.Weather, HpWeatherXmlInfo.todayNode + "/@temp"));
        }

        [Fact]
        public void UpdateWithTheFeedDownClearsTheWeatherAndFlagsTheNetwork()
        {
            // With the listener closed the request fails with a WebException, which sets
            // IsNetworkLost and stores null; the finally block restarts the feed, which every test
            // in the Feed collection shares.
            _feed.Server.Stop();
            try
            {
                WeatherData data = Fetch("95014;0;Zipcode");

                Assert.Null(data.Weather);
                Assert.True(WeatherStations.IsNetworkLost);
            }
            finally
            {
                _feed.Server.Start();
            }
        }
    }
}
