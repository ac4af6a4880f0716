using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// Turns detected beacons into spot labels "NO.n", where n is the matching table position plus one.
/// </summary>
public class GetiBeacon : MonoBehaviour {

    /// <summary>
    /// Static, so other scripts can read the current spot. "NO.0" means nothing matched since the
    /// last reset.
    /// </summary>
    public static string NowIbeaconId;

    public GameObject Text;
    public GameObject Text2;

    private List<Beacon> beacons = new List<Beacon>();
    private string beaconID;
    /// <summary>
    /// Position i here and in altSpotIDs both name spot NO.(i+1), so the two tables must line up by
    /// index.
    /// </summary>
    private string[] spotIDs = { "0"
        , "e2c56db5-dffb-48d2-b060-d0f5a71096e0-0-0"
        , "e2c56db5-dffb-48d2-b060-d0f5a71096e0-10-12"
        , "e2c56db5-dffb-48d2-b060-d0f5a71096e0-10-13"
        , "e2c56db5-dffb-48d2-b060-d0f5a71096e0-10-4"
        , "e2c56db5-dffb-48d2-b060-d0f5a71096e0-10-5"
        , "e2c56db5-dffb-48d2-b060-d0f5a71096e0-10-6"
        , "e2c56db5-dffb-48d2-b060-d0f5a71096e0-10-7"
        , "e2c56db5-dffb-48d2-b060-d0f5a71096e0-10-2"
        , "e2c56db5-dffb-48d2-b060-d0f5a71096e0-10-3"
    };
    /// <summary>
    /// A second accepted id for each spot. The "n" entries never match, because built keys always
    /// contain dashes.
    /// </summary>
    private string[] altSpotIDs = { "n"
        , "n"
        , "n"
        , "n"
        , "n"
        , "n"
        , "n"
        , "n"
        , "e2c56db5-dffb-48d2-b060-d0f5a71096e0-10-8"
        , "n"
    };

    // Use this for initialization
    void Start()
    {
        // Every 6 s the label returns to NO.0 until a beacon matches again.
        InvokeRepeating("Reset", 6.0f, 6.0f);
        StartCoroutine(Check());
    }

    /// <summary>
    /// The downloaded lines replace the table only when the request succeeds.
    /// </summary>
    IEnumerator Check()
    {
        WWW w = new WWW("http://beacons.example/unity/iBeacons.txt");
        yield return w;
        if (w.error == null)
        {
            spotIDs = w.text.Split('\n');
        }
    }

    // Update is called once per frame
    void Update()
    {
         Getibeacon();
         Text.GetComponent<UILabel>().text = NowIbeaconId;
         Text2.GetComponent<UILabel>().text = Example1.mybeacons.Count.ToString();
        
    }

    void Getibeacon()
    {
        beacons = Example1.mybeacons;
      
        foreach (var beacon in beacons)
        {
            // Keys are built as UUID-major-minor to match the table entries.
            beaconID = beacon.UUID + "-" + beacon.major + "-" + beacon.minor;

            // Later beacons and later matches overwrite earlier ones, so the last match in list
            // order wins.
            for (int i = 0; i < spotIDs.Length; i++)
            {
                // altSpotIDs is indexed up to the length of spotIDs, so it must be at least as long.
                if (beaconID == spotIDs[i] || beaconID == altSpotIDs[i])
                {
                    NowIbeaconId = "NO." + (i + 1);
                }
            }
        }
    }

    void Reset()
    {
        NowIbeaconId = "NO.0";
        // After Getibeacon, beacons points to Example1.mybeacons, so this clears the shared list
        // too.
        beacons.Clear();
    }
}
