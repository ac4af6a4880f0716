/*
 * Save writes the current PlayerPrefs values to storage.
 */
using UnityEngine;

public class UIMap : MonoBehaviour {

	public void Save () {
		PlayerPrefs.Save ();
	}
}
