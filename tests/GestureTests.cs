/*
 * Tests the two ways gesture notifications reach managed code: the event provider named by the
 * ComEventInterface attribute, and a sink passed to SetGestureActionNotification. Each test plays
 * gestures with PlayGesture, adding and removing handlers between calls to decide which gestures
 * must be recorded. It then compares the recorded list in arrived with the expected entries in
 * order.
 */
namespace SolviVia.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using Xunit;

    /// <summary>
    /// Each test is also a notification sink that records "type:data bytes" for every gesture.
    /// </summary>
    public class GestureTests : _ISynGestureActionEvents
    {
        /// <summary>
        /// Imported from ole32, this call lets each test deliver a gesture with the given type and
        /// bytes to whatever handlers are registered.
        /// </summary>
        [DllImport("ole32")]
        static extern void PlayGesture(int type, int size, byte[] data);

        /// <summary>
        /// xUnit builds a new instance of the class for each Fact, so entries never carry over
        /// between tests.
        /// </summary>
        readonly List<string> arrived = new List<string>();

        /// <summary>
        /// The payload comes as a reference to its first byte, with its length in size. Pinning it
        /// with fixed gives a pointer from which Marshal.Copy takes size bytes. For type 4 with
        /// bytes 1, 2, 3, BitConverter.ToString gives "01-02-03", so the entry is "4:01-02-03".
        /// </summary>
        public unsafe void OnSynGestureActionEvent(int type, int size, ref byte data)
        {
            byte[] bytes = new byte[size];
            fixed (byte* first = &data)
            {
                Marshal.Copy((IntPtr) first, bytes, 0, size);
            }
            arrived.Add(type + ":" + BitConverter.ToString(bytes));
        }

        /// <summary>
        /// Creates the event provider as the .NET Framework runtime does, from the attribute.
        /// </summary>
        static _ISynGestureActionEvents_Event NewProvider()
        {
            ComEventInterfaceAttribute events = (ComEventInterfaceAttribute) Attribute.GetCustomAttribute(typeof(_ISynGestureActionEvents_Event), typeof(ComEventInterfaceAttribute));
            // The provider type read from the attribute is constructed with a new device as its
            // single argument.
            return (_ISynGestureActionEvents_Event) Activator.CreateInstance(events.EventProvider, new SynDevice2());
        }

        [Fact]
        public void HandlerGetsGesturesUntilRemoved()
        {
            _ISynGestureActionEvents_Event provider = NewProvider();
            // One delegate object is kept so that each remove gets the very handler that add
            // registered.
            _ISynGestureActionEvents_OnSynGestureActionEventEventHandler handler = OnSynGestureActionEvent;
            provider.add_OnSynGestureActionEvent(handler);
            PlayGesture(4, 3, new byte[] { 1, 2, 3 });
            provider.remove_OnSynGestureActionEvent(handler);
            // No handler is registered at this point, so type 5 must not appear.
            PlayGesture(5, 1, new byte[] { 9 });
            provider.add_OnSynGestureActionEvent(handler);
            PlayGesture(6, 2, new byte[] { 7, 8 });
            provider.remove_OnSynGestureActionEvent(handler);
            Assert.Equal(new[] { "4:01-02-03", "6:07-08" }, arrived);
        }

        [Fact]
        public void TwoHandlersEachGetTheGestureAndAreRemovedOneByOne()
        {
            _ISynGestureActionEvents_Event provider = NewProvider();
            _ISynGestureActionEvents_OnSynGestureActionEventEventHandler first = OnSynGestureActionEvent;
            // This handler ignores the payload and records only a marker, which lets the assertion
            // tell which handler ran.
            _ISynGestureActionEvents_OnSynGestureActionEventEventHandler second = (int type, int size, ref byte data) => arrived.Add("second");
            provider.add_OnSynGestureActionEvent(first);
            provider.add_OnSynGestureActionEvent(second);
            // Removing a new lambda that was never added must leave both handlers in place,
            // because gesture 1 still reaches both.
            provider.remove_OnSynGestureActionEvent((int type, int size, ref byte data) => { });
            PlayGesture(1, 1, new byte[] { 1 });
            provider.remove_OnSynGestureActionEvent(first);
            PlayGesture(2, 1, new byte[] { 2 });
            provider.remove_OnSynGestureActionEvent(second);
            PlayGesture(3, 1, new byte[] { 3 });
            // Gesture 1 reaches both handlers, gesture 2 reaches only second, and gesture 3
            // reaches neither.
            Assert.Equal(new[] { "1:01", "second", "second" }, arrived);
        }

        [Fact]
        public void DisposeUnadvisesTheSinksLeft()
        {
            _ISynGestureActionEvents_Event provider = NewProvider();
            provider.add_OnSynGestureActionEvent(OnSynGestureActionEvent);
            ((IDisposable) provider).Dispose();
            // The handler was never removed, so an empty list shows that Dispose detached it.
            PlayGesture(3, 1, new byte[] { 3 });
            Assert.Empty(arrived);
        }

        [Fact]
        public void NotificationSinkGetsGesturesUntilCleared()
        {
            SynDevice2 device = new SynDevice2();
            device.SetGestureActionNotification(0, this, 0, 0);
            PlayGesture(7, 2, new byte[] { 4, 5 });
            // A null sink stops delivery, so type 8 is missing from arrived.
            device.SetGestureActionNotification(0, null, 0, 0);
            PlayGesture(8, 1, new byte[] { 6 });
            Assert.Equal(new[] { "7:04-05" }, arrived);
        }
    }
}
