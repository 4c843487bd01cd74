/*
 * Checks the display name of each OSName value. It then lists and kills a child process, first by
 * its id and then by its name. Finally it checks that BlockingRunProcces refuses a second claim on
 * the same name, even after garbage collection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using CYSANIX.ComputerProperties.Software;
using Xunit;

namespace ComputerProperties.Tests
{
    public class SoftwareTests
    {
        [Theory]
        [InlineData(OS.OSName.WindowsXP, "Windows XP")]
        [InlineData(OS.OSName.Windows2003, "Windows Server 2003")]
        [InlineData(OS.OSName.WindowsVista, "Windows Server 2008 / Windows Vista")]
        [InlineData(OS.OSName.Windows7, "Windows Server 2008 R2 / Windows 7")]
        [InlineData(OS.OSName.Windows8, "Windows 8")]
        [InlineData(OS.OSName.Windows81, "Windows 8.1")]
        [InlineData(OS.OSName.Windows10, "Windows 10")]
        [InlineData(OS.OSName.Windows, "Windows NT")]
        public void SystemNameOfEachOs(OS.OSName name, string expected)
        {
            Assert.Equal(expected, OS.GetSystemName(name));
        }

        [Fact]
        public void ChildProcessIsListedAndKilledByIdAndByName()
        {
            // A copy of sleep under a name of its own, so killing by name touches nothing else.
            var name = "cpsleep" + new Random().Next(10000, 99999);
            var file = Path.Combine(Path.GetTempPath(), name);
            // Needs /bin/sleep; the copy is overwritten if a file of that name is left from an
            // earlier run.
            File.Copy("/bin/sleep", file, true);
            try
            {
                // The sleep lasts 60 seconds, so finishing within the 5-second wait below shows
                // the kill worked.
                var first = Process.Start(file, "60");
                Assert.Contains(RunningProcesses.GetProcesses(), p => p.PID == first.Id);
                RunningProcesses.Kill(first.Id);
                Assert.True(first.WaitForExit(5000));

                var second = Process.Start(file, "60");
                // Killing by name reaches this process because its name is the copied file's name.
                RunningProcesses.Kill(name);
                Assert.True(second.WaitForExit(5000));
            }
            finally
            {
                // The copy is deleted even when an assert fails.
                File.Delete(file);
            }
        }

        [Fact]
        public void SecondBlockIsRefusedEvenAfterCollection()
        {
            // The Guid gives each run a name no other run has claimed.
            var name = "cpt-block-" + Guid.NewGuid();
            var first = false;
            // Called on a thread of its own, so no stale slot of this stack keeps the mutex alive.
            var thread = new Thread(() => first = RunningProcesses.BlockingRunProcces(name));
            thread.Start();
            thread.Join();
            Assert.True(first);
            // Collecting, waiting for finalizers and collecting again lets anything freed only by
            // a finalizer go first, so the refusal below must hold even then.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            Assert.False(RunningProcesses.BlockingRunProcces(name));
        }
    }
}
