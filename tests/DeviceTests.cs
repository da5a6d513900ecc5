/*
 * Checks reading and writing the device's settings through the coclass interface, and that unknown
 * specifiers or handles are rejected with ArgumentException.
 */
namespace SolviVia.Tests
{
    using System;
    using Xunit;

    public class DeviceTests
    {
        [Fact]
        public void SettingsChangeAndKeepTheirDefault()
        {
            SynDevice2 device = new SynDevice2();
            device.Select(1);
            string name;
            device.GetStringProperty(100, out name);
            Assert.Equal("Stand-in TouchPad", name);
            int start, value = 0;
            device.GetPropertyDefault(2, out start);
            device.SetProperty(2, start + 4);
            // A second, fresh device object reads the value, so this passes only if a setting
            // outlives the instance that wrote it.
            new SynDevice2().GetProperty(2, ref value);
            Assert.Equal(start + 4, value);
            // The following read expects start again, so the array's first element is what must
            // become the setting, replacing start + 4.
            device.SetPropertyEx(2, new[] { start, 9 });
            device.GetProperty(2, ref value);
            Assert.Equal(start, value);
        }

        [Fact]
        public void UnknownSpecifierAndWrongHandleThrow()
        {
            SynDevice2 device = new SynDevice2();
            int value = 0;
            string text;
            Assert.Throws<ArgumentException>(() => device.GetProperty(99, ref value));
            Assert.Throws<ArgumentException>(() => device.SetProperty(99, 1));
            Assert.Throws<ArgumentException>(() => device.GetStringProperty(99, out text));
            // Handle 1 is accepted in the test above, while handle 2 must throw.
            Assert.Throws<ArgumentException>(() => device.Select(2));
        }
    }
}
