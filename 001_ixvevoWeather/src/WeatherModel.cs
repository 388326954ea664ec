/*
 * Loads a weather XML document on a thread pool thread when the model is built, and publishes it
 * on the model's dispatcher. The constructor sets State to Fectching and queues FetchDataCallback.
 * That callback asks the provider for data and posts back through the Dispatcher either the new
 * WeatherData with Active, or only Invalid. So State and WeatherData change only on that
 * dispatcher's thread, at idle priority.
 */
using System.Xml;
using System.Threading;
using System.Windows.Threading;

namespace ixvevo.Weather
{
    public class WeatherModel : DataModel
    {
        #region Public Interface

        public WeatherModel(IWeatherDataProvider dataProvider)
        {
            _dataProvider = dataProvider;
            _weatherData = null;

            // Call for weather info
            State = ModelState.Fectching;
            // If queuing fails, no fetch will ever run, so State goes straight to Invalid.
            if (!ThreadPool.QueueUserWorkItem(this.FetchDataCallback))
            {
                State = ModelState.Invalid;
            }
        }

        public XmlDocument WeatherData
        {
            get
            {
                return _weatherData;
            }
            set
            {
                // XmlDocument defines no equality operator, so this compares references, and only
                // a different instance raises the WeatherData change notification.
                if (_weatherData != value)
                {
                    _weatherData = value;
                    SendPropertyChanged("WeatherData");
                }
            }
        }

        #endregion

        #region Private Methods

        // This code runs on a thread pool thread so it can block it
        private void FetchDataCallback(object state)
        {
            XmlDocument fetchedData;

            // A null provider is handled like a failed fetch and ends in Invalid.
            if (null != _dataProvider && _dataProvider.TryGetWeatherData(out fetchedData))
            {
                // update data must be invoked on UI thread since there is a bunch
                // of bindings that are not cross-thread marshalled
                this.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                    new ThreadStart(
                        delegate
                        {
                            // WeatherData is set before State becomes Active, so code reacting to
                            // Active already sees the new document.
                            WeatherData = fetchedData;
                            State = ModelState.Active;
                        }
                    )
                );
            }
            else
            {
                this.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                    new ThreadStart(
                        delegate
                        {
                            State = ModelState.Invalid;
                        }
                    )
                );
            }
        }

        #endregion

        #region Data Members

        private XmlDocument _weatherData;
        private IWeatherDataProvider _dataProvider;

        #endregion
    }
}
