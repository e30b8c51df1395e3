using UnityEngine;

/// <summary>
/// The coloring pages' link to the rest of the game. The ad banner and the analytics service are
/// not part of this project: those calls only log.
/// </summary>
public class CommunicationColoringPages : MonoBehaviour {

    public static float verScrollPoz = 0;
    // The library's display order: one boxElement index per picture box.
    public static int[] OriginalImagesArrangeArray = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
    public static int[] imagesArrangeArray = OriginalImagesArrangeArray;
    // Mouse input as in Unity's editor; touches otherwise.
    public static bool Editor = false;

    void Awake()
    {
        Editor = Application.isEditor;
    }

    public void QuitFromApp()
    {
        Debug.Log("QuitFromApp");
        Application.Quit();
    }

    public void TurnOnBanner()
    {
        Debug.Log("Banner: on");
    }

    public void TurnOffBanner()
    {
        Debug.Log("Banner: off");
    }

    public void LogFlurryEvent(string arg)
    {
        Debug.Log("Event: " + arg);
    }
}
