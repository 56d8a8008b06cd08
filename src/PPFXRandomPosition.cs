/*
 * Wobbles the object each frame along its local right and up axes, as enabled, by a sine wave
 * whose size and speed are picked once at start.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PPFXRandomPosition : MonoBehaviour
{

    public Vector2 amplitude;
    public Vector2 turbulence;

    public bool xAxis = false;
    public bool yAxis = false;

    Transform mainTransform;
    float randomAmplitude;
    float randomTurbulence;

    void Start()
    {
        mainTransform = transform;
        // x is the lower and y the upper bound; the picked value stays fixed for the object's
        // lifetime.
        randomAmplitude = UnityEngine.Random.Range(amplitude.x, amplitude.y);
        randomTurbulence = UnityEngine.Random.Range(turbulence.x, turbulence.y);
    }

    // Update is called once per frame
    void Update()
    {
        if (xAxis)
        {
            transform.Translate(Vector3.right * Mathf.Sin(Time.time * randomTurbulence) * randomAmplitude);
        }

        if (yAxis)
        {
            transform.Translate(Vector3.up * Mathf.Sin(Time.time * randomTurbulence) * randomAmplitude);
        }

        transform.LookAt(mainTransform.transform.position);
    }
}
