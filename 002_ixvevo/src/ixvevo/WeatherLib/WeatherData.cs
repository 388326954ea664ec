using System;
using System.Configuration;
using System.Net;
using System.Threading;
using System.Windows.Threading;
using System.Xml;

namespace ixvevo.WeatherLib
{
    /// <summary>
    /// The saved location's weather, kept in user settings. Fetches run on a pool thread, and
    /// results are written back and saved on the dispatcher of the thread that built the instance.
    /// </summary>
    public class WeatherData : ApplicationSettingsBase
    {
        Dispatcher _dispatcher;

        public WeatherData(string settingsKey) : base(settingsKey)
        {
            _dispatcher = Dispatcher.CurrentDispatcher;
            // Reading a setting loads the saved settings, so a damaged user config throws here.
            string parametersString = ParametersString;
        }

        /// <summary>
        /// Field 0 is a ZIP code or a city code, field 1 the units ("1" Celsius, "0" Fahrenheit),
        /// field 2 "Zipcode" or "Citycode", as WeatherStations.BuildParameter writes them.
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("95014;0;Zipcode")]
        public String ParametersString
        {
            set
            {
                this["ParametersString"] = value;
            }
            get
            {
                return (String)this["ParametersString"];
            }
        }

        /// <summary>
        /// The last fetched weather document, or null when the last fetch failed.
        /// </summary>
        [UserScopedSetting()]
        public XmlDocument Weather
        {
            set
            {
                this["Weather"] = value;
            }
            get
            {
                return (XmlDocument)this["Weather"];
            }
        }

        /// <summary>
        /// Enqueues the task to fetch the weather of the current ParametersString.
        /// </summary>
        public void UpdateCallback(object sender, EventArgs e)
        {
            ThreadPool.QueueUserWorkItem(FetchDataCallback);
        }

        private void FetchDataCallback(object state)
        {
            // A result is dropped if ParametersString changed while the request was in flight.
            string parametersString = ParametersString;
            XmlDocument fetchedData = GetWeather(parametersString);
            if (parametersString == ParametersString)
            {
                _dispatcher.BeginInvoke(
                    DispatcherPriority.Normal,
                    new ThreadStart(
                        delegate {
                            Weather = fetchedData;
                            this.Save();
                        }
                    )
                );
            }
        }

        private static XmlDocument GetWeather(String parametersString)
        {
            String[] sep = parametersString.Split(new char[] { ';' });
            // With fewer than three fields the first is a ZIP code, in Fahrenheit.
            String location = (sep.Length > 2 && sep[2].Equals("Citycode")) ? "&CityCode=" : "&ZipCode=";
            String units = sep.Length > 2 ? sep[1] : "0";
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            try
            {
                Uri uri = new Uri(ConfigurationManager.AppSettings["FeedUrl"] + "?PartnerID=YOUR_PARTNER_ID" + location + sep[0] + "&UnitType=" + units);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri.AbsoluteUri);
                request.Method = "GET";
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    document.Load(response.GetResponseStream());
                }
                WeatherStations.IsNetworkLost = false;
            }
            catch (WebException)
            {
                WeatherStations.IsNetworkLost = true;
                document = null;
            }
            catch
            {
                document = null;
            }
            return document;
        }
    }
}
