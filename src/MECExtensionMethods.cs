/*
 * Extension methods that wrap an MEC coroutine so that it ends as soon as any of one, two or three
 * given GameObjects is destroyed or inactive in the hierarchy. Each overload wraps the same loop
 * and differs only in how many objects it checks.
 */
using UnityEngine;
using System.Collections.Generic;
using MovementEffects;

public static class MECExtensionMethods {
    public static IEnumerator<float> CancelWith(this IEnumerator<float> coroutine, GameObject gameObject) {
        // Off the main thread, the loop keeps yielding the inner Current without checking objects
        // or advancing. On the main thread, Unity's object truthiness fails for destroyed objects.
        // MoveNext is evaluated last, so a dead object ends the loop before the inner coroutine
        // steps again.
        while (Timing.MainThread != System.Threading.Thread.CurrentThread || (gameObject && gameObject.activeInHierarchy && coroutine.MoveNext()))
            yield return coroutine.Current;
    }

    public static IEnumerator<float> CancelWith(this IEnumerator<float> coroutine, GameObject gameObject1, GameObject gameObject2) {
        while (Timing.MainThread != System.Threading.Thread.CurrentThread || (gameObject1 && gameObject1.activeInHierarchy && gameObject2 && gameObject2.activeInHierarchy && coroutine.MoveNext()))
            yield return coroutine.Current;
    }

    public static IEnumerator<float> CancelWith(this IEnumerator<float> coroutine, GameObject gameObject1, GameObject gameObject2, GameObject gameObject3) {
        while (Timing.MainThread != System.Threading.Thread.CurrentThread || (gameObject1 && gameObject1.activeInHierarchy && gameObject2 && gameObject2.activeInHierarchy && gameObject3 && gameObject3.activeInHierarchy && coroutine.MoveNext()))
            yield return coroutine.Current;
    }
}
