/*
 * Hosts the forecast view and shows or hides a settings panel through the "SettingsVisibility"
 * resource. The change-zip link shows the panel and disables itself and the smartlet button;
 * HideSettingsControl hides it, re-enables both, and picks the main window's data view or
 * no-network view from WeatherStations.IsNetworkLost. The smartlet button drives a drag: pressing
 * it opens a popup at the pointer when weather data exists, moving keeps the popup under the
 * pointer, and releasing closes it and hands the data and screen point to SmartletCreator. A
 * bubbling RequestWebSite event lets an ancestor act on a web-site request.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using ixvevo.Weather.Lib;
using ixvevo.WeatherLib;

namespace ixvevo.Weather
{
    /// <summary>
    /// Interaction logic for ForecastLayout.xaml
    /// </summary>
    public partial class ForecastLayout : UserControl
    {
        public ForecastLayout()
        {
            // The resource is stored before InitializeComponent so it already holds Collapsed when
            // the markup loads, and the settings panel starts hidden.
            this.Resources["SettingsVisibility"] = System.Windows.Visibility.Collapsed;

            InitializeComponent();
        }

        private void changeZipLink_Click(object sender, RoutedEventArgs e)
        {
            this.Resources["SettingsVisibility"] = System.Windows.Visibility.Visible;
            // Focus moves to the previous element before the link is disabled, so keyboard focus
            // is not left on a control that no longer takes input.
            changeZipLink.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
            changeZipLink.IsEnabled = false; // disable change zip code button until SettingControl returns
            CreateSmartletBtn.IsEnabled = false;
        }

        private void HideSettingsControl(object sender, RoutedEventArgs args)
        {
            object obj = args.Source;

            this.Resources["SettingsVisibility"] = System.Windows.Visibility.Collapsed;

            changeZipLink.IsEnabled = true;  // enable Change zip code, as settingControl is gone

            //tb7443.Dislay network alert screen if we have no network upon return from SettingControl 
            if (WeatherStations.IsNetworkLost)
            {
                // The two main-window resources are always set as an opposite pair, so exactly one
                // of the data and no-data views is visible once settings close.
                Application.Current.MainWindow.Resources["visDataVisibility"] = Visibility.Collapsed;
                Application.Current.MainWindow.Resources["visNoDataVisibility"] = Visibility.Visible;
            }
            else
            {
                Application.Current.MainWindow.Resources["visNoDataVisibility"] = Visibility.Collapsed;
                Application.Current.MainWindow.Resources["visDataVisibility"] = Visibility.Visible;
            }

            args.Handled = true;    // Handled the CloseSettingsEvent Event here.
            CreateSmartletBtn.IsEnabled = true; // re-enable smartlet button as setting is done
        }

        /// <summary>
        /// Pressing the button shows the smartlet tile at the pointer. The button captures the
        /// mouse while held, so the tile follows the pointer until release, where the smartlet
        /// is written for the desktop host.
        /// </summary>
        private void CreateSmartletBtn_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            WeatherData weatherData = Application.Current.Properties["WeatherData"] as WeatherData;
            if (weatherData != null && weatherData.Weather != null)
            {
                // The offsets are set before IsOpen, so the popup appears at the pointer rather
                // than at its last position.
                MoveSmartletPopup(e);
                SmartletPopup.IsOpen = true;
            }
        }

        private void CreateSmartletBtn_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Moves and release act only while the popup is open, so a press made without weather
            // data leaves the whole drag inert.
            if (SmartletPopup.IsOpen)
            {
                MoveSmartletPopup(e);
            }
        }

        private void CreateSmartletBtn_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (SmartletPopup.IsOpen)
            {
                SmartletPopup.IsOpen = false;
                // The smartlet is placed at the release point in screen coordinates, which is
                // where the popup was last shown.
                SmartletCreator.GenerateSmartlet(Application.Current.Properties["WeatherData"] as WeatherData, PointerOnScreen(e));
            }
        }

        private void MoveSmartletPopup(MouseEventArgs e)
        {
            Point pointer = PointerOnScreen(e);
            SmartletPopup.HorizontalOffset = pointer.X;
            SmartletPopup.VerticalOffset = pointer.Y;
        }

        private Point PointerOnScreen(MouseEventArgs e)
        {
            // Converts the button-relative position to screen coordinates for both the popup
            // offsets and SmartletCreator; e.g. point (5,5) in a button whose corner is at screen
            // (100,200) gives (105,205) at 100% display scaling.
            return CreateSmartletBtn.PointToScreen(e.GetPosition(CreateSmartletBtn));
        }

        private void RequestURL(object sender, System.Windows.RoutedEventArgs e)
        {
            RaiseRequestWebSiteEvent();
        }

        private void RaiseRequestWebSiteEvent()
        {
            // With bubble routing the event travels from this control up through its ancestors,
            // and any RequestWebSite handler there can act on it.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(ForecastLayout.RequestWebSiteEvent);
            RaiseEvent(newEventArgs);
        }

        public event RoutedEventHandler RequestWebSite
        {
            add { AddHandler(RequestWebSiteEvent, value); }
            remove { RemoveHandler(RequestWebSiteEvent, value); }
        }

        public static readonly RoutedEvent RequestWebSiteEvent =
            EventManager.RegisterRoutedEvent("RequestWebSite", RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(ForecastLayout));

        /// <summary>
        /// This backing field is separate from the "SettingsVisibility" resource that the handlers
        /// above change.
        /// </summary>
        private Visibility _settingsvisibility;

        public Visibility SettingsVisibility
        {
            get { return _settingsvisibility; }
            set { _settingsvisibility = value; }
        }
    }
}
