/*
 * Holds the tool's root folder, binary name and named profiles, each mapping option names to
 * values.
 */
using System.Collections.Generic;

namespace UnshackleGUI
{
    public class AppSettings
    {
        public string RootPath { get; set; } = @"C:\DEVINE\unshackle";
        public string BinaryName { get; set; } = "uv";
        public Dictionary<string, Dictionary<string, object>> Profiles { get; set; } = new Dictionary<string, Dictionary<string, object>>();
    }
}
