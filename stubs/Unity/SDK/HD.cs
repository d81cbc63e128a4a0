// Stand-in for the HD namespace that src/GameNetService.cs imports (`using HD;`) but takes nothing from:
// only the namespace, so that the using compiles.
namespace HD
{
    /// <summary>Placeholder: src/ uses no type of this namespace.</summary>
    public static class HDNamespace { }
}
