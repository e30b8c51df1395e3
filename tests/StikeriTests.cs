using System.Globalization;
using UnityEngine;
using Xunit;
using static Pomoc;

public class StikeriTests
{
    static Vector2 Ekran(float x, float y) { var s = Na<Camera>("PaintCamera").WorldToScreenPoint(new Vector3(x, y, 0)); return new Vector2(s.x, s.y); }
    static string P(float x, float y) { var s = Ekran(x, y); return string.Format(CultureInfo.InvariantCulture, "{0} {1}", s.x, s.y); }
    static void Drag(Igrac g, float x1, float y1, float x2, float y2) => g.Komande("drag " + P(x1, y1) + " " + P(x2, y2));
    static Transform S(int n) => GameObject.Find("Sticker" + n)?.transform;
    static bool Dugmad(int n) => S(n).GetChild(1).gameObject.activeSelf;
    static Vector3 Kolajder(int n) => S(n).GetComponent<BoxCollider>().size;
    static void Blizu(float a, float b) => Assert.InRange(a, b - 0.01f, b + 0.01f);
    static void Mesto(int n, float x, float y, float z) { var p = S(n).position; Blizu(p.x, x); Blizu(p.y, y); Blizu(p.z, z); }
    static Igrac Stiker(bool editor, params string[] k)
    {
        var g = Pokreni(editor);
        g.Komande("tap PaintsBoxes0", "wait 0.5", "tap StickerButton", "tap Pen2");
        g.Komande(k);
        return g;
    }

    [Fact]
    public void StickerPenPlacesNewStickerAtCentreInFrontOfEarlierOnes()
    {
        Stiker(false, "tap Pen5");
        Mesto(1, 0, 0, -1.1f); Mesto(2, 0, 0, -1.2f);
        Assert.Equal("5", S(2).GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Dugmad(2)); Assert.Same(Host.FindAny("StickerContainer").transform, S(2).parent);
        Assert.NotNull(GameObject.Find("CloseButton2")); Assert.NotNull(GameObject.Find("RotScaleButton2"));
    }

    // Touches on a phone, the mouse in the editor; only the phone pinches.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TouchOrMouseMovesScalesTurnsPinchesDeselectsAndDeletes(bool editor)
    {
        var g = Stiker(editor);
        Drag(g, 0, 0, 2, 1);
        Mesto(1, 2, 1, -1.1f); Assert.True(Dugmad(1));
        Drag(g, 3.1f, -0.1f, 2, -2.111f);
        Blizu(S(1).localScale.x, 2); Blizu(S(1).eulerAngles.z, 315);
        if (!editor)
        {
            Blizu(GameObject.Find("CloseButton1").transform.localScale.x, 0.8f);
            g.Komande("pinch " + P(1.5f, 1) + " " + P(2.5f, 1) + " " + P(1.5f, 1) + " " + P(1.5f, 2.5f));
            Blizu(S(1).localScale.x, 3); Mesto(1, 2, 1, -1.1f); Blizu(S(1).eulerAngles.z, 45);
        }
        g.Komande("tap " + P(-3, -2));
        Assert.False(Dugmad(1)); Assert.Equal(new Vector3(0.7f, 0.6f, 0.1f), Kolajder(1));
        g.Komande("tap Sticker1");
        Assert.True(Dugmad(1));
        g.Komande("tap CloseButton1");
        Assert.Null(S(1));
    }

    // The handle measures from the sticker's centre on the page, also when its container is moved.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void HandleScalesAndTurnsAroundTheStickerInAMovedContainer(bool editor)
    {
        var g = Stiker(editor);
        Host.FindAny("StickerContainer").transform.position = new Vector3(1, 1, 0);
        Drag(g, 2.1f, -0.1f, 3.2f, -1.2f);
        Mesto(1, 1, 1, -1.1f); Blizu(S(1).localScale.x, 2); Blizu(S(1).eulerAngles.z, 0);
    }

    [Fact]
    public void SecondFingerDuringADragPinchesWhereTheStickerWasDragged()
    {
        Stiker(false);
        Touch T(int f, TouchPhase faza, float x, float y) => new Touch { fingerId = f, phase = faza, position = Ekran(x, y) };
        Host.SetTouches(T(0, TouchPhase.Began, 0, 0)); Host.Frame();
        Host.SetTouches(T(0, TouchPhase.Moved, 2, 1)); Host.Frame();
        Host.SetTouches(T(0, TouchPhase.Moved, 2, 1), T(1, TouchPhase.Began, 3, 1)); Host.Frame();
        Host.SetTouches(T(0, TouchPhase.Moved, 2, 1), T(1, TouchPhase.Moved, 4, 1)); Host.Frame();
        Mesto(1, 2, 1, -1.1f);
    }

    [Fact]
    public void TouchingStickerSwitchesPaintScreenToStickerMode()
    {
        var g = Stiker(false, "tap BucketButton");
        Assert.False(Aktivan("HolderSticker"));
        g.Komande("tap Sticker1");
        Assert.True(Host.FindAny("StickerButton").transform.GetChild(0).gameObject.activeSelf);
        Assert.False(Host.FindAny("BucketButton").transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Aktivan("HolderSticker")); Assert.False(Aktivan("HolderCetke"));
    }

    [Fact]
    public void StickersAreSavedWithThePictureAndRestored()
    {
        var g = Stiker(false, "tap Pen5");
        Drag(g, 0, 0, 2, 1);
        g.Komande("tap BackButton", "tap PaintsBoxes0", "wait 0.5");
        Assert.Equal(2, Host.FindAny("StickerContainer").transform.childCount);
        Mesto(1, 0, 0, -1.1f); Mesto(2, 2, 1, -1.2f);
        Assert.Equal("2", S(1).GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("5", S(2).GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(Dugmad(1) || Dugmad(2));
    }

    [Fact]
    public void ScaleIsClampedBetweenOneAndFour()
    {
        var g = Stiker(false);
        Drag(g, 1.1f, -1.1f, 5, -5);
        Blizu(S(1).localScale.x, 4);
        Drag(g, 4.4f, -4.4f, 0.2f, -0.2f);
        Blizu(S(1).localScale.x, 1);
    }

    [Fact]
    public void ReleaseOnAnotherObjectThanThePressDoesNothing()
    {
        var g = Stiker(false);
        Drag(g, -1.1f, 1.1f, -3, -2);
        Assert.NotNull(S(1)); Assert.True(Dugmad(1));
        Drag(g, -3, -2, 0, 0);
        Assert.False(Dugmad(1)); Assert.Equal(new Vector3(2.05f, 2.05f, 0.1f), Kolajder(1));
    }
}
