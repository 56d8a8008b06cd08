/*
 * Each physics step, unless paused, turns the object to -90 degrees and lowers it by speed per
 * second.
 */
using UnityEngine;

public class Falling : BaseMove
{
    void Move()
    {
        if (IsPaused) return;

        transform.rotation = Quaternion.Euler(0, 0, -90f);
        transform.position -= new Vector3(0, Time.deltaTime * speed, 0);
    }

    void FixedUpdate()
    {
        Move();
    }
}
