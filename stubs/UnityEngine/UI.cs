// Stand-in for Unity's UnityEngine.UI namespace, imported by a script that uses none of it.
namespace UnityEngine.UI
{
	internal static class Unused { }
}
