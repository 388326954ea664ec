/*
 * Sends Trace output to a log file for each run when the TraceFileEnabled switch is on, and
 * detaches that file again on close. CloseLogFile only acts after a successful InitializeLogFile,
 * and the _isListening flag links the two calls.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace SmartCenter
{
    public static class TRACE
    {
        // Private members
        private static BooleanSwitch traceSwitch = new BooleanSwitch("TraceFileEnabled", "Enabling of trace file", "0");
        private static TextWriterTraceListener _tr = null;
        private static bool _isListening = false;

        // Public methods
        public static void InitializeLogFile(string fileName)
        {
            if (traceSwitch.Enabled)
            {
                // build the path
                DateTime d = DateTime.Now;

                string logPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                logPath += "\\MellaDor\\TouchSmart\\SmartCenter 2.0";
                if (!Directory.Exists(logPath))
                    Directory.CreateDirectory(logPath);

                string userName = Environment.UserName;
                // The name joins the caller's prefix, the start time and the user name, so runs by
                // different users, or started at different times, get separate files.
                string logFileName = logPath + "\\" + fileName + "_" + d.ToString("hhmmss") + "_" + userName + ".log.txt";

                _tr = new TextWriterTraceListener(logFileName);
                Trace.AutoFlush = true;
                Trace.IndentSize = 3;
                Trace.Indent();
                Trace.Listeners.Add(_tr);
                _isListening = true;
            }
        }

        public static void CloseLogFile()
        {
            if (_isListening)
            {
                Trace.Listeners.Remove(_tr);
                _tr.Close();
                _isListening = false;
            }
        }
    } 
}
