// Stand-in for the start-up hook of MelvoNix's hidden resources (called by FormAbout before its
// controls are built). There is nothing hidden to prepare, so Ping does nothing.
namespace Bootstrap
{
    internal static class Initializer
    {
        internal static void Ping()
        {
        }
    }
}
