namespace ixvevo.Weather
{
    using System;
    using System.Windows.Controls;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class MediumLayout : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        internal ixvevo.Weather.MediumLayout MediumWeatherView;
        
        internal System.Windows.Controls.Viewbox mainViewbox;
        
        internal System.Windows.Controls.DockPanel LiveWeatherGrid;
        
        internal System.Windows.Controls.Grid NowPanel;
        
        internal System.Windows.Controls.Label CurrentLocation;
        
        internal System.Windows.Controls.StackPanel NowConditions;
        
        internal System.Windows.Controls.Label HeaderLabel;
        
        internal System.Windows.Controls.StackPanel NowTemp;
        
        internal System.Windows.Controls.Label nowTempValue;
        
        internal System.Windows.Controls.Label nowTempUnit;
        
        internal System.Windows.Controls.Label nowTempUnitType;
        
        internal System.Windows.Controls.Label nowText;
        
        internal ixvevo.WeatherLib.WeatherImageControl currentWeatherImage;
        
        internal ixvevo.WeatherLib.WeatherImageControl NoWeatherImage;
        
        internal System.Windows.Controls.Label NoDataLabel;
        
        internal System.Windows.Controls.StackPanel ForecastPanel;
        
        internal System.Windows.Controls.Label forecastLabel;
        
        internal ixvevo.WeatherLib.WeatherImageControl forecastWeatherImage;
        
        internal System.Windows.Controls.StackPanel highTempPanel;
        
        internal System.Windows.Controls.Label highTempLabel;
        
        internal System.Windows.Controls.Label highTempValue;
        
        internal System.Windows.Controls.Label highTempUnit;
        
        internal System.Windows.Controls.Label highTempUnitType;
        
        internal System.Windows.Controls.StackPanel lowTempPanel;
        
        internal System.Windows.Controls.Label lowTempLabel;
        
        internal System.Windows.Controls.Label lowTempValue;
        
        internal System.Windows.Controls.Label lowTempUnit;
        
        internal System.Windows.Controls.Label lowTempUnitType;
        
        internal System.Windows.Controls.Label forecastText;
        
        private bool _contentLoaded;
        
        public MediumLayout() {
            this.InitializeComponent();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/TSWeather;component/mediumlayout.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.MediumWeatherView = ((ixvevo.Weather.MediumLayout)(target));
            return;
            case 2:
            this.mainViewbox = ((System.Windows.Controls.Viewbox)(target));
            return;
            case 3:
            this.LiveWeatherGrid = ((System.Windows.Controls.DockPanel)(target));
            return;
            case 4:
            this.NowPanel = ((System.Windows.Controls.Grid)(target));
            return;
            case 5:
            this.CurrentLocation = ((System.Windows.Controls.Label)(target));
            return;
            case 6:
            this.NowConditions = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 7:
            this.HeaderLabel = ((System.Windows.Controls.Label)(target));
            return;
            case 8:
            this.NowTemp = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 9:
            this.nowTempValue = ((System.Windows.Controls.Label)(target));
            return;
            case 10:
            this.nowTempUnit = ((System.Windows.Controls.Label)(target));
            return;
            case 11:
            this.nowTempUnitType = ((System.Windows.Controls.Label)(target));
            return;
            case 12:
            this.nowText = ((System.Windows.Controls.Label)(target));
            return;
            case 13:
            this.currentWeatherImage = ((ixvevo.WeatherLib.WeatherImageControl)(target));
            return;
            case 14:
            this.NoWeatherImage = ((ixvevo.WeatherLib.WeatherImageControl)(target));
            return;
            case 15:
            this.NoDataLabel = ((System.Windows.Controls.Label)(target));
            return;
            case 16:
            this.ForecastPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 17:
            this.forecastLabel = ((System.Windows.Controls.Label)(target));
            return;
            case 18:
            this.forecastWeatherImage = ((ixvevo.WeatherLib.WeatherImageControl)(target));
            return;
            case 19:
            this.highTempPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 20:
            this.highTempLabel = ((System.Windows.Controls.Label)(target));
            return;
            case 21:
            this.highTempValue = ((System.Windows.Controls.Label)(target));
            return;
            case 22:
            this.highTempUnit = ((System.Windows.Controls.Label)(target));
            return;
            case 23:
            this.highTempUnitType = ((System.Windows.Controls.Label)(target));
            return;
            case 24:
            this.lowTempPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 25:
            this.lowTempLabel = ((System.Windows.Controls.Label)(target));
            return;
            case 26:
            this.lowTempValue = ((System.Windows.Controls.Label)(target));
            return;
            case 27:
            this.lowTempUnit = ((System.Windows.Controls.Label)(target));
            return;
            case 28:
            this.lowTempUnitType = ((System.Windows.Controls.Label)(target));
            return;
            case 29:
            this.forecastText = ((System.Windows.Controls.Label)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
