/*
 * Each frame it looks up the Missile that shares its collisionID and waits until the two meet.
 * They meet once the gap between them is no more than the distance both covered this frame, or
 * once the gap starts to grow. It then shows the missile-defence explosion, tells the target to
 * destroy itself if success is set, and destroys itself.
 */
using UnityEngine;

public class MDMissile : MonoBehaviour {

    static GameManager GM;

    public int countryCode;
    public int destinationCountryCode;
    public int collisionID;
    public bool success;

    Missile target;
    Vector3 lastPosition;
    Vector3 lastTargetPosition;
    float lastDistance = float.MaxValue;

    void Awake()
    {
        gameObject.tag = "MDMissile";
        if (GM == null)
            GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
    }

    void Start()
    {
        lastPosition = transform.position;
    }

    // Flies the same arc as the missile with the same collisionID, from the other end; where they meet it explodes and, if successful, takes the missile down.
    void Update()
    {
        // If no match exists yet, it returns and retries next frame; if several missiles share the
        // id, the last one found is used.
        if (target == null)
        {
            foreach (GameObject obj in GameObject.FindGameObjectsWithTag("Missile"))
                if (obj.GetComponent<Missile>().collisionID == collisionID)
                {
                    target = obj.GetComponent<Missile>();
                    lastTargetPosition = target.transform.position;
                }
            if (target == null)
                return;
        }
        // After the target has landed, this interceptor does nothing more.
        if (target.done)
            return;

        float dist = Vector3.Distance(transform.position, target.transform.position);
        float moved = Vector3.Distance(transform.position, lastPosition) + Vector3.Distance(target.transform.position, lastTargetPosition);
        lastPosition = transform.position;
        lastTargetPosition = target.transform.position;

        // Example: a gap of 5 with 3 moved keeps flying, but a gap of 2 with 3 moved counts as
        // meeting. lastDistance starts at float.MaxValue, so the first comparison cannot trigger
        // through a growing gap.
        if (dist > moved && dist <= lastDistance)
        {
            lastDistance = dist;
            return;
        }

        GM.ShowMDExplosionEffect(transform.position);
        if (success)
            target.SendMessage("SelfDestroyCommand");
        Destroy(gameObject);
    }

    void SelfDestroyCommand()
    {
        Destroy(gameObject);
    }
}
