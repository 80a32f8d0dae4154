// Unity editor stand-in: the namespace UnityEditor, which the editor scripts import without using anything from it.
namespace UnityEditor
{
	internal static class NamespacePlaceholder { }
}
