// Stand-in for Sprite Slicer 2D: a cut through a sliceable sprite (one with a SpriteRenderer and a
// PolygonCollider2D whose bounds the cut crosses) replaces it with two halves that keep its name and tag.
using System.Collections.Generic;
using UnityEngine;

public static class SpriteSlicer2D
{
    public static void SliceAllSprites(Vector3 worldStartPoint, Vector3 worldEndPoint)
    {
        Vector3 cut = worldEndPoint - worldStartPoint;
        List<PolygonCollider2D> sliceable = new List<PolygonCollider2D>();
        foreach (PolygonCollider2D c in Object.FindObjectsOfType(typeof(PolygonCollider2D)))
            if (c.enabled && c.GetComponent<SpriteRenderer>() != null && Crosses(c.bounds, worldStartPoint, worldEndPoint)) sliceable.Add(c);
        foreach (PolygonCollider2D c in sliceable)
        {
            GameObject original = c.gameObject;
            Vector3 across = Mathf.Abs(cut.x) >= Mathf.Abs(cut.y) ? new Vector3(0, 1, 0) : new Vector3(1, 0, 0);
            for (int side = -1; side <= 1; side += 2)
            {
                GameObject half = Object.Instantiate(original, original.transform.parent, false);
                half.name = original.name;
                Vector3 scale = half.transform.localScale;
                half.transform.localScale = across.x > 0 ? new Vector3(scale.x / 2, scale.y, scale.z) : new Vector3(scale.x, scale.y / 2, scale.z);
                Vector3 size = Vector3.Scale(original.transform.lossyScale, across) * 0.25f;
                half.transform.position = original.transform.position + size * side;
            }
            Object.Destroy(original);
            Engine.Log("[slice] " + original.name + " cut in two");
        }
    }

    /// <summary> Whether the cut, as a segment, passes through the bounds. </summary>
    static bool Crosses(Bounds b, Vector3 from, Vector3 to)
    {
        Vector3 cut = to - from;
        return cut.magnitude >= 1e-4f && Physics2D.Slab(b, from, cut, 1, false, out float _);
    }
}
