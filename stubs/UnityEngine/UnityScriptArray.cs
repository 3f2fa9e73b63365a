// Stand-in for UnityScript's untyped Array (UnityScript.Lang.Array): a plain ArrayList.
namespace UnityScript.Lang
{
	public class Array : System.Collections.ArrayList { }
}
