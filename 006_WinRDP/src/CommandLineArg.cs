using System;

namespace WinRDP
{
    /// <summary>
    /// One parsed "key=value" argument, split at the first '='; Value is null when the argument
    /// has no '='.
    /// </summary>
    class CommandLineArg
    {
        public string Key { get; set; } = "";
        public string Value { get; set; } = "";
        public Boolean IsUnknown { get; set; } = false;
        public Boolean ShowHelp { get; set; } = false;
    }
}
