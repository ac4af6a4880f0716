/*
 * Holds one GMapIndex string, empty by default, on its game object.
 */
using UnityEngine;

public class Main : MonoBehaviour {
	public string GMapIndex = string.Empty;
}
