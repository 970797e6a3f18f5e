namespace WinRDP
{
    /// <summary>
    /// Bits per pixel, the values the control's ColorDepth takes.
    /// </summary>
    enum ColorDepths
    {
        TrueColor16 = 16,
        TrueColor24 = 24,
        TrueColor32 = 32
    }
}
