using UnityEngine;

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
