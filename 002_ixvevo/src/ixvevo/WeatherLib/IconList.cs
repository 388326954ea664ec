/*
 * Caches frozen bitmaps in one static dictionary keyed by the exact string passed in, loading each
 * one either from a file on disk or from a PNG embedded in the executing assembly. Both loaders
 * look in the shared cache first, so a given key is decoded once and later calls return the same
 * instance.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;
using System.IO;
using System.Reflection;

namespace ixvevo.WeatherLib
{
    public static class IconList
    {
        /// <summary>
        /// Both loaders share this key space, and the default string comparer makes keys
        /// case-sensitive.
        /// </summary>
        static public Dictionary<string, BitmapSource> _icons;

        static IconList()
        {
            _icons = new Dictionary<string, BitmapSource>();
        }

        static public BitmapSource LoadImageFromFile(string name)
        {
            if (_icons.ContainsKey(name))
            {
                return _icons[name];
            }
            // When the file is absent nothing is cached, so a later call checks the disk again.
            if (File.Exists(name))
            {
                FileStream fs = new FileStream(name, FileMode.Open, FileAccess.Read);
                BitmapImage bi = new BitmapImage();
                bi.BeginInit();
                bi.StreamSource = fs;
                // Decoded at EndInit, so the file can be closed right after.
                bi.CacheOption = BitmapCacheOption.OnLoad;
                bi.EndInit();
                fs.Close();
                // Freezing makes the bitmap immutable and usable from any thread, which matters
                // because the same cached instance is handed to every caller.
                bi.Freeze();
                _icons[name] = bi;
                return bi;
            }
            return null;
        }

        static public BitmapSource LoadImage(string name)
        {
            if (_icons.ContainsKey(name))
            {
                return _icons[name];
            }

            BitmapImage bi = new BitmapImage();
            bi.BeginInit();
            
            // For example, name "12" becomes the resource name "WeatherLib.12.png".
            string resource = string.Format("WeatherLib.{0}.png", name);
            Assembly ass = Assembly.GetExecutingAssembly();
            var assemblies = ass.GetManifestResourceNames();
            // GetManifestResourceStream returns null when no resource has this name.
            Stream fs = ass.GetManifestResourceStream(resource);
            bi.StreamSource = fs;
            bi.EndInit();
            bi.Freeze();
            _icons[name] = bi;
            return bi;
        }

    }
}
