/*
 * The private CutMp subtracts mp from the value of the UISlider on the same object.
 */
using UnityEngine;

public class MpBar : MonoBehaviour {

	void CutMp (float mp) {
		gameObject.GetComponent<UISlider> ().sliderValue -= mp;
	}
}
