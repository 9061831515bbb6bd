/*
 * Loads and holds the shared missile-part assets and game sounds, and maps numeric part codes to
 * them. Awake fills the three part-image arrays and the two 20-entry render-texture arrays from
 * Resources. It then adds one AudioSource component per sound to this GameObject, binding each to
 * its Inspector-assigned clip with a starting volume. Other scripts read the public AudioSource
 * fields to play sounds and call the two lookup methods, which decode the same part codes. Prefab
 * lookups work as soon as the Inspector lists are set, but texture lookups only return assets
 * after Awake has run.
 */
using UnityEngine;

public class ResourceObject : MonoBehaviour
{
    /// <summary>
    /// Prefabs assigned in the Inspector; nothing in this class instantiates them, it only stores
    /// them for other scripts.
    /// </summary>
    public GameObject PREF_EmptyMissile;
    public GameObject PREF_MissilePartsGroup;
    /// <summary>
    /// GetPartPrefabByCode reads indices 1 to 10 of each of these lists, so each needs at least 11
    /// entries or the lookup throws; entry 0 is never returned.
    /// </summary>
    public GameObject[] PREF_MS_WarHead;
    public GameObject[] PREF_MS_FuelBody;
    public GameObject[] PREF_MS_Engine;
    /// <summary>
    /// Sized 11 so that the index equals the last two digits of a part code (1 to 10); slot 0 is
    /// never loaded and stays null.
    /// </summary>
    Texture[] Tex_Warhead = new Texture[11];
    Texture[] Tex_Fuel = new Texture[11];
    Texture[] Tex_Engine = new Texture[11];

    /// <summary>
    /// Twenty render targets per screen, indexed 0 to 19; Awake overwrites whatever the Inspector
    /// assigned here with the assets loaded from Resources.
    /// </summary>
    public RenderTexture[] militaryManagementMissileRender = new RenderTexture[20];
    public RenderTexture[] militaryDesignMyMissileRender = new RenderTexture[20];

    /// <summary>
    /// Every AudioSource field is created in Awake with AddComponent, so it is hidden from the
    /// Inspector; only the paired AudioClip field is set there.
    /// </summary>
    [HideInInspector]
    public AudioSource AS_LaunchingEngine;
    public AudioClip AC_LaunchingEngine;
    [HideInInspector]
    public AudioSource AS_MissileProductionOrder;
    public AudioClip AC_MissileProductionOrder;
    [HideInInspector]
    public AudioSource AS_ClickSound;
    public AudioClip AC_ClickSound;
    [HideInInspector]
    public AudioSource AS_PartChangeSound;
    public AudioClip AC_PartChangeSound;
    [HideInInspector]
    public AudioSource AS_SlotClickSound;
    public AudioClip AC_SlotClickSound;
    [HideInInspector]
    public AudioSource AS_Sonar;
    public AudioClip AC_Sonar;
    [HideInInspector]
    public AudioSource AS_Warning;
    public AudioClip AC_Warning;
    [HideInInspector]
    public AudioSource AS_Warning2;
    public AudioClip AC_Warning2;
    [HideInInspector]
    public AudioSource AS_CloseSound;
    public AudioClip AC_CloseSound;
    [HideInInspector]
    public AudioSource AS_KickSound;
    public AudioClip AC_KickSound;
    [HideInInspector]
    public AudioSource AS_RadiationSound;
    public AudioClip AC_RadiationSound;
    [HideInInspector]
    public AudioSource AS_MissileInitialDesignSound;
    public AudioClip AC_MissileInitialDesignSound;
    [HideInInspector]
    public AudioSource AS_HackingSuccessSound;
    public AudioClip AC_HackingSuccessSound;
    [HideInInspector]
    public AudioSource AS_WinSound;
    public AudioClip AC_WinSound;
    [HideInInspector]
    public AudioSource AS_CompleteSound;
    public AudioClip AC_CompleteSound;
    [HideInInspector]
    public AudioSource AS_ErrorSound;
    public AudioClip AC_ErrorSound;
    [HideInInspector]
    public AudioSource AS_AlarmSound1;
    public AudioClip AC_AlarmSound1;
    /// <summary>
    /// The BGM sources pair with AC_BGM by index, and original_volume_bgm holds one value for each
    /// of the same three indices.
    /// </summary>
    [HideInInspector]
    public AudioSource[] AS_BGM = new AudioSource[3];
    public float[] original_volume_bgm = new float[] { 0.5f, 0.5f, 0.5f };
    public AudioClip[] AC_BGM = new AudioClip[3];
    /// <summary>
    /// One source per explosion clip; separate AudioSources play independently, so clips at
    /// different indices can sound at the same time.
    /// </summary>
    [HideInInspector]
    public AudioSource[] AS_NormalExplosion = new AudioSource[13];
    public AudioClip[] AC_NormalExplosion = new AudioClip[13];
    public float original_volume_NormalExplosion = 0.6f;
    [HideInInspector]
    public AudioSource[] AS_NuclearExplosion = new AudioSource[5];
    public AudioClip[] AC_NuclearExplosion = new AudioClip[5];
    public float original_volume_NuclearExplosion = 0.6f;

