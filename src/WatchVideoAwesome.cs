using UnityEngine;

/// <summary>
/// The offer to watch a video; prikazanVideoAwesome is true while it shows.
/// </summary>
public class WatchVideoAwesome : MonoBehaviour {

    public static bool prikazanVideoAwesome;

    void OnEnable()
    {
        prikazanVideoAwesome = true;
    }

    void OnDisable()
    {
        prikazanVideoAwesome = false;
    }
}
