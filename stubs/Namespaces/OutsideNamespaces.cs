// Stand-in for outside code whose namespaces two game files import and use nothing from: Legacy (src/Scripts/Buttons/Button.cs) and RTPStrings (src/Scripts/Evaluators/ZegarEvaluator.cs).
namespace Legacy
{
	internal static class NamespacePlaceholder { }
}

namespace RTPStrings
{
	internal static class NamespacePlaceholder { }
}
