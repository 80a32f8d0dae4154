// MiniJSON stand-in (the public-domain JSON helper): the namespace MiniJSON, which the editor scripts import without using anything from it.
namespace MiniJSON
{
	internal static class NamespacePlaceholder { }
}
