/*
 * Builds two paths from the application's base directory once, in the static constructor, before
 * either field is first used. It also checks whether a directory exists and can create it when
 * asked.
 */
using Common.Settings;
using System;
using System.IO;
using Localization;

namespace MelvoNix
{
    public struct PathCheck
    {
        public static string PathApp;
        public static string PathData;

        static PathCheck()
        {
            // Both paths trim the same table characters from the end of the base directory, then
            // append a different table string.
            PathApp = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(StringTable.GetString(9526).ToCharArray()) + StringTable.GetString(9532);
            PathData = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(StringTable.GetString(9526).ToCharArray()) + StringTable.GetString(9578);
        }
        /// <summary>
        /// Существует ли каталог
        /// </summary>
        /// <param name="value">Путь</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IssetPath(string value, bool creat = false)
        {
            bool exists = Directory.Exists(value);

            if (creat && !exists)
            {
                Directory.CreateDirectory(value);
            }

            // The result is the state before any creation. A missing folder with creat true is
            // created, yet false is still returned.
            return exists;
        }
    }
}
