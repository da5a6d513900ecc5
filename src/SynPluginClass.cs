/*
 * Represents the creatable COM plugin class. Constructing it has the runtime create the native
 * object registered under the class GUID, and every extern method forwards to the corresponding
 * ISynPlugin slot on it, with a failing HRESULT raised as an exception.
 */
namespace SolviVia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [ComImport, Guid("B7A9DB83-64AA-4930-B171-82B792125782"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class SynPluginClass : ISynPlugin, SynPlugin
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetName([MarshalAs(UnmanagedType.BStr)] out string pName);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetNumberOfActions(out int plCount);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetActionName([In] int lIndex, [MarshalAs(UnmanagedType.BStr)] out string pActionName);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetActionStringProperty([In] int lIndex, [In, MarshalAs(UnmanagedType.BStr)] string pStrValue);
        /// <summary>
        /// Callers pass the first element of a byte buffer by ref; the marshaler pins it for the
        /// call, and lSize is sent as a separate count.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetActionBlobProperty([In] int lIndex, [In] int lSize, [In] ref byte pucData);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetActionProperty([In] int lIndex, [In] int lValue);
    }
}
