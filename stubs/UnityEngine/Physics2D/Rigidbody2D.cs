// Stand-in for UnityEngine.Rigidbody2D: Physics2D.Simulate moves the object by its velocity (no gravity, no sleeping).
namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        // Fields, so Instantiate copies them as the prefab holds them.
        public Vector2 velocity;
        public float angularVelocity;
        public bool simulated = true;

        public void WakeUp() { }
    }
}
