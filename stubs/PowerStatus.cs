// Stands in for Windows Forms' SystemInformation.PowerStatus, which Mono doesn't implement on
// X11: it reads the battery from sys/class/power_supply/*/uevent under HOST_ROOT, as Management.cs does.
using System.IO;
using System.Linq;
using System.Management;
using System.Windows.Forms;

namespace ComputeInformation
{
    static class SystemInformation
    {
        public static PowerStatus PowerStatus
        {
            get { return new PowerStatus(); }
        }
    }

    class PowerStatus
    {
        public BatteryChargeStatus BatteryChargeStatus { get; } = BatteryChargeStatus.NoSystemBattery;
        public float BatteryLifePercent { get; } = 1;

        public PowerStatus()
        {
            string supplies = HostFiles.Path("sys/class/power_supply");
            var battery = !Directory.Exists(supplies) ? null : Directory.GetDirectories(supplies)
                .Select(supply => HostFiles.Read(Path.Combine(supply, "uevent")))
                .FirstOrDefault(supply => HostFiles.Value(supply, "POWER_SUPPLY_TYPE") == "Battery");
            if (battery != null)
            {
                BatteryLifePercent = int.Parse(battery["POWER_SUPPLY_CAPACITY"]) / 100f;
                // A battery that isn't charging reports Unknown here, whereas Windows Forms
                // reports High, Low or Critical by charge level.
                BatteryChargeStatus = HostFiles.Value(battery, "POWER_SUPPLY_STATUS") == "Charging" ? BatteryChargeStatus.Charging : BatteryChargeStatus.Unknown;
            }
        }
    }
}
