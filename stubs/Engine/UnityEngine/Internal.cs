// Stand-in for the Unity engine's UnityEngine.Internal namespace, which Singleton.cs imports and does not use.
namespace UnityEngine.Internal
{
    internal static class Namespace
    {
    }
}
