/*
 * Entry point. Outside a debugger, a non-administrator user gets a new copy started with admin
 * rights and this one ends. The data path is checked before the main form is created and run.
 */
using CYSANIX.ComputerProperties.Software;
using MelvoNix;
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Launcher
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            if (!Debugger.IsAttached)
            {
                if (!CYSANIX.ComputerProperties.Software.OS.UserIsAdministartor())
                {
                    RunningProcesses.RunAsAdmin(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName, "");
                    // This copy exits here, so only the elevated copy goes on to create FormMain.
                    Environment.Exit(0);
                }
            }

            PathCheck.IssetPath(PathCheck.PathData, true);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain());
        }
    }
}
