/*
 * A spy portrait in the intelligence panel: its highlight starts off, and a click reports the spy
 * ID to the GameManager and then lights the portrait.
 */
using UnityEngine;

public class DiplomaticSpyPictureGroup : MonoBehaviour
{
    private static GameManager GM;
    public string spyID;

    void Awake()
    {
        GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
        LightOff();
    }

    public void LightOn()
    {
        transform.Find("Highlight").gameObject.SetActive(true);
    }

    public void LightOff()
    {
        transform.Find("Highlight").gameObject.SetActive(false);
    }

    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            GM.PlayClickSound();
        }
    }

    void OnClick()
    {
        GM.SpyPictureClicked(spyID);
        LightOn();

        // In tutorial scene 5 the click also moves the tutorial on, after the spy has been
        // reported.
        if (StaticData.isTutorial && StaticData.loadingTutorialSceneNumber == 5)
        {
            GM.Tut5019();
        }
    }
}
