// Stand-in for Unity, 2D physics: boxes, layers, contact messages, and bodies that fall and rest on solid colliders.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public struct LayerMask
{
    // Not Unity's: set by the host.
    public static List<string> layers = new() { "Default" };
    public static int NameToLayer(string layerName) => layers.IndexOf(layerName);
    public static int GetMask(params string[] layerNames) => layerNames.Where(layers.Contains).Aggregate(0, (mask, n) => mask | 1 << NameToLayer(n));
}

public class Collider2D : Behaviour
{
    public Vector2 size = new(1, 1);
    public bool isTrigger;

    public bool IsTouchingLayers(int layerMask) =>
        Object.FindObjectsOfType<Collider2D>().Any(c => c != this && (layerMask & 1 << c.gameObject.layer) != 0 && Touches(c));

    internal bool Touches(Collider2D c) =>
        Mathf.Abs(transform.position.x - c.transform.position.x) <= (size.x + c.size.x) / 2 + 1e-4f &&
        Mathf.Abs(transform.position.y - c.transform.position.y) <= (size.y + c.size.y) / 2 + 1e-4f;
}

public class BoxCollider2D : Collider2D { }

public class Collision2D { public GameObject gameObject; }

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public void AddForce(Vector2 force) => velocity = new(velocity.x + force.x * Time.deltaTime, velocity.y + force.y * Time.deltaTime);
}

public static class Physics2D
{
    public static float gravity = -9.81f;
    static HashSet<(Collider2D, Collider2D)> contacts = new();

    internal static void Simulate()
    {
        var colliders = Object.FindObjectsOfType<Collider2D>();
        foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
        {
            var box = body.GetComponent<Collider2D>();
            var from = body.transform.position;
            body.velocity.y += gravity * Time.deltaTime;
            var to = from + new Vector3(body.velocity.x, body.velocity.y) * Time.deltaTime;
            float half = box.size.y / 2;
            foreach (var c in colliders.Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() == null))
            {
                float top = c.transform.position.y + c.size.y / 2;
                // Bodies only land on the tops of colliders that have no Rigidbody2D and are not
                // triggers. Unlike Unity, nothing blocks sideways movement and nothing pushes a
                // body up out of a collider.
                if (from.y - half >= top - 1e-4f && to.y - half < top && Mathf.Abs(to.x - c.transform.position.x) < (box.size.x + c.size.x) / 2)
                    (to.y, body.velocity.y) = (top + half, 0);
            }
            body.transform.position = to;
        }
        var now = new HashSet<(Collider2D, Collider2D)>();
        // Any two touching colliders get enter messages here, unlike Unity, which sends them only
        // when at least one of the pair has a Rigidbody2D. No stay or exit messages are sent.
        foreach (var a in colliders)
            foreach (var b in colliders)
                if (a != b && a.alive && b.alive && a.Touches(b) && now.Add((a, b)) && !contacts.Contains((a, b)))
                    foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToArray())
                        m.Call(a.isTrigger || b.isTrigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", a.isTrigger || b.isTrigger ? b : new Collision2D { gameObject = b.gameObject });
        contacts = now;
    }
}
