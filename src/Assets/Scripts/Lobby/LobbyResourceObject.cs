/*
 * Holds the Lobby's click and music clips and the audio sources that play them.
 */
using UnityEngine;

public class LobbyResourceObject : MonoBehaviour {

	public AudioClip AC_LobbyClickSound;
	public AudioClip AC_LobbyMusic;

	public AudioSource AS_LobbyClickSound;
	public AudioSource AS_LobbyMusic;
}
