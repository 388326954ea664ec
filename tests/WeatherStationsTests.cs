using System.Linq;
using System.Xml;
using ixvevo.WeatherLib;
using Xunit;

namespace Weather.Tests
{
    /// <summary>
    /// Station settings under this class's own name, where no test saves a location.
    /// </summary>
    public class UnsavedStations : WeatherStations
    {
    }

    [Collection("Feed")]
    public class WeatherStationsTests
    {
        private readonly FeedFixture _feed;

        public WeatherStationsTests(FeedFixture feed)
        {
            _feed = feed;
        }

        [Fact]
        public void SearchListsEveryMatchingLocation()
        {
            // Passing a search text to the constructor is all it takes to start the lookup; the
            // test only waits for the result.
            WeatherStations stations = new WeatherStations("Springfield");

            Assert.True(FeedFixture.WaitForChange(stations, "AwsStations"));
            Assert.False(WeatherStations.IsNetworkLost);
            string[] found = stations.AwsStations.SelectNodes(HpStationXmlInfo.LocationNode).Cast<XmlElement>()
                .Select(l => string.Join("|", new[] { "citytype", "zipcode", "citycode", "city", "state", "country" }
                    .Select(a => l.Attributes.GetNamedItem(a).Value)))
                .ToArray();
            // Both Springfield stations are ZIP stations, so citytype is "0" and the citycode
            // attribute is empty.
            Assert.Equal(new[] { "0|62701||Springfield|IL|USA", "0|65801||Springfield|MO|USA" }, found);
        }

        [Fact]
        public void SearchRulesAcceptZipCodesAndNamesOnly()
        {
            Assert.True(WeatherStations.IsValidZipCode("95014"));
            Assert.False(WeatherStations.IsValidZipCode("9501"));
            // The third character is the letter O, not a zero, so the code fails although it has
            // five characters.
            Assert.False(WeatherStations.IsValidZipCode("95O14"));

            Assert.True(WeatherStations.IsValidName("O'Fallon"));
            Assert.True(WeatherStations.IsValidName("Springfield"));
            // St. Louis is rejected for its period or space, while the apostrophe in O'Fallon is
            // allowed.
            Assert.False(WeatherStations.IsValidName("St. Louis"));
            Assert.False(WeatherStations.IsValidName("95014"));
            Assert.False(WeatherStations.IsValidName("Area51"));
        }

        [Fact]
        public void BuildParameterWritesZipCodeOrCityCodeLocations()
        {
            // The expected strings show the first argument giving units 1 or 0 and type "0" or "1"
            // giving Zipcode or Citycode; ZIP places are joined with " ," and city-code places
            // with ",", where an empty state is left out.
            Assert.Equal("98052;1;Zipcode;Redmond ,WA ,USA",
                WeatherStations.BuildParameter(true, "0", "98052", "", "Redmond", "WA", "USA"));
            Assert.Equal("70002;0;Citycode;Toronto,ON,Canada",
                WeatherStations.BuildParameter(false, "1", "", "70002", "Toronto", "ON", "Canada"));
            Assert.Equal("70001;1;Citycode;London,United Kingdom",
                WeatherStations.BuildParameter(true, "1", "", "70001", "London", "", "United Kingdom"));
        }

        [Fact]
        public void SavedParametersGiveTheSearchCity()
        {
            // A settings group with nothing saved in it yet, as on the first run.
            Assert.Equal("", new UnsavedStations().SearchCity);

            // Saving here writes to the user settings that a later parameterless WeatherStations
            // reads, so this test changes the saved location.
            WeatherStations saved = new WeatherStations("");
            saved.ParametersString = WeatherStations.BuildParameter(false, "1", "", "70001", "London", "", "United Kingdom");
            saved.Save();
            // SearchCity is the fourth field of the saved parameters, "London,United Kingdom".
            Assert.Equal("London,United Kingdom", new WeatherStations().SearchCity);
        }

        [Fact]
        public void SearchWithTheFeedDownClearsTheStationsAndFlagsTheNetwork()
        {
            // With the listener closed the search fails, so AwsStations changes to null and
            // IsNetworkLost is set; the finally block restarts the shared feed for the other
            // tests.
            _feed.Server.Stop();
            try
            {
                WeatherStations stations = new WeatherStations("Springfield");

                Assert.True(FeedFixture.WaitForChange(stations, "AwsStations"));
                Assert.Null(stations.AwsStations);
                Assert.True(WeatherStations.IsNetworkLost);
            }
            finally
            {
                _feed.Server.Start();
            }
        }
    }
}
