// Stand-in for EVBEBEX's hidden string table, the library's own means of hiding its strings
// (protocol frames, formats, messages). By the owner's rule nothing is decoded and no table of
// values exists: every lookup gives an empty string.
namespace Resources
{
    internal static class StringTable
    {
        internal static string GetString(int key)
        {
            return string.Empty;
        }
    }
}
