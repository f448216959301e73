using System;
using System.Collections.Generic;
using System.Xml;

namespace RSEngine
{
    /// <summary>
    /// One item an engine found: what it is called and which version is installed.
    /// </summary>
    public class ScanItem
    {
        public readonly string Name;
        public readonly string Version;

        public ScanItem(string name, string version)
        {
            Name = name;
            Version = version;
        }
    }

    /// <summary>
    /// The result of one engine's scan: the engine's name and the items it found.
    /// </summary>
    public class ScanResult
    {
        private string m_EngineName;
        private List<ScanItem> m_Items;

        public ScanResult(string engineName, List<ScanItem> items)
        {
            m_EngineName = engineName;
            m_Items = items;
        }

        /// <summary>
        /// An element named after the engine, with one "item" child per item carrying its name
        /// and version as attributes.
        /// </summary>
        public XmlElement SerializeToXML(XmlDocument doc)
        {
            XmlElement engine = doc.CreateElement(m_EngineName);

            foreach (ScanItem item in m_Items)
            {
                XmlElement element = doc.CreateElement("item");
                element.SetAttribute("name", item.Name);
                element.SetAttribute("version", item.Version ?? "");
                engine.AppendChild(element);
            }

            return engine;
        }
    }
}
