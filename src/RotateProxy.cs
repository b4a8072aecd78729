using UnityEngine;

public class RotateProxy : MonoBehaviour
{
    public Vector3 speed;

    private void Update()
    {
        // Applies speed in degrees per second on each axis.
        base.transform.localRotation *= Quaternion.Euler(this.speed * Time.deltaTime);
    }
}
