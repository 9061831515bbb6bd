using UnityEngine;
using System.Collections;

public class MissileShowScript : MonoBehaviour {

    float speed = 30f;

    void Start()
    {
        Rot();
    }

    // Turns the missile on the design stage about its long axis.
    public void Rot()
    {
        // Stopping first keeps a single rotation running, so repeated calls never speed it up.
        StopAllCoroutines();
        StartCoroutine(AutoRotation());
    }

    IEnumerator AutoRotation()
    {
        for(;;)
        {
            yield return null;
            transform.Rotate(Vector3.up, speed * Time.deltaTime, Space.Self);
        }
    }
}
