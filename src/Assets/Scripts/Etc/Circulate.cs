using UnityEngine;

public class Circulate : MonoBehaviour {

    // Degrees a second about the object's own up axis; a missile's pivot turns it on the half circle to its target.
    float speed;

    public void ChangeSpeed(float newSpeed)
    {
        speed = newSpeed;
    }

    public float GetSpeed()
    {
        return speed;
    }

    void Update()
    {
        // Negative speed turns the other way; zero stops it.
        transform.Rotate(Vector3.up, speed * Time.deltaTime, Space.Self);
    }
}
