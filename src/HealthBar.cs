/*
 * Sets the object's rotation to the fixed Euler angles in direction on every physics step.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour
{
    public Vector3 direction = new Vector3(0f, 0f, 0f);

    private void FixedUpdate()
    {
        transform.rotation = Quaternion.Euler(direction);
    }
}
