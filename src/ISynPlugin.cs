/*
 * Declares the COM interface of a plugin that reports its name and a count of named actions, and
 * accepts integer, string or raw byte settings for an action chosen by index. As with the device
 * interface, each call goes through a native vtable slot, and a failing HRESULT surfaces as an
 * exception.
 */
namespace SolviVia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("FB16AA71-F2DD-45CF-9B1B-1C5F732A4B21"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISynPlugin
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetName([MarshalAs(UnmanagedType.BStr)] out string pName);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetNumberOfActions(out int plCount);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetActionName([In] int lIndex, [MarshalAs(UnmanagedType.BStr)] out string pActionName);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetActionStringProperty([In] int lIndex, [In, MarshalAs(UnmanagedType.BStr)] string pStrValue);
        /// <summary>
        /// ref byte hands native code the address of one byte, so a buffer is passed as its first
        /// element and lSize travels as a separate argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetActionBlobProperty([In] int lIndex, [In] int lSize, [In] ref byte pucData);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetActionProperty([In] int lIndex, [In] int lValue);
    }
}
