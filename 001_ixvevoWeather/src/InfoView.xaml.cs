using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Xml;
using ixvevo.WeatherLib;

namespace ixvevo.Weather
{
    /// <summary>
    /// The main window: shows the saved location's weather in the layout that fits its size, and
    /// refreshes it every 10 minutes.
    /// </summary>
    public partial class InfoView : Window
    {
        private WeatherData _weatherData;
        private InfoUpdater _updater;

        public InfoView()
        {
            InitializeComponent();

            // The settings pane and the smartlet code read the weather data from here.
            _weatherData = new WeatherData(null);
            Application.Current.Properties["WeatherData"] = _weatherData;
            ShowWeather();
            _weatherData.PropertyChanged += new PropertyChangedEventHandler(WeatherData_PropertyChanged);

            _updater = new InfoUpdater();
            _updater.UpdateData += new UpdateDataDelegate(_weatherData.UpdateCallback);
            _updater.UpdateNow();

            this.SizeChanged += new SizeChangedEventHandler(InfoView_SizeChanged);
            this.Loaded += new RoutedEventHandler(InfoView_Loaded);
        }

        void WeatherData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Weather")
            {
                ShowWeather();
            }
        }

        /// <summary>
        /// Shows the last fetched weather, or the no-data notice when there is none or the
        /// network is lost.
        /// </summary>
        private void ShowWeather()
        {
            this.DataContext = _weatherData.Weather;
            bool hasData = _weatherData.Weather != null && !WeatherStations.IsNetworkLost;
            this.Resources["visDataVisibility"] = hasData ? Visibility.Visible : Visibility.Collapsed;
            this.Resources["visNoDataVisibility"] = hasData ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Opens the provider's page for the location, from the weather document's link.
        /// </summary>
        void forecastLayout_RequestWebSite(object sender, RoutedEventArgs e)
        {
            XmlDocument weather = _weatherData.Weather;
            XmlNode link = weather == null ? null : weather.SelectSingleNode(HpWeatherXmlInfo.websiteURL);
            if (link != null)
            {
                Process.Start(link.Value);
            }
        }

        void InfoView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double height = e.NewSize.Height;
            smallLayout.Visibility = height < 200 ? Visibility.Visible : Visibility.Collapsed;
            mediumLayout.Visibility = height >= 200 && height < 450 ? Visibility.Visible : Visibility.Collapsed;
            forecastLayout.Visibility = height >= 450 ? Visibility.Visible : Visibility.Collapsed;
        }

        void InfoView_Loaded(object sender, RoutedEventArgs e)
        {
            if (true.Equals(Application.Current.Resources["Debug"]))
            {
                versionText.Visibility = Visibility.Visible;
            }
        }
    }
}
