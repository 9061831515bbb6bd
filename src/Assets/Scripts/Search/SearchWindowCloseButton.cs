/*
 * On click, closes the search window through GameManager and plays the close sound.
 */
using UnityEngine;

public class SearchWindowCloseButton : MonoBehaviour {

    static GameManager GM;
    void Awake()
    {
        // Unlike the other static lookups, this one runs again in every instance's Awake.
        GM = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
    }
   
    void OnClick()
    {
        GM.CloseSearchWindow();
        GM.PlayCloseSound();
    }
}
