// Stand-in for the Unity engine: 2D colliders, a rigidbody that only keeps a velocity, and the circle query.
// Not a physics engine: no gravity, no collision response.
namespace UnityEngine
{
    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public Vector2 velocity;
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force / mass;//an impulse changes velocity at once
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual Vector2 halfSize => new Vector2(0, 0);

        internal bool Overlaps(Collider2D other)
        {
            Vector2 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) < halfSize.x + other.halfSize.x && Math.Abs(a.y - b.y) < halfSize.y + other.halfSize.y;
        }

        internal float DistanceTo(Vector2 point)
        {
            Vector2 centre = transform.position;
            return Vector2.Distance(new Vector2(0, 0), new Vector2(Math.Max(Math.Abs(point.x - centre.x) - halfSize.x, 0), Math.Max(Math.Abs(point.y - centre.y) - halfSize.y, 0)));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);//a box centred on its object's position
        /// <summary>
        /// Unlike Unity, the box is not scaled by its transform's scale.
        /// </summary>
        internal override Vector2 halfSize => size / 2;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            PlayerLoop.scene.SelectMany(o => o.components.OfType<Collider2D>())
                .Where(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0 && c.DistanceTo(point) <= radius).ToArray();
    }
}
