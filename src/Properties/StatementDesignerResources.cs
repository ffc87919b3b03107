namespace PrireTro.Properties
{
    /// <summary>
    /// Texts of the statement designer.
    /// </summary>
    public static class StatementDesignerResources
    {
        /// <summary>Caption of error messages.</summary>
        public static string CaptionError => "Error";

        /// <summary>Message when a template cannot be loaded; {0} is its location.</summary>
        public static string MessageTemplateLoadFail => "Unable to load the template {0}.";

        /// <summary>Message when no template file is given.</summary>
        public static string MessageTemplateUnspecified => "No template file was specified.";

        /// <summary>Caption of the missing stylesheet message.</summary>
        public static string MissingStylesheetCaption => "Missing Style Set";

        /// <summary>Message when the default stylesheet cannot be loaded.</summary>
        public static string MissingStylesheetError => "The default style set could not be loaded.";
    }
}
