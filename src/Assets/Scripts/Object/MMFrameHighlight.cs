/*
 * Pulses a UISprite's alpha for as long as the object stays enabled, restarting from transparent
 * each time it is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MMFrameHighlight : MonoBehaviour {

    private UISprite mySprite;

    /// <summary>
    /// Awake has already cached mySprite by the time OnEnable first runs.
    /// </summary>
    private void OnEnable()
    {
        StartLight();
    }

    // Use this for initialization
    void Awake () {
        mySprite = GetComponent<UISprite>();
    }
	
    public void StartLight()
    {
        StartCoroutine(StartLightCo());
    }

    /// <summary>
    /// Fades in to 0.2 over five 0.02 s steps, then loops forever: twenty steps of +0.04 raise it
    /// to 1.0 and twenty of -0.04 bring it back to 0.2, about 0.4 s each way.
    /// </summary>
    private IEnumerator StartLightCo()
    {
        mySprite.alpha = 0f;

        for(int count = 0; count < 5; count++)
        {
            yield return new WaitForSeconds(0.02f);
            mySprite.alpha += 0.04f;
        }

        while (true)
        {
            for (int count = 0; count < 20; count++)
            {
                yield return new WaitForSeconds(0.02f);
                mySprite.alpha += 0.04f;
            }
            for (int count = 0; count < 20; count++)
            {
                yield return new WaitForSeconds(0.02f);
                mySprite.alpha -= 0.04f;
            }
        }
    }
}
