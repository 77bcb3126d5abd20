// Stand-in for UnityEngine.Collision2D: what OnCollisionEnter2D receives about the other collider.
namespace UnityEngine
{
    public class Collision2D
    {
        internal Collision2D(Collider2D collider, ContactPoint2D[] contacts)
        {
            this.collider = collider;
            this.contacts = contacts;
        }

        // The other collider.
        public Collider2D collider { get; }
        public ContactPoint2D[] contacts { get; }
    }
}
