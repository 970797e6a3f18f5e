namespace meldaVan.Common.Results
{
    /// <summary>
    /// Success without errors; converts to any UiVoid&lt;TErrors&gt; as a success.
    /// </summary>
    public class UiVoid
    {
    }
}