    /// <summary>
    /// Public per-sound volume values; Awake sets the starting volumes from literals that equal
    /// these defaults, not by reading the fields.
    /// </summary>
    public float original_volume_launching_engine = 0.3f;
    public float original_volume_missileProductionOrder = 0.5f;
    public float original_volume_clickSound = 0.6f;
    public float original_volume_PartChangeSound = 0.6f;
    public float original_volume_SlotClickSound = 0.3f;
    public float original_volume_Sonar = 0.5f;
    public float original_volume_warning = 0.5f;
    public float original_volume_warning2 = 0.5f;
    public float original_volume_closeSound = 0.5f;
    public float original_volume_kickSound = 0.5f;
    public float original_volume_radiationSound = 0.5f;
    public float original_volume_missileInitialDesignSound = 0.5f;
    public float original_volume_hackingSuccessSound = 0.5f;
    public float original_volume_winSound = 0.5f;
    public float original_volume_completeSound = 0.6f;
    public float original_volume_errorSound = 0.5f;
    public float original_volume_alarmSound = 0.5f;

    void Awake()
    {
        // Indices start at 1 because the asset names and the part codes both number from 1.
        // Resources.Load returns null for a missing path, which leaves that slot null; an asset of
        // another type makes the cast throw InvalidCastException.
        for (int xi = 1; xi < 11; xi++)
        {
            Tex_Warhead[xi] = (Texture)Resources.Load("RenderTex/Image_Parts/Image_Parts_Top_" + xi.ToString());
            Tex_Fuel[xi] = (Texture)Resources.Load("RenderTex/Image_Parts/Image_Parts_Middle_" + xi.ToString());
            Tex_Engine[xi] = (Texture)Resources.Load("RenderTex/Image_parts/Image_Parts_Low_" + xi.ToString());
        }
        // These asset names are numbered from 0 to 19, unlike the part images, so index zi matches
        // the name suffix directly.
        for (int zi = 0; zi < 20; zi++)
        {
            militaryManagementMissileRender[zi] = (RenderTexture)Resources.Load("RenderTex/MM/MissileRen" + zi.ToString());
            militaryDesignMyMissileRender[zi] = (RenderTexture)Resources.Load("RenderTex/MDesign/MilitaryDesignMyMissileRender" + zi.ToString());
        }

        // The Inspector's serialized length replaces the sizes in the field initializers, so
        // AC_BGM needs at least 3 entries, AC_NormalExplosion 13 and AC_NuclearExplosion 5, or
        // these loops throw IndexOutOfRangeException.
        for (int ag = 0; ag < 3; ag++)
        {
            // No volume is set on the BGM sources, so they start at the AudioSource default of 1.
            AS_BGM[ag] = gameObject.AddComponent<AudioSource>();
            AS_BGM[ag].clip = AC_BGM[ag];
        }

        for (int yi = 0; yi < 13; yi++)
        {
            AS_NormalExplosion[yi] = gameObject.AddComponent<AudioSource>();
            AS_NormalExplosion[yi].clip = AC_NormalExplosion[yi];
            AS_NormalExplosion[yi].volume = 0.6f;
        }
        for (int ab = 0; ab < 5; ab++)
        {
            AS_NuclearExplosion[ab] = gameObject.AddComponent<AudioSource>();
            AS_NuclearExplosion[ab].clip = AC_NuclearExplosion[ab];
            AS_NuclearExplosion[ab].volume = 0.6f;
        }

        // Each single sound gets its own AudioSource on this GameObject, so playing one does not
        // cut off another; a clip left unassigned in the Inspector leaves its source with no clip.
        AS_LaunchingEngine = gameObject.AddComponent<AudioSource>();
        AS_LaunchingEngine.clip = AC_LaunchingEngine;
        AS_LaunchingEngine.volume = 0.3f;
        AS_MissileProductionOrder = gameObject.AddComponent<AudioSource>();
        AS_MissileProductionOrder.clip = AC_MissileProductionOrder;
        AS_MissileProductionOrder.volume = 0.5f;
        AS_ClickSound = gameObject.AddComponent<AudioSource>();
        AS_ClickSound.clip = AC_ClickSound;
        AS_ClickSound.volume = 0.6f;
        AS_PartChangeSound = gameObject.AddComponent<AudioSource>();
        AS_PartChangeSound.clip = AC_PartChangeSound;
        AS_PartChangeSound.volume = 0.6f;
        AS_SlotClickSound = gameObject.AddComponent<AudioSource>();
        AS_SlotClickSound.clip = AC_SlotClickSound;
        AS_SlotClickSound.volume = 0.3f;
        AS_Sonar = gameObject.AddComponent<AudioSource>();
        AS_Sonar.clip = AC_Sonar;
        AS_Sonar.volume = 0.5f;
        AS_Warning = gameObject.AddComponent<AudioSource>();
        AS_Warning.clip = AC_Warning;
        AS_Warning.volume = 0.5f;
        AS_Warning2 = gameObject.AddComponent<AudioSource>();
        AS_Warning2.clip = AC_Warning2;
        AS_Warning2.volume = 0.5f;
        AS_CloseSound = gameObject.AddComponent<AudioSource>();
        AS_CloseSound.clip = AC_CloseSound;
        AS_CloseSound.volume = 0.5f;
        AS_KickSound = gameObject.AddComponent<AudioSource>();
        AS_KickSound.clip = AC_KickSound;
        AS_KickSound.volume = 0.5f;
        AS_RadiationSound = gameObject.AddComponent<AudioSource>();
        AS_RadiationSound.clip = AC_RadiationSound;
        AS_RadiationSound.volume = 0.5f;
        AS_MissileInitialDesignSound = gameObject.AddComponent<AudioSource>();
        AS_MissileInitialDesignSound.clip = AC_MissileInitialDesignSound;
        AS_MissileInitialDesignSound.volume = 0.5f;
        AS_HackingSuccessSound = gameObject.AddComponent<AudioSource>();
        AS_HackingSuccessSound.clip = AC_HackingSuccessSound;
        AS_HackingSuccessSound.volume = 0.5f;
        AS_WinSound = gameObject.AddComponent<AudioSource>();
        AS_WinSound.clip = AC_WinSound;
        AS_WinSound.volume = 0.5f;
        AS_CompleteSound = gameObject.AddComponent<AudioSource>();
        AS_CompleteSound.clip = AC_CompleteSound;
        AS_CompleteSound.volume = 0.6f;
        AS_ErrorSound = gameObject.AddComponent<AudioSource>();
        AS_ErrorSound.clip = AC_ErrorSound;
        AS_ErrorSound.volume = 0.5f;
        AS_AlarmSound1 = gameObject.AddComponent<AudioSource>();
        AS_AlarmSound1.clip = AC_AlarmSound1;
        AS_AlarmSound1.volume = 0.5f;
    }

