namespace SolviVia
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Managed event interface of the gesture notifications; the runtime routes its calls to the
    /// event provider.
    /// </summary>
    [ComEventInterface(typeof(_ISynGestureActionEvents), typeof(_ISynGestureActionEvents_EventProvider)), ComVisible(false)]
    public interface _ISynGestureActionEvents_Event
    {
        void add_OnSynGestureActionEvent(_ISynGestureActionEvents_OnSynGestureActionEventEventHandler handler);
        void remove_OnSynGestureActionEvent(_ISynGestureActionEvents_OnSynGestureActionEventEventHandler handler);
    }
}
