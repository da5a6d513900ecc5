/*
 * Implements the gesture action callback as a COM sink. The event provider creates one sink per
 * handler and stores the Advise cookie and the delegate on it, and each native callback is passed
 * straight to that delegate.
 */
namespace SolviVia
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ISynGestureActionEvents_SinkHelper : _ISynGestureActionEvents
    {
        
        #region Public fields

        public _ISynGestureActionEvents_OnSynGestureActionEventEventHandler m_OnSynGestureActionEventDelegate;
        public int m_dwCookie;

        #endregion

        #region Public methods

        public void OnSynGestureActionEvent(int lGestureActionType, int lGestureActionDataSize, ref byte ucGestureActionData)
        {
            // The delegate can be null until the provider assigns it after Advise, so events that
            // arrive in that window are dropped.
            if (this.m_OnSynGestureActionEventDelegate != null)
            {
                this.m_OnSynGestureActionEventDelegate(lGestureActionType, lGestureActionDataSize, ref ucGestureActionData);
            }
        }

        #endregion

        #region Constructors

        internal _ISynGestureActionEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnSynGestureActionEventDelegate = null;
        }
        #endregion
    }
}
