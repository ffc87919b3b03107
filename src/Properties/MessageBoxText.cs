namespace PrireTro.Properties
{
    /// <summary>
    /// Texts of message boxes.
    /// </summary>
    public static class MessageBoxText
    {
        /// <summary>Caption when a style set of that name exists.</summary>
        public static string StyleSheetAlreadyExistsCaption => "Style Set Exists";

        /// <summary>Question whether to overwrite a style set.</summary>
        public static string StyleSheetOkayToOverwrite => "A style set of that name already exists. Overwrite it?";
    }
}
