/*
 * Drives a satellite panel for the player's own country. Awake caches child UI elements by name,
 * fills the static button captions from GameManager.LocalizationUI, then calls UpdateInfo.
 * UpdateInfo reads only the first entry of the country's listArtificialSatellite. If there is one,
 * it shows the satellite's name, its status text, the remaining-lifetime bar and the dispose
 * button. If the list is empty, it shows the none label and the produce button instead. GM is a
 * static field shared by every instance, and its daySinceStart drives the lifetime figures.
 */
using UnityEngine;
using static Database;

public class ArtificialSatelliteGroup : MonoBehaviour
{

    private static GameManager GM;

    public string uid;
    private UILabel L_SatelliteName, L_NoneSatellite, L_SatelliteDetail;
    private UISprite S_SatelliteImage;
    private UISlider SL_SatelliteLifetimeBar;
    private GameObject OBJ_SliderBack, OBJ_ProduceButton, OBJ_DisposeButton;

    // Use this for initialization
    void Awake()
    {
        // Reassigned on every Awake without a null check, so the last instance to wake sets the
        // shared static reference.
        GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();

        OBJ_ProduceButton = transform.Find("MilitarySatelliteProduceButton").gameObject;
        OBJ_DisposeButton = transform.Find("MilitarySatelliteDisposeButton").gameObject;

        L_SatelliteName = transform.Find("MilitarySatelliteName").GetComponent<UILabel>();
        L_NoneSatellite = transform.Find("MilitaryNoneSatelliteLabel").GetComponent<UILabel>();
        L_NoneSatellite.text = GameManager.LocalizationUI.GetItem("NoneSatellite");
        L_SatelliteDetail = transform.Find("MilitarySatelliteDetail").GetComponent<UILabel>();

        S_SatelliteImage = transform.Find("MilitarySatelliteImage").GetComponent<UISprite>();

        SL_SatelliteLifetimeBar = transform.Find("MilitarySatelliteLifetime").GetComponent<UISlider>();
        // The slider background is looked up under the slider rather than the panel root, so it
        // must be a child of MilitarySatelliteLifetime.
        OBJ_SliderBack = SL_SatelliteLifetimeBar.transform.Find("MilitarySatalliteLifetimeBack").gameObject;

        // The cost caption is fixed text; only the word before the colon is localized.
        OBJ_ProduceButton.transform.Find("MilitarySatelliteProductionCostLabel").GetComponent<UILabel>().text =
            GameManager.LocalizationUI.GetItem("Price") + " : 100 M$";
        OBJ_ProduceButton.transform.Find("MilitarySatelliteProduceButtonLabel").GetComponent<UILabel>().text =
            GameManager.LocalizationUI.GetItem("ProduceSatellite");
        OBJ_DisposeButton.transform.Find("MilitarySatelliteDisposeButtonLabel").GetComponent<UILabel>().text =
            GameManager.LocalizationUI.GetItem("DisposeOfSatellite");

        // Runs once at wake so the panel opens in the right state; later changes to the satellite
        // list need an explicit UpdateInfo call.
        UpdateInfo();
    }

    public void UpdateInfo() 
    {
        if (Database.instance.arCountryData[Database.instance.myCountryCode].listArtificialSatellite.Count > 0)
        {
            ArtificialSatellite tAs = Database.instance.arCountryData[Database.instance.myCountryCode].listArtificialSatellite[0];

            L_SatelliteName.text = tAs.satelliteName;
            L_NoneSatellite.gameObject.SetActive(false);

            string t1 = GameManager.LocalizationUI.GetItem("SatelliteObservationCondition");
            // The @1 placeholder in the localized condition text is always filled with 1.
            t1 = t1.Replace("@1", "1");

            // The maintenance fee is shown twice, in full with group separators and scaled by
            // 0.000001 to millions, so 3,000,000 appears as 3,000,000 and ( M$ 3 ).
            L_SatelliteDetail.text =
               GameManager.LocalizationUI.GetItem("SatelliteStatus") + " : \n" +
               GameManager.LocalizationUI.GetItem("PreventionNaturalDisaster") + " : " +
               (Database.instance.arCountryData[Database.instance.myCountryCode].listArtificialSatellite[0].preventionRateNaturalDisaster * 100f).ToString() + "%\n" +
               GameManager.LocalizationUI.GetItem("SatelliteObservation") + " : " + t1 + "\n" + 
               GameManager.LocalizationUI.GetItem("SatelliteMaintenanceCostDay") + " : $ " + 
               Database.instance.arCountryData[Database.instance.myCountryCode].listArtificialSatellite[0].maintenanceFee.ToString("##,#") + 
               " ( M$ " + (Database.instance.arCountryData[Database.instance.myCountryCode].listArtificialSatellite[0].maintenanceFee * 0.000001).ToString("##,#")+" )";

            int tMaxLife = Database.instance.arCountryData[Database.instance.myCountryCode].listArtificialSatellite[0].lifetime_days;
            int tLaunchedDay = Database.instance.arCountryData[Database.instance.myCountryCode].listArtificialSatellite[0].theDayLaunched;

            // Remaining days are max lifetime minus days since launch: lifetime 365, launched on
            // day 100, current day 200 gives 365 - 100 = 265.
            string tLastTime =  GameManager.LocalizationUI.GetItem("SatelliteLifetimeLeft") + " : " + (tMaxLife - (GM.daySinceStart - tLaunchedDay)).ToString("N0");

            // The localized day word is appended only when the language code is 1; other languages
            // show the bare number.
            if (StaticData.gameLanguageCode == 1)
            {
                tLastTime += GameManager.LocalizationUI.GetItem("Day");
            }

            L_SatelliteDetail.text += "\n\n" + tLastTime;

            // The same remaining value as a fraction of the full lifetime, so 265 of 365 sets the
            // bar to about 0.73; the float cast keeps the division from truncating to 0.
            SL_SatelliteLifetimeBar.value = ((float)(tMaxLife - (GM.daySinceStart - tLaunchedDay))) / tMaxLife;

            OBJ_SliderBack.SetActive(true);
            OBJ_DisposeButton.SetActive(true);
            OBJ_ProduceButton.SetActive(false);
        }
        else
        {
            // With no satellite, this branch clears the details and the bar and swaps the dispose
            // button for the produce button.
            L_NoneSatellite.gameObject.SetActive(true);
            L_SatelliteDetail.text = string.Empty;
            SL_SatelliteLifetimeBar.value = 0f;
            OBJ_SliderBack.SetActive(false);
            OBJ_DisposeButton.SetActive(false);
            OBJ_ProduceButton.SetActive(true);
        }
    }

    private void Dispose()
    {
        // Passes this component's uid, not a field of the satellite, to GameManager.
        GM.DisposeSatelliteButtonClicked(this.uid);
    }
}
