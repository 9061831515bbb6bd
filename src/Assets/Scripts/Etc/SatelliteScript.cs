/*
 * Spins the object about its local up axis every 0.02 seconds from OnEnable. When isLaunching is
 * set, it first ramps up from rest and clears the flag.
 */
using UnityEngine;
using System.Collections;

public class SatelliteScript : MonoBehaviour {

    public bool isLaunching;
    public int dayLaunched;
    [HideInInspector]
    float speed;

    void OnEnable()
    {
        StartRotation();
    }

    public void StartRotation()
    {
        StartCoroutine(AutoRotation());
    }

    IEnumerator AutoRotation()
    {
        if(isLaunching)
        {
            speed = 0;
            isLaunching = false;
            yield return new WaitForSeconds(0.5f);
            
            // 250 steps adding 0.0002 each end at 0.05 degrees per step, the same as the steady
            // speed, so the ramp joins the endless loop without a jump.
            for(int i=0;i<250;i++)
            {
                yield return new WaitForSeconds(0.02f);
                speed = speed + 0.0002f;
                transform.Rotate(Vector3.up, speed, Space.Self);
            }
        }
        else
        {
            speed = 0.05f;
        }

        for(;;)
        {
            yield return new WaitForSeconds(0.02f);
            transform.Rotate(Vector3.up, speed, Space.Self);
        }
    }

    void OnDisable()
    {

    }
    
}
