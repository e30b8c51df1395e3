using UnityEngine;
using System.IO;

/// <summary>
/// One picture box of the library: its picture, the level lock and the price tag.
/// </summary>
public class PodesiPaintBox : MonoBehaviour {

    public SpriteRenderer glavnaSlika;
    public GameObject katanac;
    public TextMesh katanacTekst;
    public GameObject cena;
    public TextMesh cenaTekst;

    public void PodesiSliku(bool zakljucanNivoom, int cenaSlike, bool otvorena, string tekst)
    {
        katanac.SetActive(zakljucanNivoom);
        katanacTekst.text = tekst;
        cena.SetActive(!zakljucanNivoom && !otvorena);
        cenaTekst.text = cenaSlike.ToString();
    }

    public void PodesiGlavnuSliku(bool original, int arg)
    {
        if (original)
        {
            glavnaSlika.sprite = Resources.Load<Sprite>("ResourcesColoring/Slike/" + arg);
            return;
        }
        // The progress image that PaintControlLogic saved for this picture.
        Texture2D tex = new Texture2D(2, 2);
        tex.LoadImage(File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "progres" + arg + ".png")));
        glavnaSlika.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        glavnaSlika.sprite.name = "progres" + arg;
    }
}
