/*
 * Holds the entry assembly's name and a version assigned at startup.
 */
using System;
using System.Reflection;

namespace M4
{
    public class AppProperties
    {
        public string AppName => Assembly.GetEntryAssembly().GetName().Name;

        public Version AssemblyVersion { get; set; }
    }
}
