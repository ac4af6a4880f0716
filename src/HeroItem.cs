/*
 * Carries a single downScale value on its object and has no behaviour of its own.
 */
using UnityEngine;

public class HeroItem : MonoBehaviour {
	public float downScale;
}
