/// <summary>
/// Contains all the XML nodes and attributes of the
/// weather info and station information XML files.
/// </summary>
namespace ixvevo.WeatherLib
{
    /// <summary>
    /// Constants for the element and attribute names
    /// of the station XML files
    /// </summary>
    public static class HpStationXmlInfo
    {
        #region locations Element Constants
        /// <summary>
        /// This path starts with a slash, so it selects location elements under a locations root
        /// from anywhere in the document.
        /// </summary>
        public const string LocationNode = "/locations/location";

        

        #endregion
    }

    /// <summary>
    /// Constants for the weather info XML element and attribute names
    /// in the weather xml files
    /// </summary>
    public static class HpWeatherXmlInfo
    {
        #region Weather Element Constants
        public const string weatherXmlRoot = "weatherRoot";
        public const string forecastNode = "weatherRoot/forecast";
        public const string todayNode = "weatherRoot/condition";
        /// <summary>
        /// The @ step selects the attribute itself, not its element.
        /// </summary>
        public const string todayNodeDate = "weatherRoot/condition/@date";
        public const string todayNodeCode = "weatherRoot/condition/@code";
        /// <summary>
        /// A bare attribute name, not a path, for reading from a node already selected.
        /// todayNodeCode reaches the same attribute as a full path.
        /// </summary>
        public const string conditionCode = "code";
        public const string location = "weatherRoot/location";
        public const string city = "weatherRoot/location/@city";
        public const string websiteURL = "weatherRoot/awslink/@text";
        public const string unitsNode = "weatherRoot/units"; 
        #endregion

    }
}
