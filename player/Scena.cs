// The coloring pages' scene and the sticker prefab, built in code. In Unity both are engine assets
// (a .unity scene and a prefab); here the player builds them, as the host program does Unity's part.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scena
{
    public const string Ime = "ColoringPages";

    static GameObject Objekat(string ime, Transform roditelj, float x, float y, float z = 0)
    {
        GameObject go = new GameObject(ime);
        if (roditelj != null)
        {
            // The parent is set before localPosition, so the given coordinates end up relative to
            // the parent. An object without a parent sits at the root.
            go.transform.parent = roditelj;
        }
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static GameObject Dugme(string ime, Transform roditelj, float x, float y, float w, float h, float z = 0)
    {
        GameObject go = Objekat(ime, roditelj, x, y, z);
        // The collider is w by h and 0.1 deep, which lets raycasts, such as the one in Igrac's
        // tap, hit the button.
        go.AddComponent<BoxCollider>().size = new Vector3(w, h, 0.1f);
        return go;
    }

    static TextMesh Tekst(string ime, Transform roditelj, float x, float y, string tekst = "")
    {
        GameObject go = Objekat(ime, roditelj, x, y);
        go.AddComponent<MeshRenderer>();
        // The text starts empty unless a text is given. Scripts fill most of these texts later.
        TextMesh tm = go.AddComponent<TextMesh>();
        tm.text = tekst;
        return tm;
    }

    static GameObject Neaktivan(GameObject go)
    {
        // It returns the same object, so a creation call can be wrapped in place and left
        // inactive.
        go.SetActive(false);
        return go;
    }

    // A pen, brush, spray, pattern or sticker swatch: "Pen<i>" with child 0 holding the swatch (0),
    // the pressed mark (1) and two more layers (2, 3), as PaintScreen indexes them.
    static GameObject Olovka(int i, Transform strana, int poStrani)
    {
        // i % poStrani is the slot on the page, and slots are 0.7 apart starting at -3.15. For
        // example, pen 23 with 10 per page is slot 3 at x -1.05 on page 2.
        GameObject pen = Dugme("Pen" + i, strana, -3.15f + 0.7f * (i % poStrani), 0, 0.6f, 0.9f);
        pen.AddComponent<Animator>();
        GameObject slojevi = Objekat("Slojevi", pen.transform, 0, 0);
        string[] imena = { "Boja", "Oznaka", "Senka", "Ikona" };
        for (int j = 0; j < imena.Length; j++)
        {
            Objekat(imena[j], slojevi.transform, 0, 0).AddComponent<SpriteRenderer>();
        }
        // Layer 1, the pressed mark, starts hidden.
        slojevi.transform.GetChild(1).gameObject.SetActive(false);
        return pen;
    }

    // One sliding palette: pages 7 units apart, each with poStrani swatches, and a lock (with its
    // price) on every page from prvaZakljucana on.
    static void Paleta(string ime, Transform holder, int strana, int poStrani, int prvaZakljucana, int[] cene,
        out Transform slider, out Transform[] strane, out GameObject[] olovke, out GameObject[] katanci, out TextMesh[] ceneTekst)
    {
        slider = Objekat(ime + "Slider", holder, 0, 0).transform;
        strane = new Transform[strana];
        olovke = new GameObject[strana * poStrani];
        // The lock and price arrays hold only the locked pages, indexed p - prvaZakljucana, so
        // cene needs at least that many entries. For example, 10 pages locked from page 4 give 6
        // locks priced from ceneBoja.
        katanci = new GameObject[strana - prvaZakljucana];
        ceneTekst = new TextMesh[strana - prvaZakljucana];
        for (int p = 0; p < strana; p++)
        {
            // Each page sits at x 7p on the slider, so page 3 is at x 21.
            strane[p] = Objekat(ime + "Strana" + p, slider, 7f * p, 0).transform;
            for (int k = 0; k < poStrani; k++)
            {
                // Pen numbers continue across pages: slot k on page p is Pen(p*poStrani+k). With
                // 10 per page, page 1 starts at Pen10.
                olovke[p * poStrani + k] = Olovka(p * poStrani + k, strane[p], poStrani);
            }
            if (p >= prvaZakljucana)
            {
                // The lock sits at z -0.2, in front of its page's pens, and carries the page's
                // price text as a child.
                katanci[p - prvaZakljucana] = Objekat("Katanac" + ime + p, strane[p], 0, 0, -0.2f);
                ceneTekst[p - prvaZakljucana] = Tekst("Cena" + ime + p, katanci[p - prvaZakljucana].transform, 0, 0, cene[p - prvaZakljucana].ToString());
            }
        }
    }

    static AudioSource[] Zvuci(string ime, Transform roditelj, int broj)
    {
        AudioSource[] zvuci = new AudioSource[broj];
        for (int i = 0; i < broj; i++)
        {
            // Each sound gets its own child object named ime plus its index.
            zvuci[i] = Objekat(ime + i, roditelj, 0, 0).AddComponent<AudioSource>();
        }
        return zvuci;
    }

    public static GameObject NapraviStiker()
    {
        // The sticker sits at z -1, in front of the picture plane at z 0, and its collider is 2.05
        // units square.
        GameObject stiker = Objekat("Sticker", null, 0, 0, -1);
        stiker.AddComponent<BoxCollider>().size = new Vector3(2.05f, 2.05f, 0.1f);
        Objekat("SlikaStikera", stiker.transform, 0, 0).AddComponent<SpriteRenderer>();
        GameObject komande = Objekat("Komande", stiker.transform, 0, 0);
        // The close and rotate/scale buttons sit at opposite corners, at z -0.1, just in front of
        // the sticker.
        Dugme("CloseButton", komande.transform, -1.1f, 1.1f, 0.6f, 0.6f, -0.1f);
        Dugme("RotScaleButton", komande.transform, 1.1f, -1.1f, 0.6f, 0.6f, -0.1f);
        GameObject okvir = Objekat("Okvir", komande.transform, 0, 0);
        for (int i = 0; i < 4; i++)
        {
            Objekat("Okvir" + i, okvir.transform, 0, 0).transform.localScale = new Vector3(1.696f, i < 2 ? 41.257f : 40.225f, 1);
        }
        // The command buttons and the frame start hidden.
        komande.SetActive(false);
        StickerControl kontrola = stiker.AddComponent<StickerControl>();
        kontrola.comandButtons = komande;
        kontrola.whiteLine = okvir.transform;
        return stiker;
    }

    public static void Napravi()
    {
        // The HUD camera at x 100 sees everything placed around x 100. The paint camera at x 0
        // sees the picture. Both have an orthographicSize of 5.
        Camera hud = Objekat("HudCamera", null, 100, 0, -10).AddComponent<Camera>();
        hud.orthographicSize = 5;
        GameObject slikaKamera = Objekat("PaintCamera", null, 0, 0, -10);
        slikaKamera.tag = "GameController";
        Camera kamera = slikaKamera.AddComponent<Camera>();
        kamera.orthographicSize = 5;

        Objekat("CommunicationColoringPages", null, 0, 0).AddComponent<CommunicationColoringPages>();
        GameObject zvuci = Objekat("Sounds", null, 0, 0);
        // Seven audio sources, Zvuk0 to Zvuk6, go to SoundControl.
        zvuci.AddComponent<SoundControl>().zvuci = Zvuci("Zvuk", zvuci.transform, 7);
        ScreensControl ekrani = Objekat("ScreensControl", null, 0, 0).AddComponent<ScreensControl>();
        DialogsControl dijalozi = Objekat("DialogsControl", null, 0, 0).AddComponent<DialogsControl>();

        // Texts filled from the language file.
        xmlParserColoringPages xml = Objekat("xmlParserColoringPages", null, 0, 0).AddComponent<xmlParserColoringPages>();
        xml.ObicanFont = new Font("Obican");
        xml.ObicanFontMaterijal = new Material("Obican");
        xml.taiFont = new Font("Tai");
        xml.taiMaterijal = new Material("Tai");
        xml.istocnjackiFont = new Font("Istocnjacki");
        xml.istocnjackiMaterijal = new Material("Istocnjacki");

        // The library.
        GameObject biblioteka = Objekat("LibraryScreen", null, 0, 0);
        LibraryScreen library = biblioteka.AddComponent<LibraryScreen>();
        // The title is at y 4.3, near the top of the HUD camera's view, which spans y -5 to 5
        // around x 100.
        TextMesh naslov = Tekst("Naslov", biblioteka.transform, 100, 4.3f);
        GameObject levo = Objekat("LeviUgao", biblioteka.transform, 100, 0);
        levo.AddComponent<leftScreen>().mainCamera = hud;
        Dugme("BackButton", levo.transform, 0.9f, 4.2f, 1.2f, 1.0f);
        GameObject desno = Objekat("DesniUgao", biblioteka.transform, 100, 0);
        desno.AddComponent<rightScreen>().mainCamera = hud;
        Dugme("CoinsHolderDugme", desno.transform, -1.3f, 4.3f, 2f, 0.8f);
        ScrollRect skrol = Objekat("ScrollRect", biblioteka.transform, 0, 0).AddComponent<ScrollRect>();
        // Content is created with a RectTransform, because ScrollRect.content takes a
        // RectTransform and GetComponent must find one.
        GameObject sadrzaj = new GameObject("Content", typeof(RectTransform));
        sadrzaj.transform.parent = skrol.transform;
        skrol.content = sadrzaj.GetComponent<RectTransform>();

        // Pictures 0-3 free, 4-6 bought with coins, 7-8 premium, 9-11 unlocked by level.
        int[] cene = { 0, 0, 0, 0, 50, 100, 150, 0, 0, 100, 100, 100 };
        int[] nivoi = { 0, 0, 0, 0, 0, 0, 0, 0, 0, 3, 5, 8 };
        library.Slike = new LibraryScreen.PodesavanjeSlika[12];
        library.boxElement = new GameObject[12];
        for (int i = 0; i < 12; i++)
        {
            LibraryScreen.PodesavanjeSlika s = new LibraryScreen.PodesavanjeSlika();
            s.kljuc = i < 4 ? LibraryScreen.KljuceviSlike.besplatna : i < 7 ? LibraryScreen.KljuceviSlike.obicna
                : i < 9 ? LibraryScreen.KljuceviSlike.premium : LibraryScreen.KljuceviSlike.otkljucavaSe;
            // cene and nivoi share the picture index. For example, picture 5 is obicna with price
            // 100, and picture 10 is otkljucavaSe at level 5 with price 100.
            s.cenaSlike = cene[i];
            s.otkljucavaNaNivou = nivoi[i];
            library.Slike[i] = s;

            // Boxes form a grid four wide under Content, so they move together when scrolled.
            // Column i%4 is at x 94.75+3.5·col and row i/4 at y 2.2-2.5·row, so picture 6 sits at
            // (101.75, -0.3).
            GameObject box = Dugme("PaintsBoxes" + i, sadrzaj.transform, 94.75f + 3.5f * (i % 4), 2.2f - 2.5f * (i / 4), 3.2f, 2.3f);
            PodesiPaintBox podesi = box.AddComponent<PodesiPaintBox>();
            podesi.glavnaSlika = Objekat("Slika" + i, box.transform, 0, 0).AddComponent<SpriteRenderer>();
            podesi.katanacTekst = Tekst("Katanac" + i, box.transform, 0, -0.8f);
            // The lock and price texts start hidden. PodesiPaintBox gets both each TextMesh and
            // its object.
            podesi.katanac = Neaktivan(podesi.katanacTekst.gameObject);
            podesi.cenaTekst = Tekst("Cena" + i, box.transform, 0.9f, -0.8f);
            podesi.cena = Neaktivan(podesi.cenaTekst.gameObject);
            library.boxElement[i] = box;
        }
        library.HudCamera = hud;
        library.sliderHolder = sadrzaj.transform;
        library.rectScroll = skrol;
        library.screenControl = ekrani;
        library.xml = xml;

        // The paint screen: HUD around x 100, the picture around x 0.
        GameObject boja = Neaktivan(Objekat("PaintScreen", null, 0, 0));
        PaintScreen paint = boja.AddComponent<PaintScreen>();
        PaintControlLogic logika = Objekat("PaintControl", boja.transform, 0, 0).AddComponent<PaintControlLogic>();
        // The plane's collider is 8 by 6 at the origin. PaintControlLogic rejects hits on any
        // object not named PaintPlaneCol, so the name has to stay.
        GameObject ravan = Dugme("PaintPlaneCol", boja.transform, 0, 0, 8f, 6f);
        logika.slika = ravan.AddComponent<SpriteRenderer>();
        logika.paintScreen = paint;
        logika.HudCamera = hud;
        logika.paintCamera = kamera;
        paint.StickerContainer = Objekat("StickerContainer", boja.transform, 0, 0);
        // The background sits at z 1, behind the plane.
        paint.backGroundPart = Objekat("Pozadina", boja.transform, 0, 0, 1).AddComponent<SpriteRenderer>();
        paint.HudCamera = hud;
        paint.screenControl = ekrani;
        paint.paintControl = logika;
        paint.dialogCon = dijalozi;
        library.paintControl = logika;

        GameObject leva = Objekat("LevaKolona", boja.transform, 100, 0);
        leva.AddComponent<leftScreen>().mainCamera = hud;
        GameObject desna = Objekat("DesnaKolona", boja.transform, 100, 0);
        desna.AddComponent<rightScreen>().mainCamera = hud;
        Dugme("BackButton", leva.transform, 0.9f, 4.2f, 1f, 1f);
        Dugme("CoinsHolderDugme", desna.transform, -1.3f, 4.3f, 2f, 0.8f);
        GameObject muzika = Dugme("MusicButton", leva.transform, 0.9f, -0.6f, 1f, 1f);
        // Index 0 of musicOnOff is the on icon and index 1 the off icon.
        paint.musicOnOff = new GameObject[] { Objekat("MuzikaOn", muzika.transform, 0, 0), Objekat("MuzikaOff", muzika.transform, 0, 0) };
        // Tool buttons in the order SetActiveButton counts them; child 0 is the highlight.
        string[] alati = { "UndoButton", "ResetButton", "BucketButton", "BrushButton", "EraseButton", "ShareButton", "WatterColorButton", "PatternButton", "StickerButton" };
        float[] x = { 0.9f, 0.9f, -0.9f, -0.9f, -0.9f, 0.9f, -0.9f, -0.9f, -0.9f };
        float[] y = { 3.0f, 1.8f, 3.2f, 2.2f, -1.8f, 0.6f, 1.2f, 0.2f, -0.8f };
        paint.buttons = new GameObject[alati.Length];
        for (int i = 0; i < alati.Length; i++)
        {
            // The sign of x picks the parent: positive x goes to LevaKolona, negative x to
            // DesnaKolona. Each button's inactive child 0, "Aktivno", is its highlight.
            paint.buttons[i] = Dugme(alati[i], x[i] > 0 ? leva.transform : desna.transform, x[i], y[i], 1f, 0.9f);
            Neaktivan(Objekat("Aktivno", paint.buttons[i].transform, 0, 0));
        }

        GameObject footer = Objekat("Footer", boja.transform, 100, 0);
        paint.footer = footer.transform;
        // The arrows sit at z -1, in front of the palettes.
        Dugme("LeftArrowButton", footer.transform, -7.5f, -3.3f, 0.8f, 0.9f, -1);
        Dugme("RightArrowButton", footer.transform, 7.5f, -3.3f, 0.8f, 0.9f, -1);
        paint.HolderOlovke = Objekat("HolderOlovke", footer.transform, 0, -3.3f);
        paint.HolderCetke = Objekat("HolderCetke", footer.transform, 0, -3.3f);
        paint.HolderSprej = Objekat("HolderSprej", footer.transform, 0, -3.3f);
        paint.HolderPattern = Objekat("HolderPattern", footer.transform, 0, -3.3f);
        paint.HolderSticker = Objekat("HolderSticker", footer.transform, 0, -3.3f);
        int[] ceneBoja = { 100, 150, 150, 200, 200, 200 };
        TextMesh[] neKoristi;
        // Pens and sprays drop their price texts into neKoristi, while brushes, patterns and
        // stickers keep theirs. Each of the first three palettes has 100 swatches, with pages 4 to
        // 9 locked.
        Paleta("Olovke", paint.HolderOlovke.transform, 10, 10, 4, ceneBoja, out paint.HolderSlider, out paint.palletPen, out paint.pens, out paint.katanaciPen, out neKoristi);
        Paleta("Cetke", paint.HolderCetke.transform, 10, 10, 4, ceneBoja, out paint.CetkaSlider, out paint.palletCetke, out paint.cetke, out paint.katanaciBucket, out paint.paletaCetkiCeneTXT);
        Paleta("Sprej", paint.HolderSprej.transform, 10, 10, 4, ceneBoja, out paint.SprejSlider, out paint.sprejPallet, out paint.sprejevi, out paint.katanaciSpray, out neKoristi);
        Paleta("Pattern", paint.HolderPattern.transform, 3, 10, 1, new int[] { 100, 150 }, out paint.PatternSlider, out paint.patternPallet, out paint.patterns, out paint.katanaciPatterns, out paint.paletaPatternCeneTXT);
        // Stickers get 4 pages of 7, which is 28 swatches and 3 locks. With 7 per page the slots
        // run from x -3.15 to 1.05.
        Paleta("Sticker", paint.HolderSticker.transform, 4, 7, 1, new int[] { 100, 200, 300 }, out paint.StickerSlider, out paint.stickerPallet, out paint.stickers, out paint.katanaciStikeri, out paint.stickerCeneTXT);
        paint.penColors = new Color32[100];
        for (int i = 0; i < 100; i++)
        {
            // The row i/10 lowers red by 25. The column i%10 raises green by 28 and blue by 15
            // from 60. For example, pen 37 is (180, 196, 165). The extremes are red 30 and green
            // 252, so no value leaves the byte range.
            paint.penColors[i] = new Color32((byte)(255 - 25 * (i / 10)), (byte)(28 * (i % 10)), (byte)(60 + 15 * (i % 10)), 255);
        }
        GameObject navigacija = Objekat("Navigacija", footer.transform, 0, -4.176f);
        paint.nav = new GameObject[10];
        for (int j = 0; j < 10; j++)
        {
            // Ten dots sit 0.5 apart from x -2.25 to 2.25, each with child 0 Prazno and child 1
            // Puno.
            paint.nav[j] = Objekat("Nav" + j, navigacija.transform, -2.25f + 0.5f * j, 0);
            Objekat("Prazno", paint.nav[j].transform, 0, 0);
            Objekat("Puno", paint.nav[j].transform, 0, 0);
        }
        paint.katanacNaSve = Neaktivan(Objekat("KatanacNaSve", footer.transform, 0, -3.3f, -0.5f));
        paint.cenaPalete = Objekat("CenaPalete", paint.katanacNaSve.transform, 0, 0).AddComponent<Text>();
        paint.spritePattern = Objekat("PatternPrikaz", boja.transform, 100, 10, 5).AddComponent<SpriteRenderer>();
        // The same material object is kept in spritePatternMat, and PaintControlLogic reads
        // RepeatX and RepeatY from it.
        paint.spritePatternMat = new Material("Pattern");
        paint.spritePattern.material = paint.spritePatternMat;

        // Share and shop screens, the reset dialog.
        GameObject share = Neaktivan(Objekat("ShareScreen", null, 0, 0));
        TextMesh shareTekst = Tekst("ShareTekst", share.transform, 100, 4.3f);
        GameObject shop = Neaktivan(Objekat("ShopScreen", null, 0, 0));
        // The screen slots are library 0, paint 1, share 2 and shop 5. Slots 3 and 4 are left
        // null.
        ekrani.screens = new GameObject[] { biblioteka, boja, share, null, null, shop };
        GameObject resetDijalog = Neaktivan(Objekat("ResetDialog", null, 100, 0, -2));
        TextMesh pitanje = Tekst("ResetPitanjeTekst", resetDijalog.transform, 0, 1);
        TextMesh da = Tekst("DaTekst", Objekat("DaButton", resetDijalog.transform, -1.5f, -1).transform, 0, 0);
        TextMesh ne = Tekst("NeTekst", Objekat("NeButton", resetDijalog.transform, 1.5f, -1).transform, 0, 0);
        dijalozi.dialogs = new GameObject[] { resetDijalog };
        dijalozi.paintScreen = paint;
        // Texts are in the order title, share text, reset question, yes, no.
        xml.Tekstovi = new TextMesh[] { naslov, shareTekst, pitanje, da, ne };

        // The pet's speech bubbles.
        KontrolaBubbles bubbles = Objekat("KontrolaBubbles", null, -100, 0).AddComponent<KontrolaBubbles>();
        bubbles.bubbles = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            bubbles.bubbles[i] = Neaktivan(Objekat("Bubble" + i, bubbles.transform, 0, 2));
        }
        // Index 1 of the sleeper bubbles is null. The others sit with the speech bubbles at y 2.
        bubbles.bubblesZaSpavacu = new GameObject[] { Neaktivan(Objekat("SpavacBubble0", bubbles.transform, 0, 2)), null, Neaktivan(Objekat("SpavacBubble2", bubbles.transform, 0, 2)) };
        bubbles.slushanjeObjekat = Neaktivan(Objekat("Slusanje", bubbles.transform, 0, 0));
        GameObject ljubimac = Objekat("Ljubimac", bubbles.transform, 0, 0);
        bubbles.animacije = ljubimac.AddComponent<KontrolaAnimacija>();
        bubbles.animacije.animator = ljubimac.AddComponent<Animator>();
        GameObject zvukInterfejs = Objekat("KontrolaZvuka", bubbles.transform, 0, 0);
        bubbles.kontrolaZvuka = zvukInterfejs.AddComponent<KontrolaZvuka>();
        bubbles.kontrolaZvuka.zvuciInterface = Zvuci("ZvukInterfejs", zvukInterfejs.transform, 7);
        // The potion and video dialogs start hidden at x -100, off both cameras' usual areas.
        Neaktivan(Objekat("PotionsDijalog", null, -100, 0)).AddComponent<PotionsDijalog>();
        Neaktivan(Objekat("WatchVideoAwesome", null, -100, 0)).AddComponent<WatchVideoAwesome>();
    }
}
