using System;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using System.Collections.Generic;

namespace CYSANIX.ComputerProperties.Software
{
    /// <summary>
    /// Wraps a Process and exposes a few of its fields.
    /// </summary>
    public class ProcessProperty
    {
        public Process MainProcess { get; internal set; }
        /// <summary>
        /// Process PID
        /// </summary>
        public int PID
        {
            get
            {
                return MainProcess.Id;
            }            
        }

        /// <summary>
        /// Main window title
        /// </summary>
        public string Title
        {
            get
            {
                return MainProcess.MainWindowTitle;
            }
        }

        /// <summary>
        /// Path and name process
        /// </summary>
        public string FilePath
        {
            // Reading MainModule throws for processes the caller cannot open, such as system or
            // other-user processes, and across 32-bit and 64-bit boundaries; null is returned in
            // those cases.
            get
            {
                try
                {
                    return MainProcess.MainModule.FileName;
                }
                catch (Exception)
                {
                    return null;
                }                
            }
        }

        /// <summary>
        /// Process file name
        /// </summary>
        public string FileName
        {
            // Same access rules as FilePath; null when the module cannot be read.
            get
            {
                try
                {
                    return MainProcess.MainModule.ModuleName;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Process name, which program starts
        /// </summary>
        public string ProcessName
        {
            get
            {
                return MainProcess.ProcessName;
            }
        }

        /// <summary>
        /// Leaves MainProcess null, so every property getter would throw until it is set.
        /// </summary>
        internal ProcessProperty()
        {
        }

        public ProcessProperty(Process value)
        {
            MainProcess = value;
        }
    }

    public struct RunningProcesses
    {
        static readonly List<Mutex> heldMutexes = new List<Mutex>();

        /// <summary>
        /// Get running process
        /// </summary>
        /// <returns></returns>
        public static List<ProcessProperty> GetProcesses()
        {
            // Snapshot at call time; processes may exit before their properties are read.
            return Process.GetProcesses().Select(o => new ProcessProperty(o)).ToList();
        }

        /// <summary>
        /// Stop the process
        /// </summary>
        /// <param name="pid">PID</param>
        public static void Kill(int pid)
        { 
            // Throws ArgumentException when no process has this PID; only the Kill call itself is
            // guarded.
            var value = Process.GetProcessById(pid);
            try
            {
                value.Kill();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stop the process
        /// </summary>
        /// <param name="name">Process Name</param>
        public static void Kill(string name)
        {
            // Kills every process with this name (no extension); failures on individual processes
            // are ignored and an empty match does nothing.
            var processes = Process.GetProcessesByName(name);
            foreach (var process in processes)
            {
                try
                {
                    process.Kill();
                }
                catch
                {
                }
            }
            
        }

        /// <summary>
        /// Run process
        /// </summary>
        /// <param name="file">File path</param>
        /// <param name="argument">Argument</param>
        public static void Run(string file, string argument = "")
        {
            Process.Start(file, argument);
        }

        /// <summary>
        /// Run process as administrator
        /// </summary>
        /// <param name="file">File path</param>
        /// <param name="argument">Argument</param>
        public static void RunAsAdmin(string file, string argument = "")
        {
            // The runas verb requires UseShellExecute and shows the UAC prompt; if the user
            // declines, Process.Start throws.
            var processStartInfo = new ProcessStartInfo
            {
                FileName = file,
                Arguments = argument,
                UseShellExecute = true,
                Verb = "runas"
            };
            Process.Start(processStartInfo);
        }

        /// <summary>
        /// Mutex block process
        /// </summary>
        /// <param name="value">Name process</param>
        /// <returns></returns>
        public static bool BlockingRunProcces(string value)
        {
            // Returns true only for the first caller to create the named mutex. The mutex is kept
            // for the life of the process, so the collector cannot release it.
            bool createNew;
            var mutex = new Mutex(true, value, out createNew);
            lock (heldMutexes)
                heldMutexes.Add(mutex);
            return createNew;
        }
    }
}
