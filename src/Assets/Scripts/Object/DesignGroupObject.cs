/*
 * Drives one missile design box: labels for name, slot, counts and production order, the standby
 * and inactivated markers, and a rendered snapshot of the missile. Init must run before any
 * setter, because it looks up the child widgets. For the image, ShowImage gives the box a render
 * texture and an index, then SetCamera lines the missile and this box's camera up beside those of
 * the other boxes and renders briefly. Clicks reach the GameManager according to type.
 */
using System.Collections;
using UnityEngine;

public class DesignGroupObject : MonoBehaviour {

    private static GameManager GM;

    public int order;
    public int type; // 0 : missile design, 1 : new design, 3 : empty slot
    public CustomStructure.stMissileData thisMissileData;

    UILabel L_MissileName, L_SlotOrder, L_CurrentCount, L_ScheduledCount, L_ProductionOrderNum;
    GameObject OBJ_Standby, OBJ_Inactivated;
    UITexture S_MissileImage;
    Camera renderCam;
    GameObject OBJ_DesignRenderStartPosition;
    GameObject OBJ_Show;
    /// <summary>
    /// Set by ShowImage; SetCamera uses it to space this box's missile and camera along x, apart
    /// from the other boxes.
    /// </summary>
    int renderIndex;

    void Awake () {
        GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
    }

    /// <summary>
    /// Finds the child widgets by name, plus the shared MilitaryDesignMissileBackgroundGroup; a
    /// child that is missing makes the GetComponent call throw. Call it before the setters,
    /// ShowImage and SetCamera.
    /// </summary>
    public void Init () {
        L_MissileName = transform.Find("DesignName").GetComponent<UILabel>();
        L_SlotOrder = transform.Find("DesignSlotNum").GetComponent<UILabel>();
        L_CurrentCount = transform.Find("DesignCountNum").GetComponent<UILabel>();
        L_ScheduledCount = transform.Find("DesignScheduledNum").GetComponent<UILabel>();
        L_ProductionOrderNum = transform.Find("DesignProductionOrderNum").GetComponent<UILabel>();
        OBJ_Standby = transform.Find("DesignStandby").gameObject;
        OBJ_Inactivated = transform.Find("DesignInactivated").gameObject;
        S_MissileImage = transform.Find("DesignImage").GetComponent<UITexture>();
        renderCam = transform.Find("DesignRenderCamera").GetComponent<Camera>();
        OBJ_DesignRenderStartPosition = GameObject.Find("MilitaryDesignMissileBackgroundGroup");
    }

    public void SetName(string name)
    {
        L_MissileName.text = name;
    }

    public void SetSlotOrder(int slotOrder)
    {
        // slotOrder is zero-based and shown one-based, so 0 displays as "1".
        L_SlotOrder.text = (slotOrder + 1).ToString();
    }

    public void SetCurrentCount(int count)
    {
        // "N0" rounds to whole numbers and groups thousands, e.g. 12345 becomes "12,345" in an
        // English culture.
        L_CurrentCount.text = count.ToString("N0");
    }

    public void SetScheduledCount(int count)
    {
        L_ScheduledCount.text = count.ToString("N0");
    }

    public void SetProductionOrderNum(int num)
    {
        L_ProductionOrderNum.text = num.ToString();
    }

    /// <summary>
    /// The standby and inactivated markers are kept mutually exclusive.
    /// </summary>
    public void SetStandby()
    {
        OBJ_Standby.SetActive(true);
        OBJ_Inactivated.SetActive(false);
    }

    public void SetInactivated()
    {
        OBJ_Standby.SetActive(false);
        OBJ_Inactivated.SetActive(true);
    }

    /// <summary>
    /// The UI texture and the camera target are the same render texture, so whatever the camera
    /// draws appears in the box. Call this before SetCamera, which needs renderIndex.
    /// </summary>
    public void ShowImage(int index, RenderTexture rt)
    {
        renderIndex = index;
        S_MissileImage.mainTexture = rt;
        renderCam.targetTexture = rt;
    }

    /// <summary>
    /// Reparents the missile and the camera under the shared background group. Both are offset
    /// 4.914969 × renderIndex along x, so index 2 gives x = 9.829938, and the missile sits 2.27
    /// further along z than its camera.
    /// </summary>
    public void SetCamera(GameObject missileObject)
    {
        OBJ_Show = missileObject;
        OBJ_Show.transform.parent = OBJ_DesignRenderStartPosition.transform;
        OBJ_Show.transform.localScale = new Vector3(3.5f, 3.5f, 3.5f);
        OBJ_Show.transform.localPosition = new Vector3(4.914969f * renderIndex, 0f, 2.27f);

        renderCam.gameObject.transform.parent = OBJ_DesignRenderStartPosition.transform;
        renderCam.gameObject.transform.localPosition = new Vector3(4.914969f * renderIndex, 0f, 0f);
        StartCoroutine(AutoCamCo());
    }

    /// <summary>
    /// The camera is active for about 0.1 s, then switched off; the render texture keeps the last
    /// frame drawn, so the image stays without rendering every frame.
    /// </summary>
    private IEnumerator AutoCamCo()
    {
        renderCam.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        renderCam.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only the shown missile is removed; the camera stays under the background group.
    /// </summary>
    public void DestoryShowingMissile()
    {
        if (OBJ_Show != null)
        {
            DestroyImmediate(OBJ_Show);
        }
    }

    private void OnPress(bool isPressed)
    {
        if(isPressed)
        {
            GM.PlayClickSound();
        }
    }

    private void OnClick()
    {
        // Type 0 opens this design and type 1 adds a new one; any other type, such as an empty
        // slot, does nothing.
        if (type == 0)
        {
            GM.MissileDesignBoxClicked(order, thisMissileData);
        }
        else if (type == 1)
        {
            GM.AddNewMissileDesign();
        }
    }

    public void ProducingOrderToLeftClicked()
    {
        GM.ChangeProducingOrderToLeft(this);
    }

    public void ProducingOrderToRightClicked()
    {
        GM.ChangeProducingOrderToRight(this);
    }
}
