using System.Runtime.InteropServices;

namespace meldaVan.Common.Statics
{
    /// <summary>
    /// The Windows FILETIME layout: a 64-bit count of 100 ns ticks since 1601-01-01 UTC, low half
    /// first.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FileTime
    {
        public uint dwLowDateTime;
        public uint dwHighDateTime;
    }
}
