// Stand-in for the resolver of MelvoNix's hidden metadata tokens (FormAbout finds the type of its
// resources by token). Tokens are not decoded, so it resolves no type: the handle is empty.
namespace MetadataHelpers
{
    internal static class MetadataResolver
    {
        internal static System.RuntimeTypeHandle GetTypeHandleFromToken(int token)
        {
            return default(System.RuntimeTypeHandle);
        }
    }
}
