// Stand-in for the beacon plug-in: Example1.mybeacons is the list the device's Bluetooth scan fills; here the host fills it.
using System.Collections.Generic;
using UnityEngine;

public class Beacon {
	public string UUID;
	public int major;
	public int minor;
}

public class Example1 : MonoBehaviour {
	public static List<Beacon> mybeacons = new List<Beacon>();
}
