using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs an action on a game object after a delay; it is dropped if the object stops being active
/// first.
/// </summary>
public class RunAfter : MonoBehaviour
{
    public static void runAfter(GameObject target, Action action, float delay)
    {
        var runAfter = target.AddComponent<RunAfter>();
        runAfter.StartCoroutine(runAfter.Run(action, delay));
    }

    private IEnumerator Run(Action action, float delay)
    {
        yield return new WaitForSeconds(delay);
        Destroy(this);
        action();
    }
}
