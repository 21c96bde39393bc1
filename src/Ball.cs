using System.Collections;
using UnityEngine;

/// <summary>
/// The ball. Its flight is physics, which the engine stand-in does not rebuild: in its place a
/// kick ends after the flight time with a goal or a miss drawn at random, in the area of the
/// kick's side.
/// </summary>
public class Ball : MonoBehaviour
{
    [SerializeField] private float _flightTime = 1f;
    [SerializeField] private float _goalChance = 0.6f;

    public static Transform BallTransform { get; private set; }

    public static event GoalEvent OnKickFinished;

    private void Awake()
    {
        BallTransform = transform;
    }

    public void Kick(Swipe swipe, float delay)
    {
        StartCoroutine(Fly(swipe, delay));
    }

    private IEnumerator Fly(Swipe swipe, float delay)
    {
        yield return new WaitForSeconds(delay + _flightTime);
        var area = swipe == Swipe.Left ? Area.Left : swipe == Swipe.Right ? Area.Right : Area.Top;
        OnKickFinished?.Invoke(Random.value < _goalChance, area);
    }
}
