namespace PrireTro.StatementDesigner.Components
{
    /// <summary>
    /// One row of an appearance preview grid: a left, center and right text, each with the name
    /// of the style it is shown in. The grid columns bind to the three descriptions.
    /// </summary>
    public class StyleBindingData
    {
        /// <summary>
        /// Creates a preview row.
        /// </summary>
        public StyleBindingData(string leftDescription, string leftStyleName, string centerDescription,
            string centerStyleName, string rightDescription, string rightStyleName)
        {
            LeftDescription = leftDescription;
            LeftStyleName = leftStyleName;
            CenterDescription = centerDescription;
            CenterStyleName = centerStyleName;
            RightDescription = rightDescription;
            RightStyleName = rightStyleName;
        }

        /// <summary>
        /// The left text.
        /// </summary>
        public string LeftDescription { get; }

        /// <summary>
        /// The style name of the left text.
        /// </summary>
        public string LeftStyleName { get; }

        /// <summary>
        /// The center text.
        /// </summary>
        public string CenterDescription { get; }

        /// <summary>
        /// The style name of the center text.
        /// </summary>
        public string CenterStyleName { get; }

        /// <summary>
        /// The right text.
        /// </summary>
        public string RightDescription { get; }

        /// <summary>
        /// The style name of the right text.
        /// </summary>
        public string RightStyleName { get; }
    }
}
