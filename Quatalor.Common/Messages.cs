using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Quatalor.Common
{
    /// <summary>
    /// Appends messages and exceptions to the log file in the user's folder.
    /// </summary>
    public static class QuatalorLogger
    {
        /// <summary>The log file.</summary>
        internal static string LogFile
        {
            get { return Path.Combine(FilePath.UserFolder, "PrireTro.log"); }
        }

        /// <summary>Logs an error message.</summary>
        public static void LogErrorMessage(string message)
        {
            Append("ERROR", message);
        }

        /// <summary>Logs an exception with its stack trace.</summary>
        public static void LogException(Exception exception)
        {
            Append("EXCEPTION", exception.ToString());
        }

        /// <summary>Logs an information message.</summary>
        public static void LogMessage(string message)
        {
            Append("INFO", message);
        }

        private static void Append(string level, string message)
        {
            string line = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss} {1} {2}{3}",
                DateTime.Now, level, message, Environment.NewLine);
            File.AppendAllText(LogFile, line);
        }
    }

    /// <summary>
    /// Message boxes for errors.
    /// </summary>
    public static class QswMessages
    {
        /// <summary>Shows an error message box and logs the message.</summary>
        public static void DisplayErrorMessage(string message, string caption)
        {
            QuatalorLogger.LogErrorMessage(caption + ": " + message);
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Message boxes that ask the user.
    /// </summary>
    public static class OpsManager
    {
        /// <summary>
        /// Shows a message box, logs the question and the answer, and returns the answer.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton, MessageBoxOptions options)
        {
            DialogResult result = MessageBox.Show(text, caption, buttons, icon, defaultButton, options);
            QuatalorLogger.LogMessage(caption + ": " + text + " -> " + result);
            return result;
        }
    }
}
