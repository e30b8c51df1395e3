using System.Globalization;
using UnityEngine;
using Xunit;
using static Pomoc;

public class PaletaTests
{
    static Igrac Otvori(int novac = 0)
    {
        var g = Pokreni(false, ("Coins", novac));
        g.Komande("tap PaintsBoxes0", "wait 0.5");
        return g;
    }
    static PaintScreen PS => Na<PaintScreen>("PaintScreen");
    static bool Sam(string ime) => Host.FindAny(ime).activeSelf;
    static bool Puno(int i) => Host.FindAny("Nav" + i).transform.GetChild(1).gameObject.activeSelf;
    static string Cena => Aktivan("KatanacNaSve") ? Na<UnityEngine.UI.Text>("CenaPalete").text : null;
    static bool Svetli(string dugme) => Host.FindAny(dugme).transform.GetChild(0).gameObject.activeSelf;
    static bool Oznaka(GameObject pen) => pen.transform.GetChild(0).GetChild(1).gameObject.activeSelf;
    static bool Svira(int i) => Na<AudioSource>("Zvuk" + i).isPlaying;
    static void Desno(Igrac g, int n, string s = "Right") { for (int i = 0; i < n; i++) g.Komande("tap " + s + "ArrowButton"); g.Komande("wait 2"); }
    static string T(string pen) { var s = Na<Camera>("HudCamera").WorldToScreenPoint(GameObject.Find(pen).transform.position); return string.Format(CultureInfo.InvariantCulture, "{0} {1}", s.x, s.y); }
    static void Svajp(Igrac g, string od, string ka) => g.Komande("drag " + T(od) + " " + T(ka), "wait 2");
    static Color32 Piksel(Igrac g)
    {
        g.Komanda("tap PaintPlaneCol");
        var t = Na<SpriteRenderer>("PaintPlaneCol").sprite.texture;
        return t.GetPixels32()[t.height / 2 * t.width + t.width / 2];
    }
    static void Ponovo(Igrac g, params string[] k) { g.Komande(k); g.Komande("tap BackButton", "tap PaintsBoxes0", "wait 0.5"); }

    [Fact]
    public void ArrowsAndSwipesTurnColourPagesWithWrapDotsAndLocks()
    {
        var g = Otvori();
        g.Komande("tap LeftArrowButton");
        Assert.True(Puno(9)); Assert.False(Puno(0)); Assert.Equal("200", Cena);
        Desno(g, 1);
        Assert.True(Puno(0)); Assert.False(Puno(9)); Assert.Null(Cena);
        Svajp(g, "Pen9", "Pen0");
        Assert.True(Puno(1)); Assert.Null(Cena);
        Svajp(g, "Pen11", "Pen18");
        Assert.True(Puno(0)); Assert.False(Puno(1));
        Desno(g, 3);
        Assert.True(Puno(3)); Assert.Null(Cena);
        Svajp(g, "Pen39", "Pen30");
        Assert.True(Puno(4)); Assert.Equal("100", Cena);
    }

    [Fact]
    public void FreeColourPaintsAndHighlightsInAllToolsLockedPageIsBoughtOrFails()
    {
        var g = Otvori(150);
        Desno(g, 1);
        g.Komande("tap Pen12");
        Assert.True(Oznaka(PS.pens[12]) && Oznaka(PS.cetke[12]) && Oznaka(PS.sprejevi[12])); Assert.False(Oznaka(PS.cetke[6]));
        Assert.Equal(PS.penColors[12], Piksel(g));
        Desno(g, 3);
        g.Komande("tap Pen45");
        Assert.Equal(50, Novac()); Assert.True(PlayerPrefs.HasKey("PalletBPS4")); Assert.Null(Cena); Assert.False(Svira(5));
        Assert.False(Sam("KatanacCetke4") || Sam("KatanacOlovke4") || Sam("KatanacSprej4"));
        Desno(g, 1);
        g.Komande("tap Pen55");
        Assert.True(Svira(5)); Assert.False(PlayerPrefs.HasKey("PalletBPS5"));
        Assert.Equal(50, Novac()); Assert.True(Sam("KatanacCetke5")); Assert.Equal("150", Cena);
    }

