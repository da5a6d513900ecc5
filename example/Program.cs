namespace SolviVia.Example
{
    using System;

    /// <summary>
    /// Shows the touchpad's settings through the library.
    /// </summary>
    public static class Program
    {
        const int Sensitivity = 2, Name = 100, Zone = 1;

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
        }
    }
}
