/*
 * Turns the camera pivot to face a point and shakes it. Each StartAutoMove call starts a coroutine
 * that turns the pivot a little each frame, and the shared counter retires any older move.
 * PlayCameraShake starts one shake or extends the one already running.
 */
using UnityEngine;
using System.Collections;

public class CamPivotScript : MonoBehaviour {

    // The pivot sits at the earth's centre; turning it to look at a point brings that point before the camera.
    float autoMoveSpeed = 3f;
    float tutorialMoveSpeed = 1.5f;
    /// <summary>
    /// Number of the latest move; a running AutoMove stops as soon as a later call raises it, so
    /// two moves never fight.
    /// </summary>
    int moveCount;
    float shakeTimeLeft;

    public void StartAutoMove(Vector3 targetPosition)
    {
        StartCoroutine(AutoMove(targetPosition, autoMoveSpeed, ++moveCount));
    }

    // The tutorial flies the camera more slowly, so the player sees where it goes.
    public void StartAutoMove_Tutorial(Vector3 targetPosition)
    {
        StartCoroutine(AutoMove(targetPosition, tutorialMoveSpeed, ++moveCount));
    }

    IEnumerator AutoMove(Vector3 targetPosition, float moveSpeed, int myMove)
    {
        // The target direction is fixed at the start, measured from the pivot.
        Vector3 goal = targetPosition - transform.position;
        float angle = Vector3.Angle(transform.forward, goal);
        while (myMove == moveCount && angle > 0.1f)
        {
            Vector3 axis = Vector3.Cross(transform.forward, goal);
            // Facing exactly away from the goal gives a zero cross product, so the pivot's own up
            // axis is used to turn instead.
            if (axis == Vector3.zero)
                axis = transform.rotation * Vector3.up;
            // The step shrinks as the turn closes: at speed 3 and 60 fps, 90 degrees left gives
            // 4.5 this frame; it is never under 0.1 and never beyond what is left.
            float step = Mathf.Clamp(angle * moveSpeed * Time.deltaTime, 0.1f, angle);
            transform.rotation = Quaternion.LookRotation(Quaternion.AngleAxis(step, axis) * transform.forward, Vector3.up);
            angle = Vector3.Angle(transform.forward, goal);
            yield return null;
        }
    }

    public void PlayCameraShake()
    {
        bool shaking = shakeTimeLeft > 0f;
        // A call during a shake only resets its time; a second coroutine would take the shaken
        // position as its origin.
        shakeTimeLeft = 0.4f;
        if (!shaking)
            StartCoroutine(CameraShake());
    }

    IEnumerator CameraShake()
    {
        Vector3 origin = transform.localPosition;
        while (shakeTimeLeft > 0f)
        {
            // The offset fades with the time left, from 0.1 units at the start down to zero.
            float power = shakeTimeLeft * 0.25f;
            transform.localPosition = origin + new Vector3(Random.Range(-power, power), Random.Range(-power, power), Random.Range(-power, power));
            yield return null;
            shakeTimeLeft -= Time.deltaTime;
        }
        transform.localPosition = origin;
    }
}
