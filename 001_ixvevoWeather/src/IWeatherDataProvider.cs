/*
 * A source of weather XML; the bool reports whether any was available.
 */
using System.Xml;

namespace ixvevo.Weather
{
    public interface IWeatherDataProvider
    {
        bool TryGetWeatherData(out XmlDocument data);
    }
}
