/*
 * Tests the plugin's names and action properties, the binding of a plugin action to a device zone
 * with its default, and the ArgumentException raised for out-of-range action indexes and zones.
 */
namespace SolviVia.Tests
{
    using System;
    using Xunit;

    public class PluginTests
    {
        [Fact]
        public void PluginTellsItsActionsAndTakesTheirProperties()
        {
            SynPlugin plugin = new SynPlugin();
            string name;
            int count;
            plugin.GetName(out name);
            plugin.GetNumberOfActions(out count);
            Assert.Equal("Stand-in plugin", name);
            Assert.Equal(3, count);
            // With 3 actions the last valid index is count - 1, here 2. Index 3 is rejected in the
            // range test below.
            plugin.GetActionName(count - 1, out name);
            Assert.Equal("Launch", name);
            byte[] blob = { 1, 2, 3 };
            plugin.SetActionStringProperty(0, "fast");
            // The blob setter takes a length and a reference to the first byte, so blob[0] is
            // passed by ref and blob.Length gives how many bytes follow it.
            plugin.SetActionBlobProperty(1, blob.Length, ref blob[0]);
            plugin.SetActionProperty(2, 7);
        }

        [Fact]
        public void ZoneHoldsThePluginActionAndKeepsItsDefault()
        {
            SynDevice2 device = new SynDevice2();
            // The plugin object is created directly so that Assert.Same can check that
            // GetPluginAction returns that very object.
            SynPlugin before, plugin = new SynPluginClass(), back;
            int start, action;
            device.GetPluginActionDefault(2, out before, out start);
            device.SetPluginAction(2, plugin, 1);
            device.GetPluginAction(2, out back, out action);
            Assert.Same(plugin, back);
            Assert.Equal(1, action);
            // Setting an action must not change the default, which still returns the plugin and
            // action read before.
            device.GetPluginActionDefault(2, out back, out action);
            Assert.Same(before, back);
            Assert.Equal(start, action);
            // Zone 2 is set back to its default pair, so later tests find the original action
            // there.
            device.SetPluginAction(2, before, start);
        }

        [Fact]
        public void ActionIndexOutOfRangeAndUnknownZoneThrow()
        {
            SynPlugin plugin = new SynPlugin();
            SynDevice2 device = new SynDevice2();
            string name;
            int action;
            Assert.Throws<ArgumentException>(() => plugin.GetActionName(3, out name));
            Assert.Throws<ArgumentException>(() => plugin.SetActionProperty(-1, 0));
            // Zones 1 and 2 are accepted elsewhere but zone 3 is not. Action indexes outside 0 to
            // 2 fail as well.
            Assert.Throws<ArgumentException>(() => device.SetPluginAction(3, plugin, 0));
            Assert.Throws<ArgumentException>(() => device.GetPluginAction(-1, out plugin, out action));
        }
    }
}
