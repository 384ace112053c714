/*
 * Holds only an open flag, which Wyzwalacz reads and sets when it animates this object.
 */
using UnityEngine;

public class Wyzwalacz_othObj_state : MonoBehaviour {

	/// <summary>
	/// Set by OnTriggerEnter and OpenFromAnim; only MouseDown clears it.
	/// </summary>
	public bool isOpen;
}