    public GameObject GetPartPrefabByCode(int code)
    {
        // Code layout: the thousands digit picks the category (1 warhead, 2 fuel body, 3 engine)
        // and the last two digits pick the index. For example, 2007 gives PREF_MS_FuelBody[7] and
        // 3010 gives PREF_MS_Engine[10].
        switch (code)
        {
            case 1001:
                return PREF_MS_WarHead[1];

            case 1002:
                return PREF_MS_WarHead[2];

            case 1003:
                return PREF_MS_WarHead[3];

            case 1004:
                return PREF_MS_WarHead[4];

            case 1005:
                return PREF_MS_WarHead[5];

            case 1006:
                return PREF_MS_WarHead[6];

            case 1007:
                return PREF_MS_WarHead[7];

            case 1008:
                return PREF_MS_WarHead[8];

            case 1009:
                return PREF_MS_WarHead[9];

            case 1010:
                return PREF_MS_WarHead[10];

            case 2001:
                return PREF_MS_FuelBody[1];

            case 2002:
                return PREF_MS_FuelBody[2];

            case 2003:
                return PREF_MS_FuelBody[3];

            case 2004:
                return PREF_MS_FuelBody[4];

            case 2005:
                return PREF_MS_FuelBody[5];

            case 2006:
                return PREF_MS_FuelBody[6];

            case 2007:
                return PREF_MS_FuelBody[7];

            case 2008:
                return PREF_MS_FuelBody[8];

            case 2009:
                return PREF_MS_FuelBody[9];

            case 2010:
                return PREF_MS_FuelBody[10];

            case 3001:
                return PREF_MS_Engine[1];

            case 3002:
                return PREF_MS_Engine[2];

            case 3003:
                return PREF_MS_Engine[3];

            case 3004:
                return PREF_MS_Engine[4];

            case 3005:
                return PREF_MS_Engine[5];

            case 3006:
                return PREF_MS_Engine[6];

            case 3007:
                return PREF_MS_Engine[7];

            case 3008:
                return PREF_MS_Engine[8];

            case 3009:
                return PREF_MS_Engine[9];

            case 3010:
                return PREF_MS_Engine[10];
        }

        // Any other code, such as 0, 1000 or 1011, falls through to null, so callers must handle a
        // null prefab.
        return null;
    }

