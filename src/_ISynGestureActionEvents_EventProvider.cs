/*
 * Connects managed handlers to a COM object's connection point for gesture action events. The
 * constructor only stores the source; the connection point is looked up on the first add and
 * released when the last handler is removed, or on finalize or Dispose. Each handler gets its own
 * advised sink helper, which keeps its Advise cookie for the later Unadvise. All paths lock on the
 * instance, and the sink list and the connection point are either both set or both null.
 */
namespace SolviVia
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Runtime.CompilerServices;
    using System.Collections;

    internal sealed partial class _ISynGestureActionEvents_EventProvider : _ISynGestureActionEvents_Event, System.IDisposable
    {
        #region Member variables

        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink helper per added handler, in the order added; it is null whenever
        /// m_ConnectionPoint is null.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;
        #endregion

        #region Constructor

        public _ISynGestureActionEvents_EventProvider(Object objSource)
        {
            // The cast throws InvalidCastException at construction if objSource does not implement
            // IConnectionPointContainer.
            this.m_ConnectionPointContainer = (IConnectionPointContainer) objSource;
        }
        #endregion

        #region Destructor

        /// <summary>
        /// Unadvises every sink still in the list and releases the connection point.
        /// </summary>
        ~_ISynGestureActionEvents_EventProvider()
        {
            lock (this)
            {
                if (this.m_ConnectionPoint != null)
                {
                    foreach (_ISynGestureActionEvents_SinkHelper oSink in this.m_aEventSinkHelpers)
                    {
                        this.m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
        }
        #endregion

        #region Private functions

        private void Init()
        {
            IConnectionPoint pCP = null;
            // These bytes form the interface ID of the outgoing interface whose connection point
            // is requested.
            Guid gGuid = new Guid(new byte[] { 0x84, 0x13, 0x3F, 0x51, 0x4E, 0x1B, 0x33, 0x45, 0x97, 0x5D, 0x42, 0xC7, 0x87, 0x66, 0x8C, 0x08 });
            // A failing HRESULT throws here before any field is set, so the provider stays
            // uninitialized and the next add retries.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref gGuid, out pCP);
            this.m_ConnectionPoint = pCP;
            this.m_aEventSinkHelpers = new ArrayList();
        }
        #endregion

        #region Public functions

        public void add_OnSynGestureActionEvent(_ISynGestureActionEvents_OnSynGestureActionEventEventHandler handler)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                // Because each handler gets its own sink, adding the same handler twice advises
                // twice and produces two independent callbacks.
                _ISynGestureActionEvents_SinkHelper oSinkHelper = new _ISynGestureActionEvents_SinkHelper();
                int nCookie = 0;
                // The delegate is assigned only after Advise, so an event delivered in between
                // reaches a sink with a null delegate, which the sink ignores; if Advise throws,
                // the helper is never stored.
                this.m_ConnectionPoint.Advise(oSinkHelper, out nCookie);
                oSinkHelper.m_dwCookie = nCookie;
                oSinkHelper.m_OnSynGestureActionEventDelegate = handler;
                this.m_aEventSinkHelpers.Add(oSinkHelper);
            }
        }

        public void remove_OnSynGestureActionEvent(_ISynGestureActionEvents_OnSynGestureActionEventEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int nCount = this.m_aEventSinkHelpers.Count;
                    int Index = 0;
                    if (0< nCount)
                    {
                        do
                        {
                            _ISynGestureActionEvents_SinkHelper oSink = (_ISynGestureActionEvents_SinkHelper) this.m_aEventSinkHelpers[Index];
                            // Delegate Equals matches on target and method, and the loop breaks
                            // after the first match, so a handler added twice needs two removals.
                            if ((oSink.m_OnSynGestureActionEventDelegate != null) && (oSink.m_OnSynGestureActionEventDelegate.Equals(handler)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(Index);
                                this.m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
                                // nCount was read before RemoveAt, so a value of 1 means the list
                                // is now empty; the connection point is then released, and the
                                // next add runs Init again.
                                if(nCount <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;

                            }
                            Index++;
                        }
                        while(Index < nCount);
                    }
                }
            }
        }

         /// <summary>
         /// Runs the destructor above through a reflection call of Finalize, then suppresses the
         /// finalizer so it does not run a second time.
         /// </summary>
         public void Dispose()
         {
            typeof(object).GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, null);
            GC.SuppressFinalize(this);
         }
        #endregion
    }
}
