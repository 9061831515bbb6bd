/*
 * Count button in the missile production UI that highlights while held and plays a click sound. On
 * click, it reports its num to MissileProduceNumberClicked.
 */
using UnityEngine;

public class MissileProduceCountButton : MonoBehaviour
{
	public int num;
	GameObject OBJ_Highlight;

	static GameManager GM;

	void Awake ()
	{
		if (GM == null) {
			GM = GameObject.FindWithTag ("GameManager").GetComponent<GameManager> ();
		}

		OBJ_Highlight = transform.Find ("MPButtonCountHighlight").gameObject;
		OBJ_Highlight.SetActive (false);
	}

	void OnClick ()
	{
		GM.MissileProduceNumberClicked (num);

		// During tutorial scene 4, choosing 10 also runs Tut4017. The number is always reported
		// first.
		if (num == 10 && StaticData.isTutorial && StaticData.loadingTutorialSceneNumber == 4) {
			GM.Tut4017 ();
		}
	}

	void OnPress (bool isPressed)
	{
		if (isPressed) {
			OBJ_Highlight.SetActive (true);
			GM.PlayClickSound ();
		} else {
			OBJ_Highlight.SetActive (false);
		}
	}
}
