/// <summary>
/// Callback signature for a shot outcome: whether it scored and its area.
/// </summary>
public delegate void GoalEvent(bool isGoal, Area area);
