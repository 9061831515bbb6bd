/*
 * When LaunchFinished runs, it passes this object's countryCode to GameManager.StartSatelliteLoop;
 * all instances share the GameManager lookup through a static field.
 */
using UnityEngine;

public class SatelliteStartScript : MonoBehaviour {

    static GameManager GM;
    public int countryCode;
    void Awake()
    {
        if(GM == null)
        {
            GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
        }
    }

    void LaunchFinished()
    {
        GM.StartSatelliteLoop(countryCode);
    }
}
