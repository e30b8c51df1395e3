using UnityEngine;
using Xunit;

public class LibraryTests
{
    static Igrac P(params (string, object)[] p) => Pomoc.Pokreni(false, p);
    static bool A(string n) => Pomoc.Aktivan(n);
    static bool Playing(string n) => Pomoc.Na<AudioSource>(n).isPlaying;
    static bool Key(int i) => PlayerPrefs.HasKey("unlocked" + i);
    static void Box(int i, bool lok, bool cena, string t = null)
    {
        Assert.Equal(lok, A("Katanac" + i));
        Assert.Equal(cena, A("Cena" + i));
        if (t != null) Assert.Equal(t, Pomoc.Na<TextMesh>((lok ? "Katanac" : "Cena") + i).text);
    }
    static void Opened(int i, int coins)
    {
        Assert.True(A("PaintScreen"));
        Assert.False(A("LibraryScreen"));
        Assert.Equal(i, ScreensControl.textureNum);
        Assert.True(Playing("Zvuk6"));
        Assert.Equal(coins, Pomoc.Novac());
        Assert.False(Host.QuitRequested);
    }
    static void Refused(int i, int coins, bool quit)
    {
        Assert.False(A("PaintScreen"));
        Assert.True(Playing("Zvuk5"));
        Assert.Equal(coins, Pomoc.Novac());
        Assert.False(Key(i));
        Assert.Equal(quit, Host.QuitRequested);
        Assert.Equal(quit, Konstante.upaliShopIzBojanke);
    }

    [Fact]
    public void EveryBoxShowsOpenPriceOrLevelLockAtStart()
    {
        P();
        for (int i = 0; i < 4; i++) Box(i, false, false);
        Box(4, false, true, "50"); Box(5, false, true, "100"); Box(6, false, true, "150");
        Box(9, true, false, "Level 3"); Box(10, true, false, "Level 5"); Box(11, true, false, "Level 8");
        Assert.Equal("3", Pomoc.Na<SpriteRenderer>("Slika3").sprite.name);
    }

    [Fact]
    public void TapOnFreePictureOpensPaintScreenOnIt()
    {
        Pomoc.Pokreni(true).Komande("tap PaintsBoxes2", "wait 0.5");
        Opened(2, 0);
        Assert.NotNull(Pomoc.Na<SpriteRenderer>("PaintPlaneCol").sprite);
    }

    [Fact]
    public void OrdinaryPictureIsPaidOnceThenOpensFreeAfterRestart()
    {
        P(("Coins", 120)).Komande("tap PaintsBoxes5");
        Opened(5, 20);
        Assert.True(Key(5));
        Igrac g = new Igrac(Application.persistentDataPath, false);
        Box(5, false, false);
        g.Komande("tap PaintsBoxes5");
        Opened(5, 20);
    }

    [Fact]
    public void TooFewCoinsTakesNothingAndLeavesForTheShop()
    {
        P(("Coins", 40)).Komande("tap PaintsBoxes4");
        Refused(4, 40, true);
    }

    [Fact]
    public void PremiumPictureWithoutFullGameShowsTheShop()
    {
        P(("Coins", 500)).Komande("tap PaintsBoxes7");
        Assert.True(A("ShopScreen"));
        Refused(7, 500, false);
    }

    [Fact]
    public void LevelLockedPictureOpensNothingBelowItsLevelAndIsBoughtAbove()
    {
        Igrac g = P(("TrenutniLevel", 4), ("Coins", 500));
        g.Komande("tap PaintsBoxes10");
        Refused(10, 500, false);
        Assert.True(A("LibraryScreen"));
        g.Komande("tap PaintsBoxes9");
        Opened(9, 400);
        Assert.True(Key(9));
    }

    [Fact]
    public void CoinsBackAndEscapeLeaveTheColoringPages()
    {
        foreach (var (k, shop) in new[] { ("tap CoinsHolderDugme", true), ("tap BackButton", false), ("key Escape", false) })
        {
            P().Komande(k);
            Assert.True(Host.QuitRequested, k);
            Assert.Equal(shop, Konstante.upaliShopIzBojanke);
            Assert.Equal(k == "tap BackButton", Playing("Zvuk0"));
        }
    }

    [Fact]
    public void UnlockedKeyWinsOverEveryCategory()
    {
        foreach (int i in new[] { 6, 8, 11 })
        {
            Igrac g = P(("unlocked" + i, "sss"));
            Box(i, false, false);
            g.Komande("tap PaintsBoxes" + i);
            Opened(i, 0);
        }
    }

    [Fact]
    public void PremiumPictureWithFullGameOpensFreeAndStaysUnlocked()
    {
        P(("KupioIgru", "da"), ("Coins", 30)).Komande("tap PaintsBoxes8");
        Opened(8, 30);
        Assert.True(Key(8));
    }

    [Fact]
    public void LevelEqualToRequiredOpensPurchaseOneBelowDoesNot()
    {
        P(("TrenutniLevel", 7), ("Coins", 100)).Komande("tap PaintsBoxes11");
        Box(11, true, false, "Level 8");
        Box(10, false, true, "100");
        Refused(11, 100, false);
        P(("TrenutniLevel", 8), ("Coins", 99)).Komande("tap PaintsBoxes11");
        Refused(11, 99, true);
        Igrac g = P(("TrenutniLevel", 8), ("Coins", 100));
        Box(11, false, true, "100");
        g.Komande("tap PaintsBoxes11");
        Opened(11, 0);
    }

    [Fact]
    public void DragOverBoxOrOpenDialogOpensNothing()
    {
        Igrac g = P();
        g.Komande("drag 262 518 262 480");
        Assert.False(A("PaintScreen"));
        g.Komande("send DialogsControl EnableDialog 0", "tap PaintsBoxes0", "key Escape");
        Assert.False(A("PaintScreen"));
        Assert.False(Host.QuitRequested);
    }
}
