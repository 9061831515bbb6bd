/*
 * Resolves the landing of one attack missile headed for targetPosition; it does not move itself.
 * Set2 aligns its orientation on each call, and its first call starts arrival tracking, or Start
 * does so if Set2 has not. Once Update detects arrival, Hit applies damage and enemy progress
 * through the GameManager, shows the effects, shakes the camera when the local country is
 * involved, and may advance the tutorial before destroying the object.
 */
using UnityEngine;

public class Missile : MonoBehaviour {

    static GameManager GM;

    public Vector3 targetPosition;
    public int targetCountryCode;
    public int attackerCountryCode;
    public int masterCode;
    public bool overseasAttack;
    public float distanceInAngle;
    public int collisionID;
    public CustomStructure.stMissileData thisMissileData;

    /// <summary>
    /// Set when the missile lands or is intercepted; Update, MDMissile and LastOfSalvo all treat it
    /// as finished from then on.
    /// </summary>
    [HideInInspector]
    public bool done;
    bool tracking;
    Vector3 lastPosition;
    float lastDistance;

    void Awake()
    {
        gameObject.tag = "Missile";
        if (GM == null)
            GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
    }

    /// <summary>
    /// Overwrites the GameManager shared by every Missile, not only this one.
    /// </summary>
    public void InitMissile(GameManager gm)
    {
        GM = gm;
    }

    // The pivot (Circulate) turns the missile on a half circle from its launch point to the target: nose (+Y) along that arc.
    public void Set2(bool first)
    {
        Vector3 axis = transform.parent.rotation * Vector3.up;
        // LookRotation sets local +Z to the pivot's rotation axis and local +Y to cross(axis,
        // radius), which is tangent to the circle traced about that axis.
        transform.rotation = Quaternion.LookRotation(axis, Vector3.Cross(axis, transform.position - transform.parent.position));
        if (first)
            StartTracking();
    }

    public void ClearTrail()
    {
        foreach (TrailRenderer trail in GetComponentsInChildren<TrailRenderer>())
            trail.Clear();
    }

    public void SetTrailStatus(int status)
    {
        foreach (TrailRenderer trail in GetComponentsInChildren<TrailRenderer>())
            trail.enabled = status == 1;
    }

    void Start()
    {
        if (!tracking)
            StartTracking();
    }

    /// <summary>
    /// Measures from the current position, so the first Update compares against the distance at the
    /// moment tracking begins.
    /// </summary>
    void StartTracking()
    {
        tracking = true;
        lastPosition = transform.position;
        lastDistance = Vector3.Distance(transform.position, targetPosition);
    }

    void Update()
    {
        // Keeps Hit from running twice, since Destroy only takes effect at the end of the frame.
        if (done)
            return;

        float dist = Vector3.Distance(transform.position, targetPosition);
        // Example: with lastDistance 12 and 6 moved, a distance of 10 keeps flying, while a
        // distance of 4 (within the step) calls Hit.
        float moved = Vector3.Distance(transform.position, lastPosition);
        lastPosition = transform.position;

        // Arrived: the target is within this frame's step, or the missile has begun to pass it.
        if (dist > moved && dist <= lastDistance)
        {
            lastDistance = dist;
            return;
        }
        Hit();
    }

    void Hit()
    {
        // Must come before LastOfSalvo, which would otherwise count this missile as still flying.
        done = true;

        int myCode = Database.instance.myCountryCode;
        // Damage on an overseas attack is credited to masterCode instead of the launching country.
        int attacker = overseasAttack ? masterCode : attackerCountryCode;
        int receiver = targetCountryCode;
        // A receiver merged into another country passes its progress to the dominant one;
        // ApplyDamage still gets the original targetCountryCode.
        if (Database.instance.arCountryData[receiver].countryStatusItself == Database.CountryStatusItself.Merged)
            receiver = Database.instance.arCountryData[receiver].myMergeDominant;
        bool nuclear = thisMissileData.PartHead.nuclear;
        double damage = thisMissileData.GetEachDamage();

        // Damage is passed both truncated to int and as the full double.
        GM.ApplyDamage(targetCountryCode, (int)damage, damage, attacker, nuclear);
        GM.EnemyProgress(attacker, receiver, nuclear);

        if (nuclear)
        {
            GM.ShowNuclearExplosionEffect(targetPosition);
            if (StaticData.sharedSettingsData.sfxOn) GM.PlayNuclearExplosionSound();
        }
        else
        {
            GM.ShowExplosionMissileEffect(targetPosition);
            if (StaticData.sharedSettingsData.sfxOn) GM.PlayNormalExplosionSound();
        }
        GM.ShowCraterEffect(targetPosition);

        // The shake is only felt by the local player when its own country attacked or was hit.
        if (attacker == myCode || receiver == myCode)
            GM.PlayCameraShake();

        // The tutorial goes on when the last missile of its salvo has landed.
        if (StaticData.isTutorial && LastOfSalvo())
        {
            if (StaticData.loadingTutorialSceneNumber == 1)
                GM.Tut1015();
            else if (StaticData.loadingTutorialSceneNumber == 3)
                GM.TutorialOccupy(targetCountryCode);
        }

        Destroy(gameObject);
    }

    /// <summary>
    /// Checks every Missile-tagged object in the scene and returns true only when all of them are
    /// done.
    /// </summary>
    bool LastOfSalvo()
    {
        foreach (GameObject obj in GameObject.FindGameObjectsWithTag("Missile"))
            if (!obj.GetComponent<Missile>().done)
                return false;
        return true;
    }

    void SelfDestroyCommand()
    {
        // Marks the missile done so that LastOfSalvo counts it while Destroy is still pending this
        // frame.
        done = true;
        Destroy(gameObject);
    }
}
