using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Quatalor.Common
{
    /// <summary>
    /// The program's and the user's folders, and file name helpers.
    /// </summary>
    public static class FilePath
    {
        /// <summary>Characters that no file name may hold on any system the files may travel to.</summary>
        private static readonly char[] _invalidFileNameChars =
            Path.GetInvalidFileNameChars().Concat("\"<>|:*?\\/").Distinct().ToArray();

        /// <summary>The default stylesheets shipped beside the program.</summary>
        public static string DefaultStyleSheetFolder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Stylesheets"); }
        }

        /// <summary>The user's own stylesheets; created when first needed.</summary>
        public static string MyStylesheets
        {
            get { return CreatedFolder(Path.Combine(UserFolder, "Stylesheets")); }
        }

        /// <summary>The templates shipped beside the program.</summary>
        internal static string ProgramTemplateFolder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates"); }
        }

        /// <summary>
        /// The folder of this program under the user's application data; created when first needed.
        /// </summary>
        internal static string UserFolder
        {
            get { return CreatedFolder(UserFolderOf(Environment.SpecialFolder.ApplicationData)); }
        }

        /// <summary>
        /// The folder of the templates saved for reuse: the user's own, or with
        /// <paramref name="allUsers"/> the one shared by every user of the machine. Created when
        /// first needed.
        /// </summary>
        public static string CustomTemplateFolderLocation(bool allUsers)
        {
            Environment.SpecialFolder root = allUsers ? Environment.SpecialFolder.CommonApplicationData : Environment.SpecialFolder.ApplicationData;
            return CreatedFolder(Path.Combine(UserFolderOf(root), "Templates"));
        }

        /// <summary>
        /// Resolves a template file name or relative path: a rooted path comes back as given;
        /// otherwise the user's template folder is searched first, then the program's. When the
        /// file is in neither, the path in the program's template folder is returned.
        /// </summary>
        public static string GetTemplateFileLocation(string template)
        {
            if (Path.IsPathRooted(template))
            {
                return template;
            }

            string custom = Path.Combine(CustomTemplateFolderLocation(false), template);
            return File.Exists(custom) ? custom : Path.Combine(ProgramTemplateFolder, template);
        }

        /// <summary>
        /// The file name without the characters that file names may not hold.
        /// </summary>
        public static string RemoveInvalidCharsFromFileName(string fileName)
        {
            return new string(fileName.Where(c => Array.IndexOf(_invalidFileNameChars, c) < 0).ToArray());
        }

        private static string UserFolderOf(Environment.SpecialFolder root)
        {
            return Path.Combine(Environment.GetFolderPath(root), "Quatalor", "PrireTro");
        }

        private static string CreatedFolder(string folder)
        {
            Directory.CreateDirectory(folder);
            return folder;
        }
    }

    /// <summary>
    /// The program's file types and their extensions.
    /// </summary>
    public static class FileTypeHelper
    {
        /// <summary>The program's file types.</summary>
        public enum FileType
        {
            /// <summary>A statement template of this program.</summary>
            QuatalorTemplate,

            /// <summary>A statement template saved for the accounting program's report list.</summary>
            IsxTemplate,

            /// <summary>A stylesheet.</summary>
            Stylesheet
        }

        /// <summary>The extension (with its dot) of a file type.</summary>
        public static string GetFileTypeExtension(FileType fileType)
        {
            switch (fileType)
            {
                case FileType.QuatalorTemplate:
                    return ".qst";
                case FileType.IsxTemplate:
                    return ".isx";
                default:
                    return ".qss";
            }
        }
    }

    /// <summary>
    /// Template file names.
    /// </summary>
    public static class TemplateHelper
    {
        /// <summary>
        /// The file name for a template saved under <paramref name="templateName"/>: the name
        /// without the characters file names may not hold, trimmed.
        /// </summary>
        public static string GetCustomTemplateFileName(string templateName)
        {
            return FilePath.RemoveInvalidCharsFromFileName(templateName).Trim();
        }
    }

    /// <summary>
    /// The user's preferences, kept by section and key in an XML file in the user's folder.
    /// </summary>
    public static class Preferences
    {
        /// <summary>The section of the preferences of this program version.</summary>
        public static string VersionSection
        {
            get { return "Version" + typeof(Preferences).Assembly.GetName().Version.ToString(2); }
        }

        private static string PreferencesFile
        {
            get { return Path.Combine(FilePath.UserFolder, "Preferences.xml"); }
        }

        /// <summary>
        /// The value stored under <paramref name="section"/> and <paramref name="key"/>, or
        /// <paramref name="defaultValue"/> when there is none; with <paramref name="writeDefault"/>
        /// that default is then stored too.
        /// </summary>
        public static string ReadString(string section, string key, string defaultValue, bool writeDefault)
        {
            XElement value = Find(Open(), section, key);
            if (value != null)
            {
                return value.Value;
            }

            if (writeDefault)
            {
                WriteString(section, key, defaultValue);
            }
            return defaultValue;
        }

        /// <summary>
        /// Stores <paramref name="value"/> under <paramref name="section"/> and <paramref name="key"/>.
        /// </summary>
        public static void WriteString(string section, string key, string value)
        {
            XDocument document = Open();
            XElement entry = Find(document, section, key);
            if (entry == null)
            {
                XElement sectionElement = document.Root.Elements("Section").FirstOrDefault(s => (string)s.Attribute("Name") == section);
                if (sectionElement == null)
                {
                    sectionElement = new XElement("Section", new XAttribute("Name", section));
                    document.Root.Add(sectionElement);
                }
                entry = new XElement("Value", new XAttribute("Key", key));
                sectionElement.Add(entry);
            }
            entry.Value = value ?? string.Empty;
            document.Save(PreferencesFile);
        }

        private static XDocument Open()
        {
            return File.Exists(PreferencesFile) ? XDocument.Load(PreferencesFile) : new XDocument(new XElement("Preferences"));
        }

        private static XElement Find(XDocument document, string section, string key)
        {
            return document.Root.Elements("Section").Where(s => (string)s.Attribute("Name") == section)
                .Elements("Value").FirstOrDefault(v => (string)v.Attribute("Key") == key);
        }
    }
}