    public Texture GetPartTextureByCode(int code)
    {
        // Same code scheme as GetPartPrefabByCode, but it reads the images Awake loaded; for
        // example 1003 gives Tex_Warhead[3]. Before Awake runs, every slot is null.
        switch (code)
        {
            case 1001:
                return Tex_Warhead[1];

            case 1002:
                return Tex_Warhead[2];

            case 1003:
                return Tex_Warhead[3];

            case 1004:
                return Tex_Warhead[4];

            case 1005:
                return Tex_Warhead[5];

            case 1006:
                return Tex_Warhead[6];

            case 1007:
                return Tex_Warhead[7];

            case 1008:
                return Tex_Warhead[8];

            case 1009:
                return Tex_Warhead[9];

            case 1010:
                return Tex_Warhead[10];

            case 2001:
                return Tex_Fuel[1];

            case 2002:
                return Tex_Fuel[2];

            case 2003:
                return Tex_Fuel[3];

            case 2004:
                return Tex_Fuel[4];

            case 2005:
                return Tex_Fuel[5];

            case 2006:
                return Tex_Fuel[6];

            case 2007:
                return Tex_Fuel[7];

            case 2008:
                return Tex_Fuel[8];

            case 2009:
                return Tex_Fuel[9];

            case 2010:
                return Tex_Fuel[10];

            case 3001:
                return Tex_Engine[1];

            case 3002:
                return Tex_Engine[2];

            case 3003:
                return Tex_Engine[3];

            case 3004:
                return Tex_Engine[4];

            case 3005:
                return Tex_Engine[5];

            case 3006:
                return Tex_Engine[6];

            case 3007:
                return Tex_Engine[7];

            case 3008:
                return Tex_Engine[8];

            case 3009:
                return Tex_Engine[9];

            case 3010:
                return Tex_Engine[10];
        }

        // Unknown codes return null, and so does a known code whose image failed to load.
        return null;
    }
}
