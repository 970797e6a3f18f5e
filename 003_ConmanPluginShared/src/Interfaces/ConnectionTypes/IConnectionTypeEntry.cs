/*
 * A connection type exposes a ConnectionKey and runs a stored connection item through Execute,
 * which returns success, exception and log lines.
 */
using System;
using System.Collections.Generic;

namespace Conman.PluginShared.Interfaces.ConnectionTypes
{
    public interface IConnectionTypeEntry
    {
        string ConnectionKey { get; }
        IConnectionTypeExecuteResult Execute(IStoreItemConnection item);
    }

    public interface IConnectionTypeExecuteResult
    {
        bool Success { get; set; }
        Exception Ex { get; set; }
        List<string> LogOutput { get; set; }
    }
}
