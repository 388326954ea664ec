/*
 * Chooses a data template for XML city entries, picking one of two templates from the main
 * window's resources according to the element's citytype attribute.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xml;

namespace ixvevo.Weather
{
    public class CityDataTemplateSelector : DataTemplateSelector
    {
        public override System.Windows.DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            if ( (item != null) && (item is XmlElement) )
            {
                XmlElement locationEntry = item as XmlElement;
                Window wndCityTemplateProvider = Application.Current.MainWindow;
                // Only the exact string 1 selects City1Template; any other value uses
                // CityTemplate, and an element without the attribute throws here.
                if (locationEntry.Attributes.GetNamedItem("citytype").Value == "1")
                    return wndCityTemplateProvider.FindResource("City1Template") as DataTemplate;
                else
                    return wndCityTemplateProvider.FindResource("CityTemplate") as DataTemplate;
            }

            return default(DataTemplate);
        }
    }
}
