using System;
using System.Collections.ObjectModel;
using StatementModel.Properties;

namespace StatementModel
{
    public partial class Statement
    {
        /// <summary>Suffix of a single (accounting) underline variant.</summary>
        private const string UnderlineSuffix = "U";

        /// <summary>Suffix of a double (accounting) underline variant.</summary>
        private const string DoubleUnderlineSuffix = "DU";

        /// <summary>Suffix of a cash variant (the amount shown with its currency sign).</summary>
        private const string CashSuffix = "C";

        /// <summary>Base names of the amount styles: they have underline, double underline and cash variants.</summary>
        private static readonly string[] _amountStyleBases =
        {
            StyleResources.StyleAmounts, StyleResources.StyleGroupSubTotalAmounts, StyleResources.StyleGroupTotalAmounts,
            StyleResources.StyleSubtotalAmounts, StyleResources.StyleTotalAmounts
        };

        /// <summary>Base names of the percent styles: they have underline and double underline variants.</summary>
        private static readonly string[] _percentStyleBases =
        {
            StyleResources.StylePercent, StyleResources.StyleGroupSubTotalPercent, StyleResources.StyleGroupTotalPercent,
            StyleResources.StyleSubtotalPercent, StyleResources.StyleTotalPercent
        };

        /// <summary>
        /// The style and all its variants (underline, double underline, cash), which change
        /// together; a style without variants alone.
        /// </summary>
        public static Collection<string> GetRelatedStyles(string styleName)
        {
            string baseName;
            bool cash;
            Collection<string> related = new Collection<string>();
            if (!SplitStyleName(styleName, out baseName, out _, out cash))
            {
                related.Add(styleName);
                return related;
            }

            bool hasCash = Array.IndexOf(_amountStyleBases, baseName) >= 0;
            foreach (string underline in new[] { string.Empty, UnderlineSuffix, DoubleUnderlineSuffix })
            {
                related.Add(baseName + underline);
                if (hasCash)
                {
                    related.Add(baseName + underline + CashSuffix);
                }
            }
            return related;
        }

        /// <summary>
        /// The cash companion of an amount style (with the same underline): "AmountsU" gives
        /// "AmountsUC" and "AmountsUC" gives "AmountsU"; empty for a style without one.
        /// </summary>
        public static string GetCashRelatedStyle(string styleName)
        {
            string baseName;
            string underline;
            bool cash;
            if (!SplitStyleName(styleName, out baseName, out underline, out cash)
                || Array.IndexOf(_amountStyleBases, baseName) < 0)
            {
                return string.Empty;
            }
            return baseName + underline + (cash ? string.Empty : CashSuffix);
        }

        /// <summary>
        /// The name of the single underline variant of the style, or the name unchanged when it has none.
        /// </summary>
        public static string SwitchStyleToUnderline(string styleName)
        {
            return SwitchUnderline(styleName, UnderlineSuffix);
        }

        /// <summary>
        /// The name of the double underline variant of the style, or the name unchanged when it has none.
        /// </summary>
        public static string SwitchStyleToDoubleUnderline(string styleName)
        {
            return SwitchUnderline(styleName, DoubleUnderlineSuffix);
        }

        /// <summary>
        /// The name of the variant of the style without underline, or the name unchanged when it has none.
        /// </summary>
        public static string SwitchStyleToNoUnderline(string styleName)
        {
            return SwitchUnderline(styleName, string.Empty);
        }

        private static string SwitchUnderline(string styleName, string underline)
        {
            string baseName;
            bool cash;
            if (!SplitStyleName(styleName, out baseName, out _, out cash))
            {
                return styleName;
            }
            return baseName + underline + (cash ? CashSuffix : string.Empty);
        }

        /// <summary>
        /// Splits a variant name into its base, underline suffix and cash flag; false when the
        /// name is not one of a style with variants.
        /// </summary>
        private static bool SplitStyleName(string styleName, out string baseName, out string underline, out bool cash)
        {
            baseName = styleName ?? string.Empty;
            underline = string.Empty;
            cash = false;
            if (baseName.EndsWith(CashSuffix, StringComparison.Ordinal))
            {
                cash = true;
                baseName = baseName.Substring(0, baseName.Length - CashSuffix.Length);
            }
            foreach (string suffix in new[] { DoubleUnderlineSuffix, UnderlineSuffix })
            {
                if (baseName.EndsWith(suffix, StringComparison.Ordinal))
                {
                    underline = suffix;
                    baseName = baseName.Substring(0, baseName.Length - suffix.Length);
                    break;
                }
            }
            return cash ? Array.IndexOf(_amountStyleBases, baseName) >= 0
                : Array.IndexOf(_amountStyleBases, baseName) >= 0 || Array.IndexOf(_percentStyleBases, baseName) >= 0;
        }
    }
}