    [Fact]
    public void PatternAndStickerPagesTurnAndAreBought()
    {
        var g = Otvori(250);
        g.Komande("tap PatternButton", "tap LeftArrowButton");
        Assert.True(Puno(2)); Assert.False(Aktivan("Nav3")); Assert.Equal("150", Cena);
        Desno(g, 1, "Left");
        g.Komande("tap Pen15");
        Assert.Equal(150, Novac()); Assert.True(PlayerPrefs.HasKey("Pattern1")); Assert.False(Sam("KatanacPattern1")); Assert.Null(Cena);
        g.Komande("tap StickerButton", "tap LeftArrowButton");
        Assert.True(Puno(3)); Assert.True(Aktivan("Nav3")); Assert.False(Aktivan("Nav4")); Assert.Equal("300", Cena);
        Desno(g, 2);
        g.Komande("tap Pen9");
        Assert.Equal(50, Novac()); Assert.True(PlayerPrefs.HasKey("Sticker1")); Assert.False(Sam("KatanacSticker1")); Assert.Null(Cena);
        Desno(g, 1);
        g.Komande("tap Pen16");
        Assert.True(Svira(5)); Assert.False(PlayerPrefs.HasKey("Sticker2")); Assert.Equal(50, Novac());
    }

    static void Muzika(bool on)
    {
        Assert.Equal(on, Sam("MuzikaOn")); Assert.Equal(!on, Sam("MuzikaOff")); Assert.Equal(on, Svira(4));
        Assert.Equal(on ? 1 : 2, PlayerPrefs.GetInt("MuzikaOn")); Assert.Equal(on ? 1 : 0, AudioListener.volume);
    }

    [Fact]
    public void MusicButtonTogglesMusicAndTheStateHoldsOnReopen()
    {
        var g = Otvori();
        Muzika(true);
        g.Komande("tap MusicButton");
        Muzika(false);
        Ponovo(g);
        Muzika(false);
        g.Komande("tap MusicButton");
        Muzika(true);
    }

    [Fact]
    public void PaintScreenReopensWithTheToolInUseAndWithBucketAfterShare()
    {
        var g = Otvori();
        foreach (var (alat, holder) in new[] { ("BrushButton", "HolderOlovke"), ("WatterColorButton", "HolderSprej"), ("PatternButton", "HolderPattern"), ("StickerButton", "HolderSticker"), ("BucketButton", "HolderCetke") })
        {
            Ponovo(g, "tap " + alat);
            Assert.True(Svetli(alat)); Assert.True(Aktivan(holder));
        }
        g.Komande("tap BrushButton", "tap ShareButton");
        Assert.True(Aktivan("ShareScreen"));
        new Igrac(Application.persistentDataPath, false).Komande("tap PaintsBoxes0", "wait 0.5");
        Assert.True(Svetli("BucketButton")); Assert.False(Svetli("BrushButton")); Assert.True(Aktivan("HolderCetke"));
    }

    [Fact]
    public void CoinsHolderOpensShopFlagAndLeaves()
    {
        Otvori().Komande("tap CoinsHolderDugme");
        Assert.True(Konstante.upaliShopIzBojanke); Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void LockPricesUsePageMinusFourAndPageMinusOne()
    {
        var g = Otvori();
        foreach (var c in new[] { null, null, null, "100", "150", "150", "200", "200", "200", null }) { g.Komande("tap RightArrowButton"); Assert.Equal(c, Cena); }
        g.Komande("tap PatternButton");
        foreach (var c in new[] { "100", "150", null }) { g.Komande("tap RightArrowButton"); Assert.Equal(c, Cena); }
        g.Komande("tap StickerButton");
        foreach (var c in new[] { "100", "200", "300", null }) { g.Komande("tap RightArrowButton"); Assert.Equal(c, Cena); }
    }

    [Fact]
    public void ColoursBelowFortyPatternsBelowTenStickersBelowSevenAreFree()
    {
        var g = Otvori();
        Desno(g, 3);
        g.Komande("tap Pen39");
        Assert.True(Oznaka(PS.cetke[39]));
        Desno(g, 1);
        g.Komande("tap Pen40");
        Assert.False(Oznaka(PS.cetke[40])); Assert.True(Oznaka(PS.cetke[39]));
        g.Komande("tap PatternButton", "tap Pen9");
        Assert.True(Oznaka(PS.patterns[9]));
        Desno(g, 1);
        g.Komande("tap Pen10");
        Assert.False(Oznaka(PS.patterns[10])); Assert.True(Oznaka(PS.patterns[9]));
        g.Komande("tap StickerButton", "tap Pen6");
        Assert.NotNull(GameObject.Find("Sticker1"));
        Desno(g, 1);
        g.Komande("tap Pen7");
        Assert.Null(GameObject.Find("Sticker2"));
    }

    [Fact]
    public void BoughtColourPageStaysBoughtAfterReload()
    {
        var g = Otvori(100);
        Desno(g, 4);
        Ponovo(g, "tap Pen41");
        Assert.Equal(0, Novac());
        Desno(g, 4);
        Assert.Null(Cena);
        g.Komande("tap Pen42");
        Assert.True(Oznaka(PS.cetke[42])); Assert.Equal(PS.penColors[42], Piksel(g)); Assert.Equal(0, Novac());
    }
}
