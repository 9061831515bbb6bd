/*
 * Holds one overseas missile model for display: SetCamera parents it at local z 800 under the
 * position object at scale 2000 and keeps renderCam active for 0.1 seconds;
 * DestroyStartPositionChildren clears earlier models.
 */
using System.Collections;
using UnityEngine;

public class InstalledMissilesOverseasGroupScript : MonoBehaviour {

	public int index_order;
	public Camera renderCam;
	public GameObject OBJ_OverseasMissilePosition;

	public void DestroyStartPositionChildren () {
		NGUITools.DestroyChildren (OBJ_OverseasMissilePosition.transform);
	}

	public void SetCamera (GameObject missile) {
		missile.transform.parent = OBJ_OverseasMissilePosition.transform;
		missile.transform.localPosition = new Vector3 (0, 0, 800);
		missile.transform.localScale = new Vector3 (2000, 2000, 2000);

		StartCoroutine (AutoRenderCamera ());
	}

	private IEnumerator AutoRenderCamera () {
		renderCam.gameObject.SetActive (true);
		yield return new WaitForSeconds (0.1f);
		renderCam.gameObject.SetActive (false);
	}
}
