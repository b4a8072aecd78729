using UnityEngine;

public class RotateProxy : MonoBehaviour
{
    public Vector3 speed;

    private void Update()
    {
        // Applies speed in degrees per second on each axis, using Timer.DeltaTime instead of
        // Unity's own delta time.
        base.transform.localRotation *= Quaternion.Euler(this.speed * Timer.DeltaTime);
    }
}
