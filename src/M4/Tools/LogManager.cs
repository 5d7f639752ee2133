/*
 * Appends a timestamp, the message and the exception's full text to M4.log, creating the data
 * folder when it is absent.
 */
using System;
using System.IO;

namespace M4.Tools
{
    public static class LogManager
    {
        public static void LogException(string message, Exception exception)
        {
            Directory.CreateDirectory(M4App.DataFolder);
            File.AppendAllText(Path.Combine(M4App.DataFolder, "M4.log"), DateTime.Now + " " + message + Environment.NewLine + exception + Environment.NewLine);
        }
    }
}
