/*
 * Declares the single callback a device invokes on a subscriber's sink for each gesture action,
 * carrying a type, a byte count and a byte reference.
 */
namespace SolviVia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("513F1384-1B4E-4533-975D-42C787668C08"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _ISynGestureActionEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnSynGestureActionEvent([In] int lGestureActionType, [In] int lGestureActionDataSize, [In] ref byte ucGestureActionData);
    }
}
