using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class PaintTests
{
    static readonly Color32 Bela = new Color32(255, 255, 255, 255), Crna = new Color32(0, 0, 0, 255);

    static void Pisi(string putanja, int w, int h, Func<int, int, Color32> boja)
    {
        Texture2D t = new Texture2D(w, h);
        Color32[] p = new Color32[w * h];
        for (int i = 0; i < p.Length; i++) p[i] = boja(i % w, i / w);
        t.SetPixels32(p);
        File.WriteAllBytes(putanja, t.EncodeToPNG());
    }

    // Picture 0 becomes black lines on white: a line at x 40 and, left of it, a diagonal x + y = 30
    // that closes a triangle only for 4-connected fills. Pattern 0 is a red and blue 2x2 checker.
    static Igrac Otvori()
    {
        string res = Pomoc.Resursi();
        Pisi(res + "/ResourcesColoring/Slike/0.png", 80, 60, (x, y) => x == 40 || (x < 40 && x + y == 30) ? Crna : Bela);
        Pisi(res + "/ResourcesColoring/Paterni/0.png", 2, 2, (x, y) => new Color32((byte)(x == y ? 255 : 0), 0, (byte)(x == y ? 0 : 255), 255));
        Igrac igrac = new Igrac(res + "-data", false, res);
        igrac.Komande("tap PaintsBoxes0", "wait 0.5");
        return igrac;
    }

    static string Tacka(int x, int y)
    {
        Vector3 s = Pomoc.Na<Camera>("PaintCamera").WorldToScreenPoint(new Vector3(-4 + (x + 0.5f) * 0.1f, -3 + (y + 0.5f) * 0.1f, 0));
        return string.Format(CultureInfo.InvariantCulture, "{0} {1}", s.x, s.y);
    }

    static string Tap(int x, int y) => "tap " + Tacka(x, y);
    static string Drag(int x1, int y1, int x2, int y2) => "drag " + Tacka(x1, y1) + " " + Tacka(x2, y2);
    static Color32 P(int x, int y) => Pomoc.Na<SpriteRenderer>("PaintPlaneCol").sprite.texture.GetPixels32()[y * 80 + x];
    static Color32 Boja(int i) => Pomoc.Na<PaintScreen>("PaintScreen").penColors[i];

    [Fact]
    public void BucketFillsTheTouchedRegionUpToTheLines()
    {
        Igrac igrac = Otvori();
        igrac.Komande("tap BucketButton", "tap Pen12", Tap(60, 30));
        Assert.Equal(Boja(12), P(60, 30));
        Assert.Equal(Boja(12), P(79, 0));
        Assert.Equal(Crna, P(40, 30));
        Assert.Equal(Bela, P(20, 20));
        igrac.Komande("tap Pen13", Tap(20, 20));
        Assert.Equal(Boja(13), P(20, 20));
        Assert.Equal(Boja(12), P(60, 30));
    }

    [Fact]
    public void BrushDrawsRoundStrokesAndWaterColourIsTranslucent()
    {
        Igrac igrac = Otvori();
        igrac.Komande("tap BrushButton", "tap Pen12", Drag(50, 10, 70, 10));
        Assert.Equal(Boja(12), P(55, 10));
        Assert.Equal(Boja(12), P(60, 12));
        Assert.Equal(Bela, P(60, 13));
        igrac.Komande("tap WatterColorButton", "tap Pen13", Drag(60, 5, 60, 15));
        Color32 a = Boja(12), b = Boja(13), c = P(60, 10), d = P(60, 5);
        Assert.Equal((a.r + b.r + 1) / 2, c.r);
        Assert.Equal((a.g + b.g + 1) / 2, c.g);
        Assert.Equal((255 + b.g + 1) / 2, d.g);
    }

    [Fact]
    public void PatternFillsTheRegionWithTheTiledPattern()
    {
        Igrac igrac = Otvori();
        igrac.Komande("tap PatternButton", "tap Pen0", Tap(60, 30));
        // RepeatX 7 and RepeatY 6 tile the 2x2 pattern over 80x60: x 60 and y 30 fall on its cell (0, 0).
        Assert.Equal(new Color32(255, 0, 0, 255), P(60, 30));
        Assert.Equal(new Color32(0, 0, 255, 255), P(66, 30));
        Assert.Equal(Bela, P(20, 20));
    }

    [Fact]
    public void EraserBringsBackTheOriginalAndAPenReturnsToTheEarlierTool()
    {
        Igrac igrac = Otvori();
        igrac.Komande("tap BucketButton", "tap Pen12", Tap(60, 30), Tap(20, 40), "tap EraseButton", Drag(30, 40, 50, 40));
        Assert.Equal(Bela, P(45, 40));
        Assert.Equal(Crna, P(40, 40));
        Assert.Equal(Boja(12), P(60, 30));
        Assert.True(Host.FindAny("EraseButton").transform.GetChild(0).gameObject.activeSelf);
        igrac.Komande("tap Pen13", Tap(45, 40));
        Assert.True(Host.FindAny("BucketButton").transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(Boja(13), P(45, 40));
    }

    [Fact]
    public void UndoTakesBackOneStepAtATimeUntilNothingIsLeft()
    {
        Igrac igrac = Otvori();
        igrac.Komande("tap BucketButton", "tap Pen12", Tap(60, 30), "tap BrushButton", Drag(10, 50, 30, 50), "tap UndoButton");
        Assert.Equal(Bela, P(20, 50));
        Assert.Equal(Boja(12), P(60, 30));
        igrac.Komande("tap UndoButton");
        Assert.Equal(Bela, P(60, 30));
        igrac.Komande("tap UndoButton");
        Assert.Equal(Bela, P(60, 30));
        Assert.Equal(Crna, P(40, 30));
    }

    [Fact]
    public void ResetDialogResetsOnYesKeepsThePaintOnNoAndBlocksPainting()
    {
        Igrac igrac = Otvori();
        igrac.Komande("tap BucketButton", "tap Pen12", Tap(60, 30), "tap ResetButton");
        Assert.True(Pomoc.Aktivan("ResetDialog"));
        igrac.Komande(Tap(20, 20), "send DialogsControl ZatvoriDijalog");
        Assert.Equal(Bela, P(20, 20));
        Assert.False(Pomoc.Aktivan("ResetDialog"));
        Assert.Equal(Boja(12), P(60, 30));
        igrac.Komande("tap ResetButton", "send DialogsControl PotvrdiReset");
        Assert.Equal(Bela, P(60, 30));
        Assert.Equal(Crna, P(40, 30));
        Assert.False(Pomoc.Aktivan("ResetDialog"));
    }

    [Fact]
    public void SaveWritesThePictureAndTheLibraryAndPaintScreenContinueFromIt()
    {
        Igrac igrac = Otvori();
        igrac.Komande("tap BucketButton", "tap Pen12", Tap(60, 30), "tap ResetButton", "key Escape");
        Assert.False(PlayerPrefs.HasKey("progres0"));
        igrac.Komande("send DialogsControl ZatvoriDijalog", "key Escape");
        Assert.True(PlayerPrefs.HasKey("progres0"));
        Texture2D t = new Texture2D(2, 2);
        t.LoadImage(File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "progres0.png")));
        Assert.Equal(Boja(12), t.GetPixels32()[30 * 80 + 60]);
        Assert.True(Pomoc.Aktivan("LibraryScreen"));
        Assert.Equal("progres0", Pomoc.Na<SpriteRenderer>("Slika0").sprite.name);
        igrac.Komande("tap PaintsBoxes0", "wait 0.5");
        Assert.Equal(Boja(12), P(60, 30));
        Assert.Equal(Crna, P(40, 30));
    }

    [Fact]
    public void ShareWritesThePictureAndShowsTheShareScreen()
    {
        Igrac igrac = Otvori();
        igrac.Komande("tap BucketButton", "tap Pen12", Tap(60, 30), "tap ShareButton");
        Texture2D t = new Texture2D(2, 2);
        t.LoadImage(File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "share.png")));
        Assert.Equal(Boja(12), t.GetPixels32()[30 * 80 + 60]);
        Assert.True(Pomoc.Aktivan("ShareScreen"));
        Assert.False(Pomoc.Aktivan("PaintScreen"));
    }

    [Fact]
    public void FillRulesDiagonalGapsSameColourStickerModeAndStickers()
    {
        Igrac igrac = Otvori();
        igrac.Komande("tap BucketButton", "tap Pen12", Tap(5, 5));
        Assert.Equal(Boja(12), P(5, 5));
        Assert.Equal(Bela, P(20, 20));
        igrac.Komande(Tap(6, 6), "tap UndoButton");
        Assert.Equal(Bela, P(5, 5));
        igrac.Komande("tap StickerButton", Tap(60, 30));
        Assert.Equal(Bela, P(60, 30));
        // A sticker lies over the picture's centre: touching it paints nothing under it.
        igrac.Komande("tap Pen2", "tap BucketButton", Tap(45, 30));
        Assert.Equal(Bela, P(45, 30));
    }
}
