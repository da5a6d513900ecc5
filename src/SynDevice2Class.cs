/*
 * Represents the creatable COM class behind the device interface. Constructing it makes the
 * runtime create the registered native object, and each extern method is a runtime stub that
 * forwards to the matching interface slot on that object. The class also advertises
 * _ISynGestureActionEvents as its outgoing event interface, so managed code can subscribe to
 * gesture action events through the add_ and remove_ accessors instead of wiring a connection
 * point by hand. _ISynGestureActionEvents_EventProvider implements the same two accessors by
 * advising one sink helper per handler on a connection point.
 */
namespace SolviVia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("A5D8CC60-F629-4C13-83A3-55CB38031A70")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComSourceInterfaces("SolviVia._ISynGestureActionEvents\0\0")]
    public class SynDevice2Class : ISynDevice2, SynDevice2, _ISynGestureActionEvents_Event
    {
        /// <summary>
        /// InternalCall with the Runtime code type means there is no managed body; the runtime
        /// routes the call to the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetProperty([In] int lSpecifier, [In, Out] ref int pValue);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetPropertyDefault([In] int lSpecifier, out int pValue);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetStringProperty([In] int lSpecifier, [MarshalAs(UnmanagedType.BStr)] out string strValue);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetProperty([In] int lSpecifier, [In] int lValue);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Select([In] int lHandle);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetPluginAction([In] int lZoneId, [In, MarshalAs(UnmanagedType.Interface)] SynPlugin pPlugin, [In] int lActionIndex);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetPluginAction([In] int lZoneId, [MarshalAs(UnmanagedType.Interface)] out SynPlugin ppPlugin, out int lActionIndex);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetPluginActionDefault([In] int lZoneId, [MarshalAs(UnmanagedType.Interface)] out SynPlugin ppPlugin, out int lActionIndexDefault);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetGestureActionNotification([In] uint dwProcId, [In, MarshalAs(UnmanagedType.Interface)] _ISynGestureActionEvents pConnection, [In] int lValue, [In] int lValueEx);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetPropertyEx([In] int lSpecifier, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex=0, SizeConst=2)] int[] lValue);
        /// <summary>
        /// These accessors are served by the runtime like the methods above and form the subscribe
        /// and unsubscribe halves of the gesture action event.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void add_OnSynGestureActionEvent(_ISynGestureActionEvents_OnSynGestureActionEventEventHandler handler);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void remove_OnSynGestureActionEvent(_ISynGestureActionEvents_OnSynGestureActionEventEventHandler handler);
    }
}
