/*
 * Carries the parse outcome: the failing arguments collected, an overall success flag, whether
 * help was asked for, and the options built.
 */
using System;
using System.Collections.Generic;

namespace WinRDP
{
    class CommandLineResponse
    {
        public List<string> Failures { get; } = new List<string>();
        public Boolean Success { get; set; } = true;
        public Boolean ShowHelp { get; set; } = false;
        public CommandLineOptions Options { get; set; } = new CommandLineOptions();

    }
}
