using UnityEngine;

public static class MathHelper
{
    // Crossing point, in the x-y plane, of the beams drawn by two lines (positions 0 and 1 of each).
    // False when the beams are parallel or do not reach each other.
    public static bool LineIntersect(LineRenderer line1, LineRenderer line2, out Vector2 intersection)
    {
        intersection = new Vector2();
        Vector3 a = line1.GetPosition(0), b = line1.GetPosition(1);
        Vector3 c = line2.GetPosition(0), d = line2.GetPosition(1);

        float denominator = (b.x - a.x) * (d.y - c.y) - (b.y - a.y) * (d.x - c.x);
        if (Mathf.Abs(denominator) < 1e-6f)
        {
            return false;
        }

        float t = ((c.x - a.x) * (d.y - c.y) - (c.y - a.y) * (d.x - c.x)) / denominator;
        float u = ((c.x - a.x) * (b.y - a.y) - (c.y - a.y) * (b.x - a.x)) / denominator;
        if (t < 0 || t > 1 || u < 0 || u > 1)
        {
            return false;
        }

        intersection = new Vector2(a.x + t * (b.x - a.x), a.y + t * (b.y - a.y));
        return true;
    }
}
