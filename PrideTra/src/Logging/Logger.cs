/*
 * Appends each message, prefixed by the current local date and time, to log.txt through
 * CalbeniaIO.
 */
using System;
using System.IO;
using System.Windows.Forms;

using PrideTra;

namespace PrideTra.Logging
{
    public static class Logger
    {
        public static void LogMessage(string message)
        {
            CalbeniaIO.WriteToFile(DateTime.Now + " - " + message, "log.txt", FileMode.Append);
        }
    }
}
