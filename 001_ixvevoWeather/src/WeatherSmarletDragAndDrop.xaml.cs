namespace ixvevo.Weather
{
    using System;
    using System.Windows.Controls;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class WeatherSmarletDragAndDrop : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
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
        
        private bool _contentLoaded;
        
        public WeatherSmarletDragAndDrop() {
            this.InitializeComponent();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/TSWeather;component/weathersmarletdraganddrop.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.mainViewbox = ((System.Windows.Controls.Viewbox)(target));
            return;
            case 2:
            this.LiveWeatherGrid = ((System.Windows.Controls.DockPanel)(target));
            return;
            case 3:
            this.NowPanel = ((System.Windows.Controls.Grid)(target));
            return;
            case 4:
            this.CurrentLocation = ((System.Windows.Controls.Label)(target));
            return;
            case 5:
            this.NowConditions = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 6:
            this.HeaderLabel = ((System.Windows.Controls.Label)(target));
            return;
            case 7:
            this.NowTemp = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 8:
            this.nowTempValue = ((System.Windows.Controls.Label)(target));
            return;
            case 9:
            this.nowTempUnit = ((System.Windows.Controls.Label)(target));
            return;
            case 10:
            this.nowTempUnitType = ((System.Windows.Controls.Label)(target));
            return;
            case 11:
            this.nowText = ((System.Windows.Controls.Label)(target));
            return;
            case 12:
            this.currentWeatherImage = ((ixvevo.WeatherLib.WeatherImageControl)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
