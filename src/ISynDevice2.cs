/*
 * Declares the COM interface a device object exposes for reading and writing integer and string
 * properties, selecting by handle, assigning plugin actions per zone and registering for gesture
 * action notifications. Each method is a stub the runtime supplies that forwards to the native
 * vtable slot. None of the methods declare PreserveSig, so a failing HRESULT surfaces as an
 * exception rather than as a return value.
 */
namespace SolviVia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// The interface is IUnknown-based, so the method order here must match the native vtable
    /// exactly.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("4FF2C59B-0D34-42F1-A3FC-43ABC2EB70C7")]
    public interface ISynDevice2
    {
        /// <summary>
        /// pValue is ref, so the caller's starting value is sent to the native side as well as
        /// receiving the result; GetPropertyDefault takes a plain out value instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetProperty([In] int lSpecifier, [In, Out] ref int pValue);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetPropertyDefault([In] int lSpecifier, out int pValue);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetStringProperty([In] int lSpecifier, [MarshalAs(UnmanagedType.BStr)] out string strValue);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetProperty([In] int lSpecifier, [In] int lValue);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Select([In] int lHandle);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetPluginAction([In] int lZoneId, [In, MarshalAs(UnmanagedType.Interface)] SynPlugin pPlugin, [In] int lActionIndex);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetPluginAction([In] int lZoneId, [MarshalAs(UnmanagedType.Interface)] out SynPlugin ppPlugin, out int lActionIndex);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetPluginActionDefault([In] int lZoneId, [MarshalAs(UnmanagedType.Interface)] out SynPlugin ppPlugin, out int lActionIndexDefault);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetGestureActionNotification([In] uint dwProcId, [In, MarshalAs(UnmanagedType.Interface)] _ISynGestureActionEvents pConnection, [In] int lValue, [In] int lValueEx);
        /// <summary>
        /// lValue is passed to native code as a pointer to a C-style int array rather than as a
        /// SAFEARRAY.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetPropertyEx([In] int lSpecifier, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex=0, SizeConst=2)] int[] lValue);
    }
}
