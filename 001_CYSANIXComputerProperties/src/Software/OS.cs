/*
 * Reports operating-system facts from the runtime environment. GetSystem maps the major and minor
 * version numbers of Environment.OSVersion to OSName, and GetSystemName turns an OSName value into
 * display text. The remaining methods return the machine name, the user name, and whether the
 * current Windows identity is in the built-in Administrators role. Everything is static and keeps
 * no state between calls.
 */
using System;
using System.Security.Principal;

namespace CYSANIX.ComputerProperties.Software
{
    public struct OS
    {
        /// <summary>
        /// Windows is the fallback for any version number that GetSystem does not recognise.
        /// </summary>
        public enum OSName
        {
            Windows,
            WindowsXP,
            Windows2003,
            WindowsVista,
            Windows7,
            Windows8,
            Windows81,
            Windows10
        }

        /// <summary>
        /// Get system name
        /// </summary>
        /// <returns></returns>
        public static OSName GetSystem()
        {
            // We get the type of operating system
            var operative = Environment.OSVersion;

            // Examples: 6.1 gives Windows7 and 10.0 gives Windows10. Versions 5.0 and 6.4, or
            // another major such as 11, fall through to Windows. The result follows the version
            // the runtime reports.
            switch (operative.Version.Major)
            {
                case 5:
                    switch (operative.Version.Minor)
                    {
                        case 1:
                            return OSName.WindowsXP;

                        case 2:
                            return OSName.Windows2003;
                    }
                    // This break leaves the outer switch, so an unmatched 5.x minor reaches the
                    // Windows fallback.
                    break;

                case 6:
                    switch (operative.Version.Minor)
                    {
                        case 0:
                            return OSName.WindowsVista;

                        case 1:
                            return OSName.Windows7;

                        case 2:
                            return OSName.Windows8;

                        case 3:
                            return OSName.Windows81;

                    }
                    break;
                case 10:
                    return OSName.Windows10;
            }
            return OSName.Windows;
        }

        /// <summary>
        /// Get system name
        /// </summary>
        /// <returns></returns>
        public static string GetSystemName(OSName value)
        {
            // Versions 6.0 and 6.1 cover both client and server releases, so those labels name
            // both. Windows, and any cast value outside the enum, get "Windows NT".
            var result = "";
            switch (value)
            {
                case OSName.WindowsXP:
                    result = "Windows XP";
                    break;
                case OSName.Windows2003:
                    result = "Windows Server 2003";
                    break;
                case OSName.WindowsVista:
                    result = "Windows Server 2008 / Windows Vista";
                    break;
                case OSName.Windows7:
                    result = "Windows Server 2008 R2 / Windows 7";
                    break;
                case OSName.Windows8:
                    result = "Windows 8";
                    break;
                case OSName.Windows81:
                    result = "Windows 8.1";
                    break;
                case OSName.Windows10:
                    result = "Windows 10";
                    break;
                default:
                    result = "Windows NT";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Get computer name
        /// </summary>
        /// <returns></returns>
        public static string GetComputerName()
        {
            return Environment.MachineName;
        }

        /// <summary>
        /// Get username
        /// </summary>
        /// <returns></returns>
        public static string GetUserNameLocal()
        {
            return Environment.UserName;
        }

        /// <summary>
        /// Get user is administrator
        /// </summary>
        /// <returns></returns>
        public static bool UserIsAdministartor()
        {
            var isElevated = false;
            // The using block disposes the identity after the check. IsInRole compares the groups
            // of the current process token with the built-in Administrators role.
            using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
            {
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                isElevated = principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            return isElevated;
        }
    }
}
