namespace ixvevo.Weather {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Configuration;
    using System.Linq;
    using System.IO;
    using System.Threading;
    using System.Xml.XPath;
    using System.Resources;
    using Weather;
using System.Runtime.Remoting;
    using Hp.TouchSmart.SmartletShared; 
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class App : System.Windows.Application {
        public InfoView _infoview;
        private SingleInstance si;
        private bool _contentLoaded;

        public App()
        {
        }

        public InfoView AppInfoView
        {
            get { return this._infoview; }
        }
 
        
        private void TestCfgFile()
        {
            Thread tt = new Thread(delegate()
            {
                try
                {
                    Configuration configFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
                    WeatherLib.WeatherData wd = new WeatherLib.WeatherData(null);

                }
                catch (Exception e)
                {
                    string filename;
                    var configException = e as ConfigurationException;
                    
                    if (configException == null )
                    {
                        Configuration configFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
                        filename = configFile.FilePath;
                    }
                    else  filename = configException.Filename ;

                    File.Delete(filename);
                }
            });
            tt.Start();
            tt.Join();
            tt.Abort();
        }

        private void App_Startup(object sender, StartupEventArgs e)
        {
            si = new SingleInstance(_appGuid);
            si.ArgsRecieved += new SingleInstance.ArgsHandler(si_ArgsRecieved);
            si.Run(() => MainWindow, e.Args); 

            var param = e.Args;
            TestCfgFile();

            LoadLanguageResources();

            if (this._infoview == null)
            {
                this._infoview = new InfoView();
            }

            this.MainWindow = this._infoview;
            Application.Current.Resources["Debug"] = false;


            foreach (string arg in param)
            {
                if (arg == "debug")
                {
                    Application.Current.Resources["Debug"] = true;
                }
            }

            // get app version
            string[] assemblyFullName = System.Windows.Application.ResourceAssembly.FullName.Split();
            string version = assemblyFullName[0] + " " + assemblyFullName[1] + " ";
            Application.Current.Resources["Version"] = version;
            setWin();
            MainWindow.Show();
        }

        private readonly Guid _appGuid =
            new Guid("{6CD17C9D-35EF-45F9-AD97-624C50169C34}");

        private void si_ArgsRecieved(string[] args)
        {
        }
        
        public void setWin()
        {
            Window w = MainWindow;
            si.setWin(w);
        }
        
        /// <summary>
        /// Localize the widget. 
        /// </summary>
        private void LoadLanguageResources()
        {
            ResourceDictionary currentResourceDictionary = null;
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;
            string langCode = ci.TwoLetterISOLanguageName;
            string localeCode = ci.Name;


            string uriString = string.Format("/Resources/Strings/Strings_{0}.xaml", localeCode);
            if (currentResourceDictionary == null)
            {
                try
                {
                    currentResourceDictionary = (ResourceDictionary)
                                                       Application.LoadComponent(
                                                           new Uri(uriString, UriKind.RelativeOrAbsolute));
                }
                catch
                {
                    uriString = string.Format("/Resources/Strings/Strings_{0}.xaml", langCode);
                    try
                    {
                        currentResourceDictionary = (ResourceDictionary)
                                                           Application.LoadComponent(
                                                               new Uri(uriString, UriKind.RelativeOrAbsolute));
                    }
                    catch
                    {
                        uriString = "/Resources/Strings/Strings_en.xaml";
                        currentResourceDictionary = (ResourceDictionary)
                                                           Application.LoadComponent(
                                                               new Uri(uriString, UriKind.RelativeOrAbsolute));
                    }
                }
            }
            if (currentResourceDictionary != null)
            {
                Application.Current.Resources.MergedDictionaries.Add(currentResourceDictionary);
            }

            // strings for backside
            ResourceDictionary siteOfOriginDictionary = null;
            uriString = string.Format("pack://siteoforigin:,,,/Resources/Strings/Strings_{0}.xaml", localeCode);
            Uri uri = new Uri(uriString, UriKind.Absolute);
            System.Windows.Resources.StreamResourceInfo streamInfo;
            try
            {
                streamInfo = Application.GetRemoteStream(uri);
                System.Windows.Markup.XamlReader reader = new System.Windows.Markup.XamlReader();
                siteOfOriginDictionary = (ResourceDictionary)reader.LoadAsync(streamInfo.Stream);
            }
            catch
            {
                uriString = string.Format("pack://siteoforigin:,,,/Resources/Strings/Strings_{0}.xaml", langCode);
                uri = new Uri(uriString, UriKind.Absolute);
                try
                {
                    streamInfo = Application.GetRemoteStream(uri);
                    System.Windows.Markup.XamlReader reader = new System.Windows.Markup.XamlReader();
                    siteOfOriginDictionary = (ResourceDictionary)reader.LoadAsync(streamInfo.Stream);
                }
                catch
                {
                }
            }
            
            if (siteOfOriginDictionary != null)
            {
                Application.Current.Resources.MergedDictionaries.Add(siteOfOriginDictionary);
            }
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            this.Startup += new System.Windows.StartupEventHandler(this.App_Startup);
            System.Uri resourceLocater = new System.Uri("/TSWeather;component/app.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [System.STAThreadAttribute()]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static void Main() {
            ixvevo.Weather.App app = new ixvevo.Weather.App();
            app.InitializeComponent();
            app.Run();
        }
    }
}
