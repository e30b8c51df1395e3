using UnityEngine;

/// <summary>
/// The potions dialog; prikazanEkran is true while it shows.
/// </summary>
public class PotionsDijalog : MonoBehaviour {

    public static bool prikazanEkran;

    void OnEnable()
    {
        prikazanEkran = true;
    }

    void OnDisable()
    {
        prikazanEkran = false;
    }
}
