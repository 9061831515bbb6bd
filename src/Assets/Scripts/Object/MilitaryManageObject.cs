/*
 * Fills one military management slot that shows a missile's stats and a picture of it. Init must
 * run before any setter, since it caches every child label, the detail button, the render camera
 * and the shared render start position. InitClosed separately caches the label for a closed slot.
 * SetCamera moves a missile model and this slot's camera under the render start position, offset
 * along x by orderNum, and switches the camera on briefly so it draws into its target texture.
 * Clicks go back to GameManager tagged with orderNum.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MilitaryManageObject : MonoBehaviour {
    
    private static GameManager GM;

    UILabel L_MissileName, L_MissileAtt, L_MissileRange, L_MissileSpeed, L_MissileCount,
        L_MissileRadiation;
    UITexture S_MissileImage;

    UILabel L_MissileSlotNum;

    UILabel L_ProductionStatus;

    GameObject OBJ_DetailOpenOpen;
    
	// Use this for initialization
	public void Init () {
        if(GM == null)
            GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();

        L_MissileName = transform.Find("MMName").GetComponent<UILabel>();
        L_MissileAtt = transform.Find("MMAttackNum").GetComponent<UILabel>();
        L_MissileRange = transform.Find("MMRangeNum").GetComponent<UILabel>();
        L_MissileSpeed = transform.Find("MMSpeedNum").GetComponent<UILabel>();
        L_MissileCount = transform.Find("MMCountNum").GetComponent<UILabel>();
        L_MissileRadiation = transform.Find("MMRadiationNum").GetComponent<UILabel>();
        S_MissileImage = transform.Find("MMImage").GetComponent<UITexture>();

        L_MissileSlotNum = transform.Find("MMMSlotTag").Find("MMMSlotNum").GetComponent<UILabel>();

        L_ProductionStatus = transform.Find("MMProductionStatus").GetComponent<UILabel>();

        OBJ_DetailOpenOpen = transform.Find("MMDetailOpenButton").gameObject;

        // Found by name only when not yet cached; SetCamera parents both the model and the camera
        // to it.
        if (OBJ_MilitaryRenderStartPosition == null)
            OBJ_MilitaryRenderStartPosition = GameObject.Find("MilitaryManageRenderStartPosition");

        renderCam = transform.Find("MilitaryRenderCamera").GetComponent<Camera>();
    }

    private UILabel L_ClosedLabel;

    public bool closed = true;

    /// <summary>
    /// Separate from Init, so SetClosedLabel works only after InitClosed has run.
    /// </summary>
    public void InitClosed()
    {
        L_ClosedLabel = transform.Find("MMClosedLabel").GetComponent<UILabel>();
    }

    public void SetClosedLabel(string text)
    {
        L_ClosedLabel.text = text;
    }

    public void SetName(string name)
    {
        L_MissileName.text = name;
    }

    public void SetAttack(float attack)
    {
        // N0 rounds to a whole number with group separators; for example, 1234.6 shows as 1,235
        // under a culture that uses commas.
        L_MissileAtt.text = GameManager.LocalizationUI.GetItem("Damage") + " : " + attack.ToString("N0");
    }
    /// <summary>
    /// The Empty variants replace the whole text, caption included, with a dash.
    /// </summary>
    public void SetAttackEmpty()
    {
        L_MissileAtt.text = "-";
    }

    public void SetRange(float range)
    {
        L_MissileRange.text = GameManager.LocalizationUI.GetItem("Range") + " : " + range.ToString("N0") + " km";
    }
    public void SetRangeEmpty()
    {
        L_MissileRange.text = "-";
    }

    public void SetSpeed(float speed)
    {
        L_MissileSpeed.text = GameManager.LocalizationUI.GetItem("Speed") + " : " + speed.ToString("N0");
    }
    public void SetSpeedEmpty()
    {
        L_MissileSpeed.text = "-";
    }

    public void SetCount(float count)
    {
        L_MissileCount.text = count.ToString("N0");
    }
    public void SetCountEmpty()
    {
        L_MissileCount.text = "-";
    }

    public void SetRadiation(float rad)
    {
        L_MissileRadiation.text = GameManager.LocalizationUI.GetItem("Radiation") + " : " + rad.ToString("N0");
    }
    public void SetRadiationEmpty()
    {
        L_MissileRadiation.text = "-";
    }

    
    public void SetSlotNumber(string num)
    {
        L_MissileSlotNum.text = num;
    }
    public void SetSlotNumberEmpty()
    {
        L_MissileSlotNum.text = "-";
    }

    GameObject OBJ_MilitaryRenderStartPosition;

    /// <summary>
    /// Selects both the slot's resource texture and the x offset of its model and camera, so each
    /// slot needs a distinct value set before SetImage or SetCamera.
    /// </summary>
    public int orderNum = 0;

    public void SetImage(RenderTexture rt)
    {
        // The texture path is built from orderNum, so slot 2 loads RenderTex/MM/MissileRen2; the
        // RenderTexture argument goes only to the camera.
        S_MissileImage.mainTexture = Resources.Load("RenderTex/MM/MissileRen" + orderNum.ToString()) as Texture;
        renderCam.targetTexture = rt;
    }

    public void SetProductionStatus(string text, Color32 fontColor)
    {
        L_ProductionStatus.text = text;
        L_ProductionStatus.color = fontColor;
    }

    Camera renderCam;

    GameObject OBJ_Show;
    public void SetCamera(GameObject missileObject)
    {
        OBJ_Show = missileObject;
        OBJ_Show.transform.parent = OBJ_MilitaryRenderStartPosition.transform;
        OBJ_Show.transform.localScale = new Vector3(3.5f, 3.5f, 3.5F);
        // Positions are set in world space after reparenting. Slot 2 puts the model at x 10, and
        // slots sit 5 units apart so each camera frames only its own model.
        OBJ_Show.transform.position = new Vector3(orderNum * 5f, 46.5f, 2.27f);

        renderCam.gameObject.transform.parent = OBJ_MilitaryRenderStartPosition.transform;
        renderCam.gameObject.transform.localScale = Vector3.one;
        // The camera sits at the same x and y as the model, 2.27 units back in z.
        renderCam.gameObject.transform.position = new Vector3(orderNum * 5f, 46.5f, 0f);
        StartCoroutine(AutoCamCo());
    }

    /// <summary>
    /// The camera is active for only 0.1 s, enough to render into its texture, and then stays off
    /// until SetCamera runs again.
    /// </summary>
    private IEnumerator AutoCamCo()
    {
        renderCam.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        renderCam.gameObject.SetActive(false);
    }

    public void DestoryShowingMissile()
    {
        if (OBJ_Show != null)
        {
            // DestroyImmediate removes the model at once instead of at the end of the frame.
            DestroyImmediate(OBJ_Show);
        }
    }

    private void OnClick()
    {
        // Clicks on the slot itself do nothing unless GameManager is in order-change mode.
        if (GM.militaryOrderChangeMode)
        {
            GM.MilitaryManagement_ChangeOrder(orderNum);
        }
    }

    public void LeftButtonClicked()
    {
        GM.MilitaryManagement_SetForChangeOrder(orderNum);
    }
    
    public void RightButtonClicked()
    {
        GM.MilitaryManagement_Activation(orderNum);
    }
    
    /// <summary>
    /// The null checks let these run on a slot whose Init has not cached the button.
    /// </summary>
    public void DetailOpenButtonOn()
    {
        if(OBJ_DetailOpenOpen != null)
            OBJ_DetailOpenOpen.SetActive(true);
    }

    public void DetailOpenButtonOff()
    {
        if (OBJ_DetailOpenOpen != null)
            OBJ_DetailOpenOpen.SetActive(false);
    }
}
