// Stand-in for the weather provider's data feed, which can't be had: a small HTTP server that
// answers the provider's requests from the stations in a data file (stations.xml), with today's
// date and day names from the clock.
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace WeatherFeed
{
    public class FeedServer
    {
        private readonly string _prefix;
        private readonly string _dataFile;
        private HttpListener _listener;
        private XElement[] _stations;

        public FeedServer(string prefix, string dataFile)
        {
            _prefix = prefix;
            _dataFile = dataFile;
        }

        public void Start()
        {
            _stations = XDocument.Load(_dataFile).Root.Elements("station").ToArray();
            _listener = new HttpListener();
            _listener.Prefixes.Add(_prefix);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start(_listener);
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Serve(object state)
        {
            HttpListener listener = (HttpListener)state;
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // the listener was closed
                }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            NameValueCollection query = context.Request.QueryString;
            string path = context.Request.Url.AbsolutePath;
            string contentType = "text/xml";
            string body = null;
            if (path.EndsWith("/GetXml.aspx", StringComparison.OrdinalIgnoreCase))
            {
                if (query["RequestType"] == "103")
                {
                    body = Locations(query["SearchString"]).ToString();
                }
                else
                {
                    XElement station = Find(query["ZipCode"], query["CityCode"]);
                    if (station != null)
                    {
                        body = Weather(station, query["UnitType"] == "1").ToString();
                    }
                }
            }
            else if (path.EndsWith("/station", StringComparison.OrdinalIgnoreCase))
            {
                string id = query["id"];
                XElement station = Find(id, id);
                if (station != null)
                {
                    contentType = "text/html";
                    body = StationPage(station);
                }
            }

            HttpListenerResponse response = context.Response;
            response.StatusCode = body == null ? 404 : 200;
            byte[] bytes = Encoding.UTF8.GetBytes(body ?? "Not found");
            response.ContentType = contentType + "; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        private XElement Find(string zipCode, string cityCode)
        {
            return _stations.FirstOrDefault(s =>
                (!string.IsNullOrEmpty(zipCode) && (string)s.Attribute("zipcode") == zipCode) ||
                (!string.IsNullOrEmpty(cityCode) && (string)s.Attribute("citycode") == cityCode));
        }

        /// <summary>
        /// Stations whose ZIP code equals the search text or whose city name contains it, ignoring
        /// case. citytype is "0" for a ZIP station and "1" for a city-code station.
        /// </summary>
        private XElement Locations(string search)
        {
            XElement locations = new XElement("locations");
            if (string.IsNullOrEmpty(search))
            {
                return locations;
            }
            foreach (XElement s in _stations)
            {
                string zipCode = (string)s.Attribute("zipcode");
                string city = (string)s.Attribute("city");
                if (zipCode == search || city.IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    locations.Add(new XElement("location",
                        new XAttribute("citytype", zipCode.Length > 0 ? "0" : "1"),
                        s.Attribute("zipcode"), s.Attribute("citycode"), s.Attribute("city"),
                        s.Attribute("state"), s.Attribute("country")));
                }
            }
            return locations;
        }

        private XElement Weather(XElement s, bool celsius)
        {
            Func<string, string> temperature = f => celsius
                ? ((int)Math.Round((double.Parse(f, CultureInfo.InvariantCulture) - 32) * 5 / 9)).ToString(CultureInfo.InvariantCulture)
                : f;
            string id = (string)s.Attribute("zipcode");
            if (id.Length == 0)
            {
                id = (string)s.Attribute("citycode");
            }
            return new XElement("weatherRoot",
                new XElement("location", s.Attribute("city"), s.Attribute("state"), s.Attribute("country")),
                new XElement("units", new XAttribute("temperature", celsius ? "c" : "f")),
                new XElement("condition",
                    new XAttribute("date", DateTime.Now.ToString("s", CultureInfo.InvariantCulture)),
                    s.Attribute("code"),
                    new XAttribute("temp", temperature((string)s.Attribute("temp"))),
                    s.Attribute("text")),
                s.Elements("day").Select((d, i) => new XElement("forecast",
                    new XAttribute("day", DateTime.Today.AddDays(i).DayOfWeek.ToString()),
                    d.Attribute("code"),
                    new XAttribute("high", temperature((string)d.Attribute("high"))),
                    new XAttribute("low", temperature((string)d.Attribute("low"))),
                    d.Attribute("text"))),
                new XElement("awslink", new XAttribute("text", _prefix + "station?id=" + Uri.EscapeDataString(id))));
        }

        private static string StationPage(XElement s)
        {
            string place = string.Join(", ", new[] { "city", "state", "country" }
                .Select(a => (string)s.Attribute(a)).Where(v => v.Length > 0));
            return string.Format("<html><head><title>{0}</title></head><body><h1>{0}</h1><p>{1}&#176;F, {2}</p></body></html>",
                WebUtility.HtmlEncode(place), WebUtility.HtmlEncode((string)s.Attribute("temp")),
                WebUtility.HtmlEncode((string)s.Attribute("text")));
        }
    }
}
