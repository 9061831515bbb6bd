/*
 * On click, closes the save/load window through GameManager, then plays the close sound.
 */
using UnityEngine;

public class SaveLoadCloseButton : MonoBehaviour {

    GameManager GM;
    void Awake()
    {
        GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
    }
    void OnClick()
    {
        GM.CloseSaveLoadWindow();
        GM.PlayCloseSound();
    }
}
