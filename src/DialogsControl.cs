using UnityEngine;

/// <summary>
/// Pop-up dialogs. Dialog 0 asks whether to reset the picture; its buttons call PotvrdiReset and
/// ZatvoriDijalog.
/// </summary>
public class DialogsControl : MonoBehaviour {

    public GameObject[] dialogs;
    public PaintScreen paintScreen;

    public static bool dialogActive;

    void Awake()
    {
        dialogActive = false;
    }

    public void EnableDialog(int arg)
    {
        dialogs[arg].SetActive(true);
        dialogActive = true;
    }

    public void PotvrdiReset()
    {
        paintScreen.ResetImageFromDialog();
        ZatvoriDijalog();
    }

    public void ZatvoriDijalog()
    {
        for (int i = 0; i < dialogs.Length; i++)
        {
            dialogs[i].SetActive(false);
        }
        dialogActive = false;
    }
}
