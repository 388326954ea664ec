/*
 * Writes the files that describe a weather smartlet. These are an XML snapshot of the current
 * weather under the local smartlet folder, an xRes resource file pointing at that snapshot, and a
 * serialized settings file naming the installed XAML view and library. GenerateSmartlet drives the
 * work, and GenerateSmartletDataFile writes the snapshot that GenerateXmlDataString builds from
 * the WeatherData document and the application's resources. The snapshot is written under its
 * final name before the resource and settings files refer to it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Text;
using System.Security;
using System.Windows;
using Hp.TouchSmart.SmartletShared;
using Hp.TouchSmart.UI.Model.Messages;
using ixvevo.WeatherLib;

namespace ixvevo.Weather.Lib
{
    public static class SmartletCreator
    {
        #region Constants
        
        public const string APPID = "3dce0809-c1d5-486e-aeb6-50940e269a60";
        public const String SMARTLET_SUBDIR = @"Weather\";
        public const String EXTERNAL_LIB_FOLDER = @"Smartlet\";

        /// <summary>
        /// Both paths are relative to WeatherAppPath, which ends in a backslash, and are joined to
        /// it with Path.Combine.
        /// </summary>
        public const String XAML_FILE = @"Smartlet\WeatherSmartlet.xaml";
        public const String LIB_FILE = @"Smartlet\ExternalWeatherLibrary.dll";

        #endregion

        #region Public Interface
        /// <summary>
        /// Needs a running WPF Application and a Weather document holding every node
        /// GenerateXmlDataString reads. A missing node throws while the snapshot is built, before
        /// any file is written.
        /// </summary>
        public static void GenerateSmartlet(WeatherData _dataSource, Point smartletLoc)
        {
            String baseDir = SmartletPath();
            String weatherDir = WeatherAppPath();
            // Only the file name is kept, to get a unique name. The empty file that GetTempFileName
            // makes in the temp folder is deleted.
            string tempFile = Path.GetTempFileName();
            File.Delete(tempFile);
            string dataFile = Path.GetFileNameWithoutExtension(tempFile);

            string dataFileRelPath = SMARTLET_SUBDIR + dataFile + ".xml";
            string externalXaml = Path.Combine(weatherDir, XAML_FILE);
            string libFile = Path.Combine(weatherDir, LIB_FILE);
            string tmpFilePath = Hp.TouchSmart.SmartletShared.TsUtility.GetNewTmpSmartletFileName();
            // Every case-sensitive "tmp" anywhere in the host library's temporary path, folders
            // included, is replaced by "Weather".
            String realFilePath = tmpFilePath.Replace("tmp", "Weather");
            // The resource file keeps the settings file's folder and base name, with only the
            // extension changed to xRes.
            String resFile = Path.ChangeExtension(realFilePath, "xRes");

            // For a temp name such as tmpA1B2, this turns Weather\tmpA1B2.xml into
            // Weather\WeatherA1B2.xml. It runs before the file is written, so the written file,
            // the delete list and the URIs all use one name.
            dataFileRelPath = dataFileRelPath.Replace("tmp", "Weather"); 
         
            // SmartletPath has no trailing backslash, so one is added here; the result equals the
            // Path.Combine calls below.
            string dataFileFullPath = baseDir + @"\" + dataFileRelPath;
            
            List<string> filesToDelete = new List<string>();
            // The data file is the only entry handed to the settings as DeleteFiles.
            filesToDelete.Add(Path.Combine(baseDir, dataFileRelPath));

            GenerateSmartletDataFile(Path.Combine(baseDir, dataFileRelPath), _dataSource);
            
            //Create external resource file
            ExternalResource myResource = new ExternalResource();
            myResource.Add(new XamlElement("xmlData",
                "Source",
                new Uri(dataFileRelPath, UriKind.RelativeOrAbsolute)));

            TsActions actions = new TsActions();

            TsAction myAction = new TsAction();
            myAction.AppId = APPID;
            myAction.Type = ActionType.ApplicationClosed;
            myAction.Response = UserResponse.Save;
            myAction.Task = TsTask.EditorActivated;
            myAction.Context = "";

            actions.Add(myAction);
            
            SerSmartletSetting serSmartletSetting = new SerSmartletSetting();
            
            serSmartletSetting.AppId = APPID;
            serSmartletSetting.XamlFile = externalXaml;
            serSmartletSetting.LibFile = libFile;
            serSmartletSetting.FilePath = realFilePath;
            serSmartletSetting.ResFile = resFile;
            serSmartletSetting.ScreenLocation = smartletLoc;
            serSmartletSetting.DeleteFiles = filesToDelete;
            serSmartletSetting.Actions = actions;

            ExternalResource resourceRoot = new ExternalResource();
            // The Uri constructor accepts the absolute path and yields a file URI; a relative path
            // would throw UriFormatException here.
            Uri baseUri = new Uri(dataFileFullPath);
            resourceRoot.Add(new XamlElement("xmlData", "Source", baseUri));
            
            Hp.TouchSmart.SmartletShared.ExternalResource.Save(serSmartletSetting.ResFile, resourceRoot);

            // Written last, after the xRes file, so the settings file only appears once the data
            // and resource files it names are on disk.
            Hp.TouchSmart.SmartletShared.TsUtility.SerializeObject(
                realFilePath, serSmartletSetting);
          
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Copies each file of inDir into outDir and recurses into each subfolder, creating missing
        /// target folders. File.Copy does not overwrite, so an existing target file throws
        /// IOException and stops the copy.
        /// </summary>
        static void CopyContents(String inDir, String outDir)
        {
            if (!Directory.Exists(outDir))
            {
                Directory.CreateDirectory(outDir);
            }

            string[] myFiles = Directory.GetFiles(inDir);
            
            foreach (String currentXamlFile in myFiles)
            {
                File.Copy(currentXamlFile, outDir+@"\"+Path.GetFileName(currentXamlFile));
                
            }
            
            //Recursive call to copy subfolder contents
            string folderName;
            foreach (String currentFolder in Directory.GetDirectories(inDir))
            {
                // Takes the text after the last backslash as the folder name, so C:\a\b maps to
                // outDir\b.
                folderName = outDir + @"\" + currentFolder.Substring(currentFolder.LastIndexOf(@"\") + 1, currentFolder.Length-(currentFolder.LastIndexOf(@"\"))-1);
                CopyContents(currentFolder,folderName);
            }
        }

        /// <summary>
        /// Creates the target folder if needed, then writes the XML as UTF-8, replacing any file
        /// already there. File.WriteAllText with Encoding.UTF8 writes a byte order mark first. The
        /// same string is returned.
        /// </summary>
        private static String GenerateSmartletDataFile(string outfile, WeatherData _dataSource)
        {
            string outDir = Path.GetDirectoryName(outfile);
            var xmlStr = GenerateXmlDataString(_dataSource);

            if (!Directory.Exists(outDir))
            {
                Directory.CreateDirectory(outDir);
                
            }

            File.WriteAllText(outfile, xmlStr, Encoding.UTF8);

            return xmlStr;
        }


        /// <summary>
        /// SelectSingleNode returns null for a missing node and GetNamedItem returns null for a
        /// missing attribute. Either case throws NullReferenceException on the next access.
        /// </summary>
        private static string GenerateXmlDataString(WeatherData _dataSource)
        {
            StringBuilder weatherText = new StringBuilder();
            XmlNode conditionDataNode = null;
            XmlNode unitsDataNode = null;
            XmlNode locationDataNode = null;
            XmlNodeList forecastDataNodes = null;
            DateTime weatherDate = DateTime.Now;
            string ParametersString = _dataSource.ParametersString;


            weatherText.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            weatherText.AppendLine("<weatherRoot>");

            weatherText.AppendLine("<ParametersString>" + SecurityElement.Escape(ParametersString) + "</ParametersString>");

            // Get and format todays weather info
            conditionDataNode = _dataSource.Weather.SelectSingleNode("weatherRoot/condition");

            string conditionDate = conditionDataNode.Attributes.GetNamedItem("date").Value;
            // DateTime.Parse reads the date in the current culture and throws FormatException on
            // text it cannot read.
            weatherDate = DateTime.Parse(conditionDate);

            unitsDataNode = _dataSource.Weather.SelectSingleNode("weatherRoot/units");
            locationDataNode = _dataSource.Weather.SelectSingleNode("weatherRoot/location");


            // Application.Current is null without a running Application, and then this line
            // throws.
            weatherText.AppendLine("<Forecast>" + Application.Current.Resources["strTodayForcast"] + "</Forecast>");
            weatherText.AppendLine("<strHighTemp>" + Application.Current.Resources["strHighTemp"] + "</strHighTemp>");
            weatherText.AppendLine("<strLowTemp>" + Application.Current.Resources["strLowTemp"] + "</strLowTemp>");

            weatherText.AppendLine("<Date>" + weatherDate.Day + "</Date>");
            // The current culture's month abbreviation, upper-cased, such as JAN in English.
            weatherText.AppendLine("<Month>" + weatherDate.ToString("MMM").ToUpper() + "</Month>");
            // DayOfWeek names are the English enum names in every culture, and Remove(3) keeps
            // their first three letters, so Wednesday becomes WED.
            weatherText.AppendLine("<Day>" + weatherDate.DayOfWeek.ToString().Remove(3).ToUpper() + "</Day>");

            string temp1;
            // The feed writes a dot decimal in any culture. Convert.ToInt32 rounds half to even, so
            // 21.5 gives 22 and 22.5 also gives 22. Only FormatException falls back to the raw text.
            try
            {
                temp1 = Convert.ToInt32(Convert.ToDouble(conditionDataNode.Attributes.GetNamedItem("temp").Value, CultureInfo.InvariantCulture)).ToString();

            }
            catch (FormatException)
            {
                
                temp1 = conditionDataNode.Attributes.GetNamedItem("temp").Value;
            }

            // &#176; is the degree sign.
            weatherText.AppendLine("<TempDay1>" + temp1.ToString() + "&#176;" +  unitsDataNode.Attributes.GetNamedItem("temperature").Value.ToUpper() + "</TempDay1>");
            weatherText.AppendLine("<PlaceName>" + SecurityElement.Escape(locationDataNode.Attributes.GetNamedItem("city").Value.ToUpper()) + "</PlaceName>");
            weatherText.AppendLine("<StatusDay1>" + SecurityElement.Escape(conditionDataNode.Attributes.GetNamedItem("text").Value.ToUpper())+ "</StatusDay1>");

            forecastDataNodes = _dataSource.Weather.SelectNodes("weatherRoot/forecast");

            // Numbers the forecast nodes from 1 in document order; with no forecast nodes, none of
            // these elements is written.
            int dayCount = 1;
            foreach (XmlNode tempNode in forecastDataNodes)
            {
                // The first node gets only high and low, for example
                // <HighTempDay1>75&#176;F</HighTempDay1> for a high of 75 and unit f. It needs no
                // day name, since Date, Month and Day were written above.
                if (dayCount == 1)
                {
                    weatherText.AppendLine("<HighTempDay" + dayCount.ToString() + ">" + tempNode.Attributes.GetNamedItem("high").Value + "&#176;" + unitsDataNode.Attributes.GetNamedItem("temperature").Value.ToUpper() + "</HighTempDay" + dayCount.ToString() + ">");
                    weatherText.AppendLine("<LowTempDay" + dayCount.ToString() + ">" + tempNode.Attributes.GetNamedItem("low").Value + "&#176;" + unitsDataNode.Attributes.GetNamedItem("temperature").Value.ToUpper() + "</LowTempDay" + dayCount.ToString() + ">");
                }
                else
                {
                    // Later nodes put the abbreviated resource label before the value and add a
                    // DayN element. For the second node with a high of 80 and unit f, HighTempDay2
                    // holds the label, then 80&#176;F.
                    weatherText.AppendLine("<HighTempDay" + dayCount.ToString() + ">" + Application.Current.Resources["strHighTempAbr"] + tempNode.Attributes.GetNamedItem("high").Value + "&#176;" + unitsDataNode.Attributes.GetNamedItem("temperature").Value.ToUpper() + "</HighTempDay" + dayCount.ToString() + ">");
                    weatherText.AppendLine("<LowTempDay" + dayCount.ToString() + ">" + Application.Current.Resources["strLowTempAbr"] + tempNode.Attributes.GetNamedItem("low").Value + "&#176;" + unitsDataNode.Attributes.GetNamedItem("temperature").Value.ToUpper() + "</LowTempDay" + dayCount.ToString() + ">");
                    weatherText.AppendLine("<Day" + dayCount.ToString() + ">" + tempNode.Attributes.GetNamedItem("day").Value.ToUpper() + "</Day" + dayCount.ToString() + ">");
                }
                dayCount++;
            }

            weatherText.AppendLine("</weatherRoot>");

            return weatherText.ToString();
        }



        static String SmartletPath()
        {
            // Windows environment variable names ignore case, so this expands like LOCALAPPDATA;
            // the result has no trailing backslash.
            return Environment.ExpandEnvironmentVariables(@"%localAppData%\MellaDor\TouchSmart\SmartCenter\SmartLets");
              
        }


        static String WeatherAppPath()
        {

            // Chooses the Program Files (x86) path when OSis64bit is true; both paths end in a
            // backslash.
            if (OSis64bit())
            {
                return Environment.ExpandEnvironmentVariables(@"%ProgramFiles(x86)%\MellaDor\TouchSmart\Weather\");
            }
            else
                return Environment.ExpandEnvironmentVariables(@"%ProgramFiles%\MellaDor\TouchSmart\Weather\");

        }

        static bool OSis64bit()
        {
            // Counts the system as 64-bit when the ProgramFiles(x86) environment variable is set
            // and non-empty.
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("ProgramFiles(x86)")))
            {
                return true;
            }

            return false;
        }

        #endregion
     
    }
}
