/*
 * Loading screen that picks one of two images at random, then loads the InGame scene
 * asynchronously and shows its progress as a percentage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingSceneManager : MonoBehaviour
{
    UILabel TM_Percent;
    private void Awake()
    {
        TM_Percent = GameObject.Find("LoadingText").GetComponent<UILabel>();
        TM_Percent.text = "Loading...0";

        // Random.Range with int bounds excludes 2, so about half the time the default image is
        // replaced.
        int tNum = Random.Range(0, 2);
        if(tNum == 0)
        {
            GameObject.Find("LoadingImage").GetComponent<UITexture>().mainTexture = Resources.Load("Loading/2") as Texture2D;
        }
    }

    private void Start()
    {
        StartCoroutine(AsynchronousLoad("InGame"));
    }

    private IEnumerator AsynchronousLoad(string scene)
    {
        // Waits one frame so the loading screen is drawn before loading starts.
        yield return null;

        AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {
            // Progress stops at 0.9 while activation is off, so dividing by 0.9 maps that point to
            // 100; a progress of 0.45 shows as 50.
            float progress = Mathf.Clamp01(ao.progress / 0.9f);
            float temp = (progress * 100f);
            
            TM_Percent.text = "Loading..." + temp.ToString("N0");

            // Activation is allowed once progress reaches 0.9, which lets isDone become true and
            // ends the loop.
            if (ao.progress == 0.9f)
            {
                ao.allowSceneActivation = true;
            }

            yield return null;
        }
    }
}
