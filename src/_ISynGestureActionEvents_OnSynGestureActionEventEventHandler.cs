/*
 * Handler signature matching the gesture action callback, which sink helpers forward to.
 */
namespace SolviVia
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _ISynGestureActionEvents_OnSynGestureActionEventEventHandler([In] int lGestureActionType, [In] int lGestureActionDataSize, [In] ref byte ucGestureActionData);
}
