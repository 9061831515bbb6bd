/*
 * Records another country when a single touch ends on its point, then waits for the game to make
 * that country the selected one before the tutorial goes on.
 */
using UnityEngine;

// On the main camera while the tutorial asks the player to pick a target on the globe (1012, 3006):
// once a touched country has become the selected target, the tutorial goes on (1013 / 3007).
public class TutorialRaycaster1012 : MonoBehaviour {

    static GameManager GM;
    RaycastHit touchHit;
    /// <summary>
    /// -1 means no country has been touched yet; each later touch of another country replaces it.
    /// </summary>
    int touchedCountryCode = -1;

    void Awake()
    {
        if (GM == null)
            GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
    }

    void Update()
    {
        if (touchedCountryCode > -1 && Database.instance.selectedCountryCode == touchedCountryCode)
        {
            // Tutorial scene 3 goes on with step 3007, any other scene with 1013.
            if (StaticData.loadingTutorialSceneNumber == 3)
                GM.Tut3007();
            else
                GM.Tut1013();
            // Removing the component keeps the tutorial from advancing twice.
            Destroy(this);
            return;
        }

        if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Ended)
        {
            int code = TouchedCountry(ref touchHit);
            // Touches that hit nothing (-1) or the player's own country are ignored.
            if (code > -1 && code != Database.instance.myCountryCode)
                touchedCountryCode = code;
        }
    }

    public static int TouchedCountry(ref RaycastHit hit)
    {
        Vector3 clickPos = Input.GetTouch(0).position;
        // The ray starts at the touched spot on the near clip plane, runs along the camera's
        // facing and hits only the Country layer.
        Ray clickRay = new Ray(Camera.main.ScreenToWorldPoint(new Vector3(clickPos.x, clickPos.y, Camera.main.nearClipPlane)), Camera.main.transform.forward);
        if (Physics.Raycast(clickRay, out hit, Mathf.Infinity, LayerMask.GetMask("Country")) && hit.collider.gameObject.tag == "CountryCollider")
        {
            // A missile point sits under MissilePoints under its country, so the CountryCollider
            // is two parents up.
            CountryCollider country = hit.collider.gameObject.transform.parent.parent.gameObject.GetComponent<CountryCollider>();
            if (country != null)
                return country.code;
        }
        return -1;
    }
}
