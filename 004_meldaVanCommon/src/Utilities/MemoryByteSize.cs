namespace meldaVan.Common.Utilities
{
    /// <summary>
    /// Number of bytes an integer takes in a byte array.
    /// </summary>
    public enum MemoryByteSize
    {
        One = 1,
        Two = 2,
        Four = 4
    }
}
