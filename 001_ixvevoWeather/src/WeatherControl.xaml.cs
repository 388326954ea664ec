namespace ixvevo.Weather
{
    using System;
    using System.Windows.Controls;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class WeatherControl : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        internal ixvevo.Weather.WeatherControl weatherCtrl;
        
        internal System.Windows.Controls.Grid weatherGrid;
        
        internal System.Windows.Controls.Label weekdayLabel;
        
        internal ixvevo.WeatherLib.WeatherImageControl weatherImage;
        
        internal System.Windows.Controls.StackPanel curTempPanel;
        
        internal System.Windows.Controls.Label curTempValue;
        
        internal System.Windows.Controls.Label curTempUnit;
        
        internal System.Windows.Controls.StackPanel highTempPanel;
        
        internal System.Windows.Controls.Label highTempLabel;
        
        internal System.Windows.Controls.Label highTempValue;
        
        internal System.Windows.Controls.Label highTempUnit;
        
        internal System.Windows.Controls.StackPanel lowTempPanel;
        
        internal System.Windows.Controls.Label lowTempLabel;
        
        internal System.Windows.Controls.Label lowTempValue;
        
        internal System.Windows.Controls.Label lowTempUnit;
        
        internal System.Windows.Controls.Label conditionLabel;
        
        private bool _contentLoaded;
        
        public WeatherControl() {
            this.InitializeComponent();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/TSWeather;component/weathercontrol.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.weatherCtrl = ((ixvevo.Weather.WeatherControl)(target));
            return;
            case 2:
            this.weatherGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 3:
            this.weekdayLabel = ((System.Windows.Controls.Label)(target));
            return;
            case 4:
            this.weatherImage = ((ixvevo.WeatherLib.WeatherImageControl)(target));
            return;
            case 5:
            this.curTempPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 6:
            this.curTempValue = ((System.Windows.Controls.Label)(target));
            return;
            case 7:
            this.curTempUnit = ((System.Windows.Controls.Label)(target));
            return;
            case 8:
            this.highTempPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 9:
            this.highTempLabel = ((System.Windows.Controls.Label)(target));
            return;
            case 10:
            this.highTempValue = ((System.Windows.Controls.Label)(target));
            return;
            case 11:
            this.highTempUnit = ((System.Windows.Controls.Label)(target));
            return;
            case 12:
            this.lowTempPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 13:
            this.lowTempLabel = ((System.Windows.Controls.Label)(target));
            return;
            case 14:
            this.lowTempValue = ((System.Windows.Controls.Label)(target));
            return;
            case 15:
            this.lowTempUnit = ((System.Windows.Controls.Label)(target));
            return;
            case 16:
            this.conditionLabel = ((System.Windows.Controls.Label)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
