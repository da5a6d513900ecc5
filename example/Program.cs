namespace SolviVia.Example
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Shows the touchpad's settings, a plugin action on one of its zones and its gestures.
    /// </summary>
    public static class Program
    {
        const int Sensitivity = 2, Name = 100, Zone = 1;

        /// <summary>
        /// The stand-in's way to play a gesture; on the real host the touchpad does.
        /// </summary>
        [DllImport("ole32")]
        static extern void PlayGesture(int type, int size, byte[] data);

        public static void Main()
        {
            SynDevice2 device = new SynDevice2();
            device.Select(1);
            string name;
            device.GetStringProperty(Name, out name);
            int value = 0, start;
            device.GetProperty(Sensitivity, ref value);
            Console.WriteLine("Touchpad: " + name + ", sensitivity " + value);
            device.SetProperty(Sensitivity, value + 3);
            device.GetProperty(Sensitivity, ref value);
            device.GetPropertyDefault(Sensitivity, out start);
            Console.WriteLine("Sensitivity now " + value + " (default " + start + ")");

            SynPlugin plugin = new SynPlugin();
            int count, action;
            plugin.GetName(out name);
            plugin.GetNumberOfActions(out count);
            Console.WriteLine("Plugin: " + name + ", " + count + " actions");
            for (int i = 0; i < count; i++)
            {
                plugin.GetActionName(i, out name);
                Console.WriteLine("  " + i + ": " + name);
            }
            plugin.SetActionStringProperty(1, "fast");
            device.SetPluginAction(Zone, plugin, 1);
            device.GetPluginAction(Zone, out plugin, out action);
            plugin.GetActionName(action, out name);
            Console.WriteLine("Zone " + Zone + " holds the action " + name);

            device.SetGestureActionNotification(0, new GestureSink(), 0, 0);
            PlayGesture(1, 2, new byte[] { 10, 20 });
            PlayGesture(2, 1, new byte[] { 30 });
        }
    }

    /// <summary>
    /// The example's own notification sink: prints each gesture that arrives.
    /// </summary>
    public class GestureSink : _ISynGestureActionEvents
    {
        public void OnSynGestureActionEvent(int type, int size, ref byte data)
        {
            Console.WriteLine("Gesture " + type + ": " + size + " bytes, the first " + data);
        }
    }
}
