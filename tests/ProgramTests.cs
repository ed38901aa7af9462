/*
 * Runs the program end to end against a fake Linux file tree and checks its console report. Run
 * writes the host files under a random temp directory, points HOST_ROOT there so the stubs read
 * them, redirects the console and invokes the entry point, returning the captured text. Each fact
 * calls Run with or without a battery.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace ComputeInformation.Tests
{
    public class ProgramTests
    {
        // Runs the program's Main on a made-up HOST_ROOT tree, in a culture with a decimal comma.
        static string Run(bool battery)
        {
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Write(root, "etc/os-release", "PRETTY_NAME=\"Test OS 1\"");
            Write(root, "proc/sys/kernel/osrelease", "6.1.0-test\n");
            // Two blocks share physical id 0 and one has id 1, so grouping by that id gives two
            // processors, as the Regex count below expects.
            Write(root, "proc/cpuinfo", "physical id\t: 0\nmodel name\t: First CPU\n\nphysical id\t: 0\nmodel name\t: First CPU\n\nphysical id\t: 1\nmodel name\t: Second CPU\n\n");
            // 8388608 kB times 1024 is 8589934592 bytes, which the report should show as 8 Gb.
            Write(root, "proc/meminfo", "MemTotal:       8388608 kB\n");
            Write(root, "sys/bus/pci/devices/0000:00:02.0/class", "0x030000\n");
            Write(root, "sys/bus/pci/devices/0000:00:02.0/uevent", "PCI_CLASS=30000\nPCI_ID=8086:5917\n");
            // Only a device whose class file starts with 0x03 is listed as a video card, so this
            // one's PCI_ID must not appear.
            Write(root, "sys/bus/pci/devices/0000:00:03.0/class", "0x020000\n");
            Write(root, "sys/bus/pci/devices/0000:00:03.0/uevent", "PCI_CLASS=20000\nPCI_ID=8086:100E\n");
            if (battery)
            {
                // POWER_SUPPLY_CAPACITY 50 becomes a BatteryLifePercent of 0.5 in the stub.
                Write(root, "sys/class/power_supply/BAT0/uevent", "POWER_SUPPLY_TYPE=Battery\nPOWER_SUPPLY_STATUS=Discharging\nPOWER_SUPPLY_CAPACITY=50\n");
            }
            // HOST_ROOT is read again by every HostFiles.Path call, so it must be set before the
            // entry point runs.
            Environment.SetEnvironmentVariable("HOST_ROOT", root);
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            var output = new StringWriter();
            Console.SetOut(output);
            // An empty reader makes any console read get end of input instead of waiting for a
            // keyboard.
            Console.SetIn(new StringReader(""));
            Assembly.Load("ComputeInformation").EntryPoint.Invoke(null, new object[] { new string[0] });
            return output.ToString();
        }

        static void Write(string root, string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, path)));
            File.WriteAllText(Path.Combine(root, path), text);
        }

        [Fact]
        public void PrintsTheReport()
        {
            string report = Run(true);
            Assert.Contains(" » OS: Test OS 1/", report);
            Assert.Contains(" » Build Number: 6.1.0-test", report);
            Assert.Equal(2, Regex.Matches(report, "Processor:").Count);
            Assert.Contains(" » Processor: First CPU", report);
            Assert.Contains(" » Processor: Second CPU", report);
            Assert.Contains(" » VideoCards: 8086:5917", report);
            Assert.DoesNotContain("8086:100E", report);
            Assert.Contains(" » BatteryPercen: 50", report);
            // No file feeds the monitor size, so only the digits pattern is checked.
            Assert.Matches(" » Size monitor: \\d+ x \\d+", report);
            Assert.Contains("Capacity: 8 Gb", report);
            Assert.Contains(" » Name disk: ", report);
        }

        [Fact]
        public void PrintsNoBatteryAsUnknown()
        {
            string report = Run(false);
            // Without BAT0 no power_supply directory exists, so the stub keeps its defaults,
            // including a BatteryLifePercent of 1.
            Assert.Contains(" » BatteryStatus : Unknown", report);
            Assert.Contains(" » BatteryLife: 1", report);
        }
    }
}
