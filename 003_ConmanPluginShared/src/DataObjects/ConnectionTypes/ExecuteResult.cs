/*
 * Carries the outcome of a connection type's Execute call: a success flag, any exception, and log
 * lines.
 */
using Conman.PluginShared.Interfaces.ConnectionTypes;
using System;
using System.Collections.Generic;

namespace Conman.PluginShared.DataObjects.ConnectionTypes
{
    public class ExecuteResult : IConnectionTypeExecuteResult
    {
        public bool Success { get; set; }
        public Exception Ex { get; set; }
        /// <summary>
        /// Starts as an empty list so callers can append without a null check.
        /// </summary>
        public List<string> LogOutput { get; set; } = new List<string>();
    }
}
