/*
 * Holds a Database.NegotiationData in a public field and has no behavior of its own.
 */
using UnityEngine;

public class NegotiationPopupPanel : MonoBehaviour {

	public Database.NegotiationData thisNegotiationData;

}
