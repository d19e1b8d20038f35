// Stand-in for UnityEngine.SocialPlatforms, which the scripts only name in a using; one internal
// type lets the namespace be seen from another assembly.
namespace UnityEngine.SocialPlatforms
{
    internal static class Placeholder
    {
    }
}
