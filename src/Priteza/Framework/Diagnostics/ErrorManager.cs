/*
 * Collects error reports: each becomes one text line that is kept in memory and written to the
 * trace output, and it may also be shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace Priteza.Framework.Diagnostics
{
    public static class ErrorManager
    {
        private static readonly List<string> s_reports = new List<string>();

        public static bool ShowMessages { get; set; } = true;

        public static IList<string> Reports
        {
            // This is a read-only view over the live list, so it shows later reports too, and
            // Clear empties it.
            get { return s_reports.AsReadOnly(); }
        }

        public static void Report(string source, string message, bool showMessage, bool writeToLog, string details)
        {
            Add(source, message, details, null, showMessage);
        }

        public static void Report(string source, string message, Exception exception, string details, bool showMessage)
        {
            Add(source, message, details, exception, showMessage);
        }

        public static void Clear()
        {
            s_reports.Clear();
        }

        private static void Add(string source, string message, string details, Exception exception, bool showMessage)
        {
            if (string.IsNullOrEmpty(message) && exception != null)
                message = exception.Message;
            // The text reads source: message (details), with the exception on a new line; an empty
            // message takes the exception's own message.
            string text = source + ": " + message;
            if (!string.IsNullOrEmpty(details))
                text += " (" + details + ")";
            if (exception != null)
                text += Environment.NewLine + exception;
            s_reports.Add(text);
            Trace.TraceError(text);
            // The box needs both the per-call flag and the global ShowMessages, and it shows only
            // the message, not the details.
            if (showMessage && ShowMessages)
                MessageBox.Show(message, FrameworkStrings.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
