// Stand-in for the Unity engine (not rebuilt): UnityEngine.EventSystems — the namespace only.
namespace UnityEngine.EventSystems
{
    /// <summary>Keeps the namespace in the assembly, so that `using UnityEngine.EventSystems;` compiles.</summary>
    internal static class Placeholder { }
}
