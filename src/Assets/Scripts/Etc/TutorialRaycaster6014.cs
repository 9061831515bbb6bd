using UnityEngine;

// On the main camera while the diplomacy tutorial asks the player to touch country 46 (6014); the globe's own touch is blocked,
// so this selects it and the tutorial goes on (6015 opens its information).
public class TutorialRaycaster6014 : MonoBehaviour {

    static GameManager GM;
    RaycastHit touchHit;

    void Awake()
    {
        if (GM == null)
            GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
    }

    void Update()
    {
        // Any other country is ignored and the script stays until 46 is touched.
        if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Ended
            && TutorialRaycaster1012.TouchedCountry(ref touchHit) == 46)
        {
            Database.instance.selectedCountryCode = 46;
            GM.Tut6015();
            // Removes only this component, not the camera.
            Destroy(this);
        }
    }
}
