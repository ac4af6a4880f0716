/*
 * Holds combo, bullet and monster state. ComboControl adds one to Combo, and OnClick_ChangeBullet
 * stores the chosen bullet type.
 */
using UnityEngine;

public class UIMain : MonoBehaviour {
	public int Combo;
	public int BulletType;
	public bool MosterDie;
	public int MosterIndex;

	public void ComboControl () {
		Combo++;
	}

	public void OnClick_ChangeBullet (int type) {
		BulletType = type;
	}
}
