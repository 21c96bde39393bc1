using System;
using UnityEngine;

/// <summary>
/// Reads the finger on the screen and, in the user's turn, kicks the ball the way of an upward,
/// left or right swipe.
/// </summary>
public class StrikeController : MonoBehaviour
{
    [SerializeField] private Ball _ball;
    [SerializeField] private float _kickDelay = 1f;
    [SerializeField] private float _minSwipeDistance = 50f;

    private Vector3 _swipeStart;

    public static event Action OnSwipeFinished;

    private void Update()
    {
        if (Input.GetMouseButtonDown(0)) _swipeStart = Input.mousePosition;
        if (!Input.GetMouseButtonUp(0)) return;
        var swipe = RecogniseSwipe(Input.mousePosition - _swipeStart);
        if (swipe == Swipe.None || swipe == Swipe.Down || !MatchLogic.Instance.IsUserTurn) return;
        OnSwipeFinished?.Invoke();
        _ball.Kick(swipe, _kickDelay);
    }

    private Swipe RecogniseSwipe(Vector3 delta)
    {
        if (delta.magnitude < _minSwipeDistance) return Swipe.None;
        if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y)) return delta.x > 0 ? Swipe.Right : Swipe.Left;
        return delta.y > 0 ? Swipe.Up : Swipe.Down;
    }
}
