/*
 * Lets the user look up a location by zip code or name, pick one of the results, choose Celsius or
 * Fahrenheit, and write the choice into the shared WeatherData's parameter string. DoSearch checks
 * the text, then sets SearchCity on a shared WeatherStations object and calls its UpdateCallback.
 * When the stations object raises PropertyChanged, its XML result is bound to the city list, or
 * the edit is cancelled if the network is lost. Done builds the new parameter string, asks
 * WeatherData to refresh, and raises the bubbling CloseSettings event; Cancel restores the unit
 * radios from the current string and raises the same event. Control handlers are attached in
 * OnLoaded and detached in OnUnloaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Media.Animation;
using System.Xml;

using ixvevo.WeatherLib;
using ixvevo.SmartCenter.Lib;

namespace ixvevo.Weather
{
    /// <summary>
    /// Interaction logic for SettingsChangeZipCode2.xaml
    /// </summary>
    public partial class SettingsChangeZipCode2 : UserControl
    {
        #region Constructor
        public SettingsChangeZipCode2()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(OnLoaded);
            this.Unloaded += new RoutedEventHandler(SettingsChangeZipCode2_Unloaded);
            this.Unloaded += new RoutedEventHandler(OnUnloaded);

            // The stations object is shared through Application.Current.Properties["AwsStations"].
            // A new one, seeded with the text box's initial text, is made only when none is
            // stored, and it must exist before OnLoaded subscribes to it.
            weatherStations = Application.Current.Properties["AwsStations"] as WeatherStations;
            if (weatherStations == null)
            {
                weatherStations = new WeatherStations(entryTextBox.Text);
            }
        }
        #endregion

        #region Members
        private WeatherStations _weatherStations;

        public WeatherStations weatherStations
        {
            get { return _weatherStations; }
            set { _weatherStations = value; }
        }
        #endregion

        #region Routed Event
        public event RoutedEventHandler CloseSettings
        {
            add { AddHandler(CloseSettingsEvent, value); }
            remove { RemoveHandler(CloseSettingsEvent, value); }
        }

        /// <summary>
        /// Bubbles up from this panel, so a containing control can hide the panel when settings
        /// end.
        /// </summary>
        public static readonly RoutedEvent CloseSettingsEvent =
            EventManager.RegisterRoutedEvent("CloseSettings", RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(SettingsChangeZipCode2));
        #endregion // Routed Event

        #region Events /Setters / Getters

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The box is cleared each time the control loads, so an earlier search string is not
            // shown again.
            entryTextBox.Text = string.Empty;

            weatherStations.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(weatherStations_PropertyChanged);
            doneButton.Click += new RoutedEventHandler(doneButton_Click);
            cancelButton.Click += new RoutedEventHandler(cancelButton_Click);
            searchButton.Click += new RoutedEventHandler(searchButton_Click);
            entryTextBox.LostFocus += new RoutedEventHandler(entryTextBox_LostFocus);
            entryTextBox.TextChanged += new TextChangedEventHandler(entryTextBox_TextChanged);
            entryTextBox.KeyUp += new System.Windows.Input.KeyEventHandler(entryTextBox_KeyUp);
            CityComboBox.SelectionChanged += new SelectionChangedEventHandler(CityComboBox_SelectionChanged);

            BusyWaitIndicator.Visibility = Visibility.Collapsed;
            this.Focus();
        }

        /// <summary>
        /// A SelectedIndex of -1 disables Done. CancelEditSettings and doneButton_Click set -1
        /// themselves, and so pass through here too.
        /// </summary>
        private void CityComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (CityComboBox.SelectedIndex == -1)
            {
                doneButton.IsEnabled = false;
            }
            else
            {
                doneButton.IsEnabled = true;
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // Removing a freshly created delegate works because delegates compare equal by target
            // and method, so this detaches the one added in OnLoaded.
            weatherStations.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(weatherStations_PropertyChanged);
            doneButton.Click -= new RoutedEventHandler(doneButton_Click);
            cancelButton.Click -= new RoutedEventHandler(cancelButton_Click);
            searchButton.Click -= new RoutedEventHandler(searchButton_Click);
            entryTextBox.LostFocus -= new RoutedEventHandler(entryTextBox_LostFocus);
            entryTextBox.TextChanged -= new TextChangedEventHandler(entryTextBox_TextChanged);
            entryTextBox.KeyUp -= new System.Windows.Input.KeyEventHandler(entryTextBox_KeyUp);
            CityComboBox.SelectionChanged -= new SelectionChangedEventHandler(CityComboBox_SelectionChanged);
        }

        void entryTextBox_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Return runs the same search as the Search button. It first moves focus to that
            // button and restores the example hint in place of the error.
            if (e.Key == Key.Return)
            {
                searchButton.Focus();
                cityInputError.Visibility = Visibility.Collapsed;
                cityInputExample.Visibility = Visibility.Visible;
                DoSearch();
            }
        }

        void entryTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Done is enabled only when the box is empty and the list holds results. E.g. typing
            // one character disables it, and clearing the box after a search that returned three
            // cities enables it again.
            if (entryTextBox.Text.Length > 0)
            {
                doneButton.IsEnabled = false;
            }
            else
            {
               if (CityComboBox.Items.Count > 0)
                {
                    doneButton.IsEnabled = true;
                }
                else
                {
                    doneButton.IsEnabled = false;
                }
            }
        }

        void SettingsChangeZipCode2_Unloaded(object sender, RoutedEventArgs e)
        {
            weatherStations.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(weatherStations_PropertyChanged);
        }

        void entryTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Shared end of a search or a cancel: restores the arrow cursor, stops and hides the
        /// indicator, and re-enables Done.
        /// </summary>
        private void TurnOffBusyWait()
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
            BusyWaitIndicator.StopAnimation();
            BusyWaitIndicator.Visibility = Visibility.Collapsed;
            doneButton.IsEnabled = true;
        }

        #region Interesting routines
        void weatherStations_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // With the network up, the result is bound to the list; otherwise the edit is
            // cancelled and the panel closes.
            if (!WeatherStations.IsNetworkLost)
            {
                TurnOffBusyWait();

                if (weatherStations != null)
                {
                    // Each /locations/location node in the station XML becomes one list item.
                    // SelectedItem is therefore an XmlNode, whose attributes doneButton_Click
                    // reads.
                    Binding bindData = new Binding();
                    bindData.Source = weatherStations.AwsStations;
                    bindData.XPath = "/locations/location";
                    this.CityComboBox.SetBinding(ItemsControl.ItemsSourceProperty, bindData);
                }
            }
            else
            {
                // The cancel is queued on this control's dispatcher instead of running inside the
                // notification, so it runs on the UI thread after this handler returns.
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    CancelEditSettings();
                }));
            }
        }

        private void RaiseCloseSettingsEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(SettingsChangeZipCode2.CloseSettingsEvent);
            RaiseEvent(newEventArgs);
        }

        private void CancelEditSettings()
        {
            WeatherData weatherSensorData1 = Application.Current.Properties["WeatherData"] as WeatherData;

            entryTextBox.Text = string.Empty;
            CityComboBox.SelectedIndex = -1;

            // The parameter string is ';'-separated, with the unit flag at index 1: "1" means
            // Celsius and "0" Fahrenheit. E.g. "a;1;b" gives three parts and checks Celsius, while
            // a string of two or fewer parts falls back to Fahrenheit.
            string paramstr = weatherSensorData1.ParametersString;
            string[] parmsPart = paramstr.Split(';');
            int cParmsPart = parmsPart.Length;
            if (cParmsPart > 2)
            {
                unitCelsius.IsChecked = parmsPart[1].Equals("1");
                unitFahrenheit.IsChecked = parmsPart[1].Equals("0");
            }
            else
            {
                unitCelsius.IsChecked = false;
                unitFahrenheit.IsChecked = true;
            }

            TurnOffBusyWait();

            // The close notification is raised only after the fields are reset, so the container
            // receives a panel that is already cleared.
            if (CloseSettingsEvent != null)
                RaiseCloseSettingsEvent();
        }
        #endregion

        #region Button Events
        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            CancelEditSettings();
        }

        private void doneButton_Click(object sender, RoutedEventArgs e)
        {
            WeatherData weatherSensorData1 = Application.Current.Properties["WeatherData"] as WeatherData;
            if (weatherSensorData1 != null)
            {
                string newParmStr;
                // A selected result replaces the whole location in the parameter string; with no
                // selection, only the unit flag changes.
                if (CityComboBox.SelectedIndex > -1)
                {
                    XmlNode selectedNode = (XmlNode)this.CityComboBox.SelectedItem;

                    bool isCelcius = unitCelsius.IsChecked.GetValueOrDefault() && unitCelsius.IsChecked.HasValue;  // WOW! That's hard to read.
                    // The chosen node's citytype, zipcode, citycode, city, state and country
                    // attributes supply the location part of the new string.
                    newParmStr = WeatherStations.BuildParameter(isCelcius,
                        selectedNode.Attributes.GetNamedItem("citytype").Value,
                        selectedNode.Attributes.GetNamedItem("zipcode").Value,
                        selectedNode.Attributes.GetNamedItem("citycode").Value,
                        selectedNode.Attributes.GetNamedItem("city").Value,
                        selectedNode.Attributes.GetNamedItem("state").Value,
                        selectedNode.Attributes.GetNamedItem("country").Value
                        );

                    weatherSensorData1.ParametersString = newParmStr;
                    Application.Current.Properties["WeatherData"] = weatherSensorData1;
                }
                else
                {                    
                    bool isCelcius = unitCelsius.IsChecked.GetValueOrDefault() && unitCelsius.IsChecked.HasValue;  // WOW! That's hard to read.

                    // Parse the current swParams and update the unit
                    string paramstr = weatherSensorData1.ParametersString;
                    // Trace: with Celsius checked, "x;0;y" becomes parts x, 1, y and is rebuilt as
                    // "x;1;y". A string of two or fewer parts is rebuilt unchanged.
                    string[] parmsPart = paramstr.Split(';');
                    int cParmsPart = parmsPart.Length;
                    if (cParmsPart > 2)
                    {
                        parmsPart[1] = isCelcius ? "1" : "0";
                    }

                    // Rebuild
                    newParmStr = parmsPart[0];
                    for (int idx = 1;idx < cParmsPart;idx++)
                        newParmStr = newParmStr + ";" + parmsPart[idx];

                    weatherSensorData1.ParametersString = newParmStr;
                    Application.Current.Properties["WeatherData"] = weatherSensorData1;
                }

                entryTextBox.Text = string.Empty;
                CityComboBox.SelectedIndex = -1;
                // Clearing the selection on the line above disables Done through
                // CityComboBox_SelectionChanged, so Done is turned back on here.
                doneButton.IsEnabled = true;

                // WeatherData is asked to refresh with the new parameter string before the close
                // event goes out.
                weatherSensorData1.UpdateCallback(null, null);
            }
            if (CloseSettingsEvent != null)
                RaiseCloseSettingsEvent();
        }

        // Get the city or zipCode supplied in the text box.
        private void searchButton_Click(object sender, RoutedEventArgs e)
        {
            cityInputError.Visibility = Visibility.Collapsed;
            // The error hint is reset before every search, so a failed check can bounce it again.
            TextBlockBouncer.UnbounceTextBlock(cityInputError);
            cityInputExample.Visibility = Visibility.Visible;

            DoSearch();
        }
        private void DoSearch()
        {
            string city = entryTextBox.Text;

            // Only text that WeatherStations accepts as a zip code or a name starts a lookup. Any
            // other text shows the bouncing error hint and leaves the list as it is.
            if (WeatherStations.IsValidZipCode(city) || WeatherStations.IsValidName(city))
            {
                this.Cursor = System.Windows.Input.Cursors.Wait;
                BusyWaitIndicator.StartAnimation();
                BusyWaitIndicator.Visibility = Visibility.Visible;

                // Setting SearchCity and then calling UpdateCallback starts the lookup. The result
                // arrives through weatherStations_PropertyChanged, which also ends the busy state.
                weatherStations.SearchCity = city;
                weatherStations.UpdateCallback(null, null);
            }
            else
            {
                cityInputError.Visibility = Visibility.Visible;
                cityInputExample.Visibility = Visibility.Collapsed;

                TextBlockBouncer.BounceTextBlock(cityInputError);
            }
        }
        #endregion

        
        #endregion
    }
}
