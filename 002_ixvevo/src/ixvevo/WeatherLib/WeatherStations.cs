/*
 * Keeps user-scoped settings for a weather-station search and refreshes the station list from a
 * web feed on a thread-pool thread. Both constructors and UpdateCallback queue FetchDataCallback,
 * which downloads the feed XML for SearchCity. The callback then posts the result to the
 * dispatcher of the thread that built the object, where AwsStations is set and the settings are
 * saved. ParametersString holds a semicolon-separated record in the layout BuildParameter writes,
 * and the parameterless constructor parses it to choose the city. A static flag records whether
 * the last request failed with a web error.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Threading;
using System.Windows.Threading;
using System.Configuration;
using System.Net;
using System.IO;
using System.Text.RegularExpressions;

namespace ixvevo.WeatherLib
{
    public class WeatherStations : ApplicationSettingsBase
    {
        /// <summary>
        /// One static mutex shared by every instance serializes the setters of SearchCity and
        /// AwsStations.
        /// </summary>
        static Mutex mutex = new Mutex();
        private string _searchString;

        public string SearchCity
        {
            set
            {
                mutex.WaitOne();
                _searchString = value;
                mutex.ReleaseMutex();
            }
            get
            {
                return this._searchString;
            }
        }


        [UserScopedSetting()]
        public XmlDocument AwsStations
        {
            set
            {
                mutex.WaitOne();
                this["AwsStations"] = value;
                mutex.ReleaseMutex();
            }
            get
            {
                return (XmlDocument)this["AwsStations"];
            }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("")]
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
        /// Static, so it is shared by all instances: set true on a WebException and reset to false
        /// by each constructor and each successful load.
        /// </summary>
        public static bool IsNetworkLost;
        private static Mutex NetworkFlagMutex = new Mutex();
        /// <summary>
        /// Captured at construction so that BeginInvoke runs on the constructing thread.
        /// </summary>
        Dispatcher _dispatcher;

        /// <summary>
        /// dispatcher.
        /// </summary>
        public Dispatcher Dispatcher
        {
            get { return _dispatcher; }
        }

        public WeatherStations()
        {
            // Fields are split on ';'. With fewer than three fields the first is the search city.
            // Otherwise the city is set only when the third field is "Citycode" and there are at
            // least four fields, as BuildParameter writes a city code; in every other case
            // SearchCity stays unset.
            String[] sep = ParametersString.Split(new char[] {';'});
            IsNetworkLost = false;
            // For example, the default "" splits into one empty field, so SearchCity becomes "".
            // "C1;1;Citycode;Paris,France" gives "Paris,France". "12345;0;Zipcode;Springfield ,IL
            // ,US" has four fields but no "Citycode", so SearchCity stays null.
            if (sep.Length < 3)
            {
                SearchCity = sep[0];
            }
            else if (sep[2].Equals("Citycode") && sep.Length > 3) 
            {
                SearchCity = sep[3];
            }


            _dispatcher = Dispatcher.CurrentDispatcher;
            ThreadPool.QueueUserWorkItem(FetchDataCallback);
        }

        public WeatherStations(string searchCity)
        {
            SearchCity = searchCity;
            IsNetworkLost = false;
            _dispatcher = Dispatcher.CurrentDispatcher;
            ThreadPool.QueueUserWorkItem(FetchDataCallback);
        }

        /// <summary>
        /// Enqueues the task to fetch data from the server.
        /// </summary>
        public void UpdateCallback(object sender, EventArgs e)
        {
            ThreadPool.QueueUserWorkItem(FetchDataCallback);
        }

        private void FetchDataCallback(object state)
        {
            // Snapshot taken before the request: the result is posted only if SearchCity still
            // equals it afterwards, so a city changed mid-request drops the stale reply.
            string searchCity = SearchCity;
            XmlDocument fetchedData = null;
            fetchedData = GetWeatherStations(SearchCity);
            if (searchCity == SearchCity)
            {
                // Both branches post the same assignment, so a failed fetch (null) also sets
                // AwsStations to null and saves.
                if (fetchedData != null)
                {
                    // BeginInvoke returns without waiting, so the worker thread ends while the
                    // assignment and Save run later on the dispatcher thread.
                    Dispatcher.BeginInvoke(
                        DispatcherPriority.Normal,
                        new ThreadStart(
                            delegate {
                                AwsStations = fetchedData;
                                this.Save();
                            }
                        )
                    );
                }
                else
                {
                    Dispatcher.BeginInvoke(
                        DispatcherPriority.Normal,
                        new ThreadStart(
                            delegate {
                                AwsStations = fetchedData;
                                this.Save();
                            }
                        )
                    );

                }
            }
        }

        /// <summary>
        /// For example, (true, "0", "12345", …, "Springfield", "IL", "US") gives
        /// "12345;1;Zipcode;Springfield ,IL ,US". Any cityType other than "0" takes the Citycode
        /// layout, such as "C1;0;Citycode;Paris,France" when the state is empty. cityType must not
        /// be null.
        /// </summary>
        public static string BuildParameter(bool isMetric, string cityType, string zipcode, string cityCode,
                                    string cityName, string stateName, string countryName) 
        {
            string unitsString = isMetric ? "1" : "0";
            StringBuilder stringBuilder ;
            if (cityType.Equals("0"))
            {
                stringBuilder = new StringBuilder(zipcode);
                stringBuilder.Append(";");
                stringBuilder.Append(unitsString);
                stringBuilder.Append(";Zipcode;");
                stringBuilder.Append(cityName);
                stringBuilder.Append(" ,");
                stringBuilder.Append(stateName);
                stringBuilder.Append(" ,");
                stringBuilder.Append(countryName);


            }
            else
            {
                stringBuilder = new StringBuilder(cityCode);
                stringBuilder.Append(";");
                stringBuilder.Append(unitsString);
                stringBuilder.Append(";Citycode;");
                stringBuilder.Append(cityName);
                String state = stateName;
                if (state.Length > 0)
                {
                    stringBuilder.Append(",");
                    stringBuilder.Append(state);
                }
                stringBuilder.Append(",");
                stringBuilder.Append(countryName);
            }

            String strParameter = stringBuilder.ToString();
            return strParameter;
        }

        private XmlDocument GetWeatherStations(String searchString)
        {
            XmlDocument document = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities that the response
            // refers to.
            document.XmlResolver = null;
            // The base address comes from the FeedUrl app setting, and searchString is appended as
            // the last query value.
            Uri uri = new Uri(ConfigurationManager.AppSettings["FeedUrl"] + "?RequestType=103&PartnerID=YOUR_PARTNER_ID&SearchString=" + searchString);
            try
            {
                HttpWebRequest request = (HttpWebRequest)((HttpWebRequest)WebRequest.Create(uri.AbsoluteUri));
                request.Method = "GET";
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    Stream stream = response.GetResponseStream();
                    document.Load(stream);
                }
                XmlElement locations = document.DocumentElement;
                XmlNodeList locationList = locations.SelectNodes("/locations/location");
                IsNetworkLost = false;
            }
            catch (System.Net.WebException)
            {
                // Only web errors, such as connection or HTTP failures, set the flag. Other
                // failures, like malformed XML, return null below and leave the flag as it was.
                IsNetworkLost = true;
                document = null;
            }
            catch
            {
                document = null;
            }
            return document;
        }

        public static bool IsValidZipCode(string strIn)
        {
            // Because the length must be 5 and the pattern needs five digits, the string has to be
            // all digits. "02139" passes, while "2139 " has length 5 but trims to four digits and
            // fails.
            return strIn.Length == 5 && Regex.IsMatch(strIn.Trim(), @"\d{5,5}");
        }

        public static bool IsValidName(string strIn)
        {
            // Class subtraction leaves word characters other than digits, so the pattern needs two
            // such characters in a row, such as "Pa".
            String regexLetter = @"([\w-[\d]]{2})";
            // Matches one digit, symbol (including '+') or punctuation character. Dash
            // punctuation, comma, backtick, apostrophe, semicolon and ')' are subtracted from the
            // class, so "Winston-Salem" and "O'Fallon" have no match while "Area 51" does.
            String regexDigitOrSymbol = @"[\d+\p{S}+(\p{P}+-[\p{Pd},`';)]]";
            bool matchLetter = Regex.IsMatch(strIn, regexLetter);
            // Negated, so this is true only when no such character occurs anywhere in the string.
            bool matchDigitOrSymbol = !Regex.IsMatch(strIn, regexDigitOrSymbol);
            if (matchLetter)
            {
                return matchDigitOrSymbol;
            }
            return false;
        }
    }
}
