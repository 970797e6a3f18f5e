using System;

namespace WinRDP
{
    /// <summary>
    /// One parsed "key=value" argument; Value is null when the argument has no single '='.
    /// </summary>
    class CommandLineArg
    {
        public string Key { get; set; } = "";
        public string Value { get; set; } = "";
        public Boolean IsUnknown { get; set; } = false;
        public Boolean ShowHelp { get; set; } = false;
    }
}
