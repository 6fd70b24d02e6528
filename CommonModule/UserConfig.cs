/*
 * Keeps the user settings as one XML document in memory, backed by a file in the working
 * directory. LoadDocument reads the file and, if that fails, rebuilds and saves the defaults.
 * GetConfig and ModifyConfig then read and change elements by XPath such as
 * Config/SecondaryScreen/DeviceName, and only the save methods write changes back to the file.
 */
using System;
using System.Xml;

namespace CommonModule
{
    public static class UserConfig
    {
        private static string FilePath = "UserConfig.xml";
        private static XmlDocument ConfigDoc = new XmlDocument();

        /// <summary>
        /// Builds the default tree under a Config root: a SecondaryScreen group with display name,
        /// colors, fonts, alignments and texts, and a MeetSet group. It then writes the tree to the
        /// file. It appends to ConfigDoc, so the document must be empty when this runs.
        /// </summary>
        public static void CreateConfigDocument()
        {
            XmlDeclaration xmlDeclaration = ConfigDoc.CreateXmlDeclaration("1.0", "utf-8", null);
            ConfigDoc.AppendChild(xmlDeclaration);

            XmlElement xmlElementRoot = ConfigDoc.CreateElement("", "Config", "");
            ConfigDoc.AppendChild(xmlElementRoot);

            XmlElement xmlElementA = ConfigDoc.CreateElement("SecondaryScreen");
            xmlElementRoot.AppendChild(xmlElementA);

            XmlElement xmlElementA1 = ConfigDoc.CreateElement("DeviceName");
            xmlElementA1.InnerText = @"\\.\DISPLAY1";
            xmlElementA.AppendChild(xmlElementA1);

            XmlElement xmlElementA2 = ConfigDoc.CreateElement("Foreground");
            xmlElementA2.InnerText = "#FF000000";
            xmlElementA.AppendChild(xmlElementA2);

            XmlElement xmlElementA3 = ConfigDoc.CreateElement("Background");
            xmlElementA3.InnerText = "#FFF5F5DC";
            xmlElementA.AppendChild(xmlElementA3);

            XmlElement xmlElementA4 = ConfigDoc.CreateElement("TitleFontFamily");
            xmlElementA4.InnerText = "Times New Roman";
            xmlElementA.AppendChild(xmlElementA4);

            XmlElement xmlElementA5 = ConfigDoc.CreateElement("TitleFontSize");
            xmlElementA5.InnerText = "100";
            xmlElementA.AppendChild(xmlElementA5);

            XmlElement xmlElementA51 = ConfigDoc.CreateElement("TitleAlignment");
            xmlElementA51.InnerText = "Center";
            xmlElementA.AppendChild(xmlElementA51);

            XmlElement xmlElementA6 = ConfigDoc.CreateElement("TextFontFamily");
            xmlElementA6.InnerText = "Times New Roman";
            xmlElementA.AppendChild(xmlElementA6);

            XmlElement xmlElementA7 = ConfigDoc.CreateElement("TextFontSize");
            xmlElementA7.InnerText = "80";
            xmlElementA.AppendChild(xmlElementA7);

            XmlElement xmlElementA52 = ConfigDoc.CreateElement("TextAlignment");
            xmlElementA52.InnerText = "Center";
            xmlElementA.AppendChild(xmlElementA52);

            XmlElement xmlElementA8 = ConfigDoc.CreateElement("StringTitle");
            xmlElementA8.InnerText = "Welcome to the Meeting";
            xmlElementA.AppendChild(xmlElementA8);

            XmlElement xmlElementA9 = ConfigDoc.CreateElement("StringText");
            xmlElementA9.InnerText = "Hello!";
            xmlElementA.AppendChild(xmlElementA9);
 
            XmlElement xmlElementB = ConfigDoc.CreateElement("MeetSet");
            xmlElementRoot.AppendChild(xmlElementB);

            XmlElement xmlElementB1 = ConfigDoc.CreateElement("HallBackground");
            xmlElementB1.InnerText = "";
            xmlElementB.AppendChild(xmlElementB1);
            
            ConfigDoc.Save(FilePath);
        }

        /// <summary>
        /// Returns null on success. On failure the file is replaced by the defaults and the caught
        /// exception is returned for the caller to report.
        /// </summary>
        public static Exception LoadDocument()
        {
            try
            {
                // Clearing the resolver stops the loader from fetching external resources, such as
                // DTDs, that the file refers to.
                ConfigDoc.XmlResolver = null;
                ConfigDoc.Load(FilePath);
            }
            catch (Exception ex)
            {
                // Load may have left the document partly filled, and CreateConfigDocument appends
                // to whatever is already there, so the document is emptied first.
                ConfigDoc.RemoveAll();
                CreateConfigDocument();

                return ex;
            }

            return null;
        }

        public static void SaveDocument()
        {
            ConfigDoc.Save(FilePath);
        }

        /// <summary>
        /// The path must select an existing element: a missing node makes the InnerText access
        /// throw, and a node that is not an element makes the cast throw.
        /// </summary>
        public static string GetConfig(string path)
        {
            string s = null;
            XmlNode xmlNode = ConfigDoc.SelectSingleNode(path);
            XmlElement xmlElement = (XmlElement)xmlNode;
            s = xmlElement.InnerText;

            return s;
        }

        /// <summary>
        /// Changes only the in-memory document; call SaveDocument or use ModifyConfigAndSave for
        /// the change to reach the file.
        /// </summary>
        public static void ModifyConfig(string path, string newValue)
        {
            XmlNode xmlNode = ConfigDoc.SelectSingleNode(path);
            XmlElement xmlElement = (XmlElement)xmlNode;
            xmlElement.InnerText = newValue;
        }

        public static void ModifyConfigAndSave(string path, string newValue)
        {
            ModifyConfig(path, newValue);

            ConfigDoc.Save(FilePath);
        }

    }
}
