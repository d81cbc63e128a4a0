// Stand-in for Unity's UnityEngine.UI (uGUI), which can't be had here. src/ imports the namespace
// (`using UnityEngine.UI;` in GameNetService.cs and UIParentBanner.cs) but takes nothing from it:
// only the namespace, so that the using compiles.
namespace UnityEngine.UI
{
    /// <summary>Placeholder: src/ uses no type of this namespace.</summary>
    public static class UINamespace { }
}
