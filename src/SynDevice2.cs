namespace SolviVia
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface, so "new SynDevice2()" creates a SynDevice2Class.
    /// </summary>
    [ComImport, Guid("4FF2C59B-0D34-42F1-A3FC-43ABC2EB70C7"), CoClass(typeof(SynDevice2Class))]
    public interface SynDevice2 : ISynDevice2, _ISynGestureActionEvents_Event
    {
    }
}
