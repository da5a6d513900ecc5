namespace SolviVia
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface, so "new SynPlugin()" creates a SynPluginClass.
    /// </summary>
    [ComImport, Guid("FB16AA71-F2DD-45CF-9B1B-1C5F732A4B21"), CoClass(typeof(SynPluginClass))]
    public interface SynPlugin : ISynPlugin
    {
    }
}
