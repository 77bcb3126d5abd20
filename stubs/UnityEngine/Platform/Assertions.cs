// Stands in for Unity's UnityEngine.Assertions namespace: src imports it and calls nothing in it.
namespace UnityEngine.Assertions
{
    internal static class AssertionsNamespace { }
}
