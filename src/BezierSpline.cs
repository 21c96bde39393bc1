using UnityEngine;

/// <summary>
/// A cubic Bezier spline: its points in local space, three more for every further curve.
/// </summary>
public class BezierSpline : MonoBehaviour
{
    [SerializeField] private Vector3[] _points;

    public Vector3 GetPoint(float t)
    {
        var curvesCount = (_points.Length - 1) / 3;
        var curve = Mathf.Min((int) (Mathf.Clamp01(t) * curvesCount), curvesCount - 1);
        t = Mathf.Clamp01(t) * curvesCount - curve;
        var i = curve * 3;
        var u = 1f - t;
        var local = _points[i] * (u * u * u) + _points[i + 1] * (3f * u * u * t) + _points[i + 2] * (3f * u * t * t) +
                    _points[i + 3] * (t * t * t);
        return transform.position + transform.rotation * local;
    }
}
