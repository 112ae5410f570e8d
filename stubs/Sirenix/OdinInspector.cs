// Stand-in for Odin Inspector (Sirenix.OdinInspector): src imports the namespace and uses nothing from it.
namespace Sirenix.OdinInspector
{
    internal static class OdinInspectorPlaceholder
    {
    }
}
