/*
 * Holds one disconnect message together with the Width and Height paired with it.
 */
namespace WinRDP
{
    class AcMstscDisconnectReasonTextRes
    {
        public string Text { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
