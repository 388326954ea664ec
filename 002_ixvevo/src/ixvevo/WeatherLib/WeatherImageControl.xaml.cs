/*
 * Shows the icon images for a numeric weather code, which is read from the "code" attribute of an
 * XmlNode set as the DataContext. Each assignment through the WeatherCode CLR setter rebuilds the
 * grid from a new WeatherIcon, and the Loaded event rebuilds it once more. A null node, a missing
 * attribute or an unparsable value falls back to code 44.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xml;

namespace ixvevo.WeatherLib
{
    /// <summary>
    /// Interaction logic for WeatherImageControl.xaml
    /// </summary>
    public partial class WeatherImageControl : UserControl
    {
        /// <summary>
        /// A binding or style sets this property through SetValue directly and skips the CLR
        /// setter, so the images are not rebuilt until the next Loaded.
        /// </summary>
        public static readonly DependencyProperty WeatherCodeProperty = DependencyProperty.Register(
            "WeatherCode", typeof(int), typeof(WeatherImageControl), new FrameworkPropertyMetadata(0));

        public WeatherImageControl()
        {
            InitializeComponent();
            WeatherCode = 44;  // default
            this.Loaded += new RoutedEventHandler(WeatherImageControl_Loaded);
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(WeatherImageControl_DataContextChanged);
        }

        void WeatherImageControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            XmlNode node = (XmlNode)e.NewValue;
            
            try
            {
                if (node != null)
                {
                    // GetNamedItem returns null for a missing attribute, so .Value throws and the
                    // catch sets 44. For example, "12" gives 12, while "abc" throws a
                    // FormatException and also ends as 44.
                    WeatherCode = int.Parse(node.Attributes.GetNamedItem("code").Value);
                }
                else
                {
                    WeatherCode = 44;
                }

            }
            catch
            {
                WeatherCode = 44;
            }

        }

        void WeatherImageControl_Loaded(object sender, RoutedEventArgs e)
        {
            LoadWeatherImage();
        }

        private void LoadWeatherImage()
        {
            // Clearing first makes each call replace the images instead of adding to them.
            imageGrid.Children.Clear();
            WeatherIcon icons = new WeatherIcon();
            icons.WeatherCode = WeatherCode;
            foreach (Image img in icons.IconImageList)
            {
                imageGrid.Children.Add(img);
            }
        }

        public int WeatherCode { 
            get
            {
                return (int)GetValue(WeatherCodeProperty);
            }

            set
            {
                SetValue(WeatherCodeProperty, value);
                LoadWeatherImage();
            }
        }

    }
}
