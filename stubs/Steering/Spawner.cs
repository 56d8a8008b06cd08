// Stand-in for the steering library's Spawner (library absent): scatters obstacle copies of a prefab over the camera's view and keeps them in objs.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On Start, makes numberOfObjects copies of obj at random places inside the camera's view
/// (boundaryPadding in from its edges), each of a random size in objectSizeRange and not
/// overlapping the others (spaceBetweenObjects apart). Each copy's MovementAIRigidbody (added
/// if the prefab has none) is listed in objs, with its radius set to half its size.
/// </summary>
public class Spawner : MonoBehaviour
{
    public Transform obj;
    public Vector2 objectSizeRange = new Vector2(1f, 2f);
    public int numberOfObjects = 10;
    public bool randomizeOrientation = false;
    public float boundaryPadding = 1f;
    public float spaceBetweenObjects = 1f;
    public Transform[] thingsToAvoid;

    public List<MovementAIRigidbody> objs = new List<MovementAIRigidbody>();

    private void Start()
    {
        objs = new List<MovementAIRigidbody>();
        if (obj == null || Camera.main == null) return;

        float depth = Mathf.Abs(Camera.main.transform.position.z);
        Vector3 bottomLeft = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, depth));
        Vector3 topRight = Camera.main.ViewportToWorldPoint(new Vector3(1f, 1f, depth));
        bool is3D = obj.GetComponent<Rigidbody>() != null;

        for (int i = 0; i < numberOfObjects; i++)
        {
            for (int attempt = 0; attempt < 10; attempt++)
            {
                float size = Random.Range(objectSizeRange.x, objectSizeRange.y);
                float halfSize = size / 2f;
                float x = Random.Range(bottomLeft.x + boundaryPadding + halfSize, topRight.x - boundaryPadding - halfSize);
                float other = is3D
                    ? Random.Range(bottomLeft.z + boundaryPadding + halfSize, topRight.z - boundaryPadding - halfSize)
                    : Random.Range(bottomLeft.y + boundaryPadding + halfSize, topRight.y - boundaryPadding - halfSize);
                Vector3 position = is3D ? new Vector3(x, obj.position.y, other) : new Vector3(x, other, 0f);
                if (!IsFree(position, halfSize)) continue;

                Quaternion rotation = randomizeOrientation
                    ? (is3D ? Quaternion.Euler(0f, Random.Range(0f, 360f), 0f) : Quaternion.Euler(0f, 0f, Random.Range(0f, 360f)))
                    : Quaternion.identity;
                Transform t = (Transform)Instantiate(obj, position, rotation);
                t.localScale = new Vector3(size, size, size);
                MovementAIRigidbody body = t.GetComponent<MovementAIRigidbody>();
                if (body == null) body = t.gameObject.AddComponent<MovementAIRigidbody>();
                body.radius = halfSize;
                objs.Add(body);
                break;
            }
        }
    }

    private bool IsFree(Vector3 position, float halfSize)
    {
        foreach (MovementAIRigidbody o in objs)
        {
            if (Vector3.Distance(position, o.transform.position) < halfSize + o.radius + spaceBetweenObjects) return false;
        }
        if (thingsToAvoid != null)
        {
            foreach (Transform t in thingsToAvoid)
            {
                if (t != null && Vector3.Distance(position, t.position) < halfSize + spaceBetweenObjects) return false;
            }
        }
        return true;
    }
}
