using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quatalor.Common;

namespace StatementModel
{
    /// <summary>
    /// The list of the user's custom templates: an XML file in the user's custom template folder
    /// with one Template element (group, file name, name, description, statement type) a template.
    /// </summary>
    public class CustomTemplateFileAccess
    {
        private const string ListFileName = "CustomTemplates.xml";

        /// <summary>
        /// Registers a template in the list; false, leaving the list unchanged, when a template of
        /// that name or file is already registered.
        /// </summary>
        public bool AddTemplate(string group, string fileName, string name, string description, StatementTypes type)
        {
            string listPath = Path.Combine(FilePath.CustomTemplateFolderLocation(false), ListFileName);
            XDocument list = File.Exists(listPath) ? XDocument.Load(listPath) : new XDocument(new XElement("CustomTemplates"));
            bool registered = list.Root.Elements("Template").Any(t =>
                string.Equals((string) t.Attribute("Name"), name, StringComparison.CurrentCultureIgnoreCase)
                || string.Equals((string) t.Attribute("FileName"), fileName, StringComparison.OrdinalIgnoreCase));
            if (registered)
            {
                return false;
            }

            list.Root.Add(new XElement("Template",
                new XAttribute("Group", group ?? string.Empty),
                new XAttribute("FileName", fileName),
                new XAttribute("Name", name),
                new XAttribute("Description", description ?? string.Empty),
                new XAttribute("StatementType", type)));
            list.Save(listPath);
            return true;
        }
    }
}
