// Stand-in for the desktop host program's SDK, which is not rebuilt: only the types that the
// weather program's SmartletCreator uses. It writes the smartlet's settings and resource files
// into the host's smartlet folder; nothing here shows a smartlet.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using System.Xml.Serialization;
using Hp.TouchSmart.UI.Model.Messages;

namespace Hp.TouchSmart.SmartletShared
{
    public static class TsUtility
    {
        /// <summary>
        /// A new unique path "tmp….xml" in the host's smartlet folder.
        /// </summary>
        public static string GetNewTmpSmartletFileName()
        {
            string folder = Environment.ExpandEnvironmentVariables(@"%localAppData%\MellaDor\TouchSmart\SmartCenter\SmartLets");
            return Path.Combine(folder, "tmp" + Guid.NewGuid().ToString("N") + ".xml");
        }

        public static void SerializeObject(string path, object obj)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (StreamWriter writer = new StreamWriter(path))
            {
                new XmlSerializer(obj.GetType()).Serialize(writer, obj);
            }
        }
    }

    /// <summary>
    /// Sets a property of a named element of the smartlet's XAML to a resource.
    /// </summary>
    public class XamlElement
    {
        public XamlElement(string name, string property, Uri source)
        {
            Name = name;
            Property = property;
            Source = source;
        }

        public string Name { get; private set; }
        public string Property { get; private set; }
        public Uri Source { get; private set; }
    }

    public class ExternalResource
    {
        private readonly List<XamlElement> _elements = new List<XamlElement>();

        public void Add(XamlElement element)
        {
            _elements.Add(element);
        }

        public static void Save(string file, ExternalResource resource)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            new XElement("ExternalResource", resource._elements.Select(e => new XElement("XamlElement",
                new XAttribute("Name", e.Name), new XAttribute("Property", e.Property),
                new XAttribute("Source", e.Source.OriginalString)))).Save(file);
        }
    }

    public class TsAction
    {
        public string AppId { get; set; }
        public ActionType Type { get; set; }
        public UserResponse Response { get; set; }
        public TsTask Task { get; set; }
        public string Context { get; set; }
    }

    public class TsActions : List<TsAction>
    {
    }

    /// <summary>
    /// The settings file of a smartlet, which the host reads to show it.
    /// </summary>
    public class SerSmartletSetting
    {
        public string AppId { get; set; }
        public string XamlFile { get; set; }
        public string LibFile { get; set; }
        public string FilePath { get; set; }
        public string ResFile { get; set; }
        public Point ScreenLocation { get; set; }
        public List<string> DeleteFiles { get; set; }
        public TsActions Actions { get; set; }
    }
}

namespace Hp.TouchSmart.UI.Model.Messages
{
    public enum ActionType
    {
        ApplicationClosed
    }

    public enum UserResponse
    {
        Save
    }

    public enum TsTask
    {
        EditorActivated
    }
}
