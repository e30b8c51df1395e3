using UnityEngine;

/// <summary>
/// Shows one screen at a time (0 library, 1 paint, 2 share, 5 shop) and pays for things with the
/// coins kept in PlayerPrefs.
/// </summary>
public class ScreensControl : MonoBehaviour {

    public GameObject[] screens;

    // The picture being painted, an index into LibraryScreen.Slike.
    public static int textureNum;

    public void EnableScreen(int arg)
    {
        for (int i = 0; i < screens.Length; i++)
        {
            if (screens[i] != null && i != arg)
            {
                screens[i].SetActive(false);
            }
        }
        screens[arg].SetActive(true);
    }

    public bool BuyWithCoins(int cena)
    {
        int coins = PlayerPrefs.GetInt("Coins", 0);
        if (coins < cena)
        {
            return false;
        }
        PlayerPrefs.SetInt("Coins", coins - cena);
        return true;
    }

    public void DestroyInActiveScreens()
    {
        // The paint screen goes back to the library only by reloading the scene, so a hidden
        // library is not needed any more. Share and shop stay: the paint screen opens them.
        if (screens[0] != null && !screens[0].activeSelf)
        {
            Destroy(screens[0]);
            screens[0] = null;
        }
    }
}
