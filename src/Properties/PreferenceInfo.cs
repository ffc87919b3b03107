namespace PrireTro.Properties
{
    /// <summary>
    /// Preference names and keys.
    /// </summary>
    public static class PreferenceInfo
    {
        /// <summary>File name of the default stylesheet.</summary>
        public static string DefaultStylesheetFileName => "Default.qss";

        /// <summary>Key of the preferred stylesheet.</summary>
        public static string DefaultStylesheetFileNameKey => "DefaultStylesheet";

        /// <summary>Key of the root folder location.</summary>
        public static string UIPrefsRootFolderLocationKey => "RootFolderLocation";

        /// <summary>Key of the template folder location.</summary>
        public static string UIPrefsTemplateFolderLocationKey => "TemplateFolderLocation";
    }
}
