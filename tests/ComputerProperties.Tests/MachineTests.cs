/*
 * Compares what CPU, HardDisk and Motherboard report with what the test reads itself from
 * /proc/cpuinfo and /sys, so it can pass only on a Linux machine. The checks follow the same rules
 * the LinuxMachine class applies: processors are grouped by physical_package_id, disks are the
 * /sys/block entries with a device link that are not sr, and board facts come from the DMI files.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CYSANIX.ComputerProperties.Hardware;
using Xunit;

namespace ComputerProperties.Tests
{
    /// <summary>
    /// The hardware facts come from this machine, checked against /proc and /sys.
    /// </summary>
    public class MachineTests
    {
        /// <summary>
        /// A missing file gives null, but an empty file gives an empty string, and only NUL, space
        /// and newline are trimmed.
        /// </summary>
        static string Read(string path) => File.Exists(path) ? File.ReadAllText(path).Trim('\0', ' ', '\n') : null;

        [Fact]
        public void CpusAreThisMachines()
        {
            // Blocks are split on blank lines, and each becomes a map of key to the text after the
            // first colon; blocks without a processor key are dropped.
            var blocks = File.ReadAllText("/proc/cpuinfo").Split(new[] { "\n\n" }, System.StringSplitOptions.RemoveEmptyEntries)
                .Select(b => b.Split('\n').Where(l => l.Contains(":")).ToDictionary(l => l.Split(':')[0].Trim(), l => l.Substring(l.IndexOf(':') + 1).Trim()))
                .Where(b => b.ContainsKey("processor")).ToList();
            // If a topology file is missing, every block reads null, so they all count as one
            // package.
            var packages = blocks.Select(b => Read($"/sys/devices/system/cpu/cpu{b["processor"]}/topology/physical_package_id")).Distinct().Count();

            var cpus = CPU.GetProperty();

            Assert.Equal(packages, cpus.Length);
            // The threads of all packages together must equal the number of processor blocks.
            Assert.Equal(blocks.Count, cpus.Sum(c => c.Threads));
            Assert.InRange(cpus[0].Cores, 1, cpus[0].Threads);
            // A block without a model name is expected to give an empty name, not null.
            Assert.Equal(blocks[0].TryGetValue("model name", out var name) ? name : "", cpus[0].Name);
            if (blocks[0].ContainsKey("cpu MHz"))
                Assert.True(cpus[0].MaxClockSpeed > 0);
        }

        [Fact]
        public void DisksAreThisMachines()
        {
            var names = Directory.GetDirectories("/sys/block").Select(Path.GetFileName)
                .Where(n => Directory.Exists($"/sys/block/{n}/device") && !n.StartsWith("sr")).OrderBy(n => n, System.StringComparer.Ordinal);

            var disks = HardDisk.GetProperty();

            // Both the set and the ordinal order of device IDs must match exactly.
            Assert.Equal(names.Select(n => "/dev/" + n), disks.Select(d => d.DeviceID));
            foreach (var disk in disks)
            {
                var dir = "/sys/block/" + disk.DeviceID.Substring(5);
                var serial = Read(dir + "/device/serial") ?? Read(dir + "/serial");
                // Disks without a serial file are skipped entirely, so their model is never
                // checked either.
                if (serial == null)
                    continue;
                Assert.Equal(serial, disk.SerialNumber);
                Assert.Equal(Read(dir + "/device/model") ?? "", disk.Model);
            }
        }

        [Fact]
        public void BoardIsThisMachines()
        {
            Assert.Equal(Read("/sys/class/dmi/id/board_vendor"), Motherboard.GetManufacturer());
            Assert.Equal(Read("/sys/class/dmi/id/board_name"), Motherboard.GetProduct());
            Assert.Equal(Read("/sys/class/dmi/id/board_version"), Motherboard.GetRevisionNumber());
            Assert.Null(Motherboard.GetModel());
        }
    }
}
