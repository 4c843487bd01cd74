// Stand-in for MelvoNix's hidden string table, the program's own means of hiding its strings
// (SQL, table and folder names, setting defaults, the about box). By the owner's rule nothing is
// decoded and no table of values exists: every lookup gives an empty string.
namespace Localization
{
    internal static class StringTable
    {
        internal static string GetString(int key)
        {
            return string.Empty;
        }
    }
}
