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

/// <summary>
/// Walks its object along a spline once, over the walk's duration.
/// </summary>
public class SplineWalker : MonoBehaviour
{
    [SerializeField] private BezierSpline _spline;
    [SerializeField] private float _duration = 1f;

    private float _progress;
    private bool _isWalking;

    public BezierSpline Spline => _spline;

    public void Initialize()
    {
        _progress = 0;
        _isWalking = false;
    }

    public void StartWalking()
    {
        _progress = 0;
        _isWalking = true;
    }

    /// <summary>
    /// Moves the object that holds the spline.
    /// </summary>
    public void SetSplineParentsPosition(Vector3 position)
    {
        _spline.transform.parent.position = position;
    }

    private void Update()
    {
        if (!_isWalking) return;
        _progress += Time.deltaTime / _duration;
        if (_progress >= 1f)
        {
            _progress = 1f;
            _isWalking = false;
        }

        transform.position = _spline.GetPoint(_progress);
    }
}
