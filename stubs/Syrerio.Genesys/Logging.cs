// Stand-in for the host application's API (the desktop modelling host is not available): the host's
// log, with the members the add-in calls. Entries go to System.Diagnostics.Trace.
using System;
using Syrerio.Genesys.Logging.Impl;

namespace Syrerio.Genesys.Logging
{
    public enum LogLevel
    {
        Debug,
        Info,
        Information,
        Warn,
        Error
    }

    public enum LogCategory
    {
        Application,
        Connector,
        Debug,
        Error,
        Exception,
        Import,
        Plugin,
        Transaction
    }

    public static class Logger
    {
        public static void LogMessage(string message, string source, LogLevel level, LogCategory category)
        {
            TraceLogWriter.Write(level, category, source + ": " + message);
        }

        public static void LogException(Exception exception, LogCategory category)
        {
            TraceLogWriter.Write(LogLevel.Error, category, exception.ToString());
        }
    }
}

namespace Syrerio.Genesys.Logging.Impl
{
    public static class TraceLogWriter
    {
        public static void Write(LogLevel level, LogCategory category, string text)
        {
            System.Diagnostics.Trace.WriteLine($"{DateTime.Now:O} [{level}] [{category}] {text}");
        }
    }
}
