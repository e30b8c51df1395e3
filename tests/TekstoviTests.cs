/*
 * xUnit tests that drive a Unity scene by object name through the Pomoc and Host helpers and
 * commands sent with Igrac.Komande. They check localized texts, sizes and fonts, the rules for
 * which speech bubble shows, and edge anchors that move with screen size. Jezik writes language
 * XML files into a resources copy, resets Host and starts Igrac with that language. Bubbles clears
 * two static flags and sets the pet listening before each bubble test.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TekstoviTests
{
    /// <summary>
    /// The order matches the text and size arrays in the tests, so index 2 is always the reset
    /// question.
    /// </summary>
    static readonly string[] N = { "Naslov", "ShareTekst", "ResetPitanjeTekst", "DaTekst", "NeTekst" };
    static TextMesh T(string n) => Pomoc.Na<TextMesh>(n);
    static GameObject O(string n) => Host.FindAny(n);
    static AudioSource Zvuk => Pomoc.Na<AudioSource>("ZvukInterfejs6");
    static bool Slusa => Pomoc.Na<Animator>("Ljubimac").GetBool("slusa");
    /// <summary>
    /// Gives the active bubbles' names joined by commas, in this fixed order, or an empty string
    /// when none is active.
    /// </summary>
    static string Vidljivi() => string.Join(",", new[] { "Bubble0", "Bubble1", "Bubble2", "SpavacBubble0", "SpavacBubble2" }.Where(Pomoc.Aktivan));
    /// <summary>
    /// Size s is checked as a uniform local scale, and both the TextMesh font and the renderer
    /// material must carry the font's name.
    /// </summary>
    static void Tekst(string n, string t, float s, string font)
    {
        Assert.Equal(t, T(n).text);
        Assert.Equal(new Vector3(s, s, s), O(n).transform.localScale);
        Assert.Equal(font, T(n).font.name);
        Assert.Equal(font, O(n).GetComponent<Renderer>().material.name);
    }
    /// <summary>
    /// Passes when the position is within 1e-3 of the target, with y and z defaulting to zero; the
    /// name serves as the failure message.
    /// </summary>
    static void X(string n, float x, float y = 0, float z = 0) => Assert.True(Vector3.Distance(new Vector3(x, y, z), O(n).transform.position) < 1e-3f, n);
    // Starts on a copy of the shipped resources plus a file per language with texts t, sizes s.
    static Igrac Jezik(string[] t, string[] s, params string[] jezici)
    {
        string res = Pomoc.Resursi();
        int[] k = { 49, 64, 57, 26, 28 };
        // Each file has entries 0 to 64, and k places t[i] at entry k[i]. For example entry 57
        // gives IndexOf 2, so it takes t[2] with size s[2], or "1" when s is null. Entries not in
        // k get an empty text of size 1.
        foreach (string j in jezici)
            File.WriteAllText(Path.Combine(res, "Lokalizacija", "MiniIgrice", j + ".xml"), "<T>" + string.Concat(Enumerable.Range(0, 65)
                .Select(i => Array.IndexOf(k, i)).Select(i => i < 0 ? "<t s=\"1\"/>" : $"<t s=\"{s?[i] ?? "1"}\">{t[i]}</t>")) + "</T>");
        string d = res + "-data";
        Host.Reset(d, res);
        // The first language is stored before Igrac is built, so it is the one loaded at start.
        PlayerPrefs.SetString("jezik", jezici[0]);
        return new Igrac(d, false, res);
    }
    static Igrac Bubbles()
    {
        // These static flags outlive a single test, so they are cleared to keep earlier tests from
        // affecting this one.
        PotionsDijalog.prikazanEkran = WatchVideoAwesome.prikazanVideoAwesome = false;
        Igrac g = Pomoc.Pokreni();
        // Listening starts true so the tests can see whether UpaliBubble clears it.
        Pomoc.Na<Animator>("Ljubimac").SetBool("slusa", true);
        return g;
    }

    // Sizes are written with a decimal point, also where the device writes a comma.
    [Theory]
    [InlineData("en-US")]
    [InlineData("de-DE")]
    public void EnglishTextsAndSizesShowAtStart(string kultura)
    {
        CultureInfo pre = CultureInfo.CurrentCulture;
        // The culture is swapped to check that sizes parse under a comma decimal culture, and it
        // is restored in finally.
        CultureInfo.CurrentCulture = new CultureInfo(kultura);
        try
        {
            Pomoc.Pokreni().Komande("show Naslov", "show ResetDialog");
            string[] t = { "Coloring Pages", "Share", "Do you want to start over?", "Yes", "No" };
            for (int i = 0; i < 5; i++) Tekst(N[i], t[i], i == 2 ? 0.8f : 1, "Obican");
            // Entry 57 is the reset question's size, the 0.8 checked above.
            Assert.Equal(0.8f, Pomoc.Na<xmlParserColoringPages>("xmlParserColoringPages").VratiMiVelicinu(57));
        }
        finally { CultureInfo.CurrentCulture = pre; }
    }

    [Fact]
    public void ChosenLanguageChangesTextsSizesAndFonts()
    {
        string[] t = { "Coloriages", "Partager", "Recommencer ?", "Oui", "Non" };
        Jezik(t, new[] { "1.2", "0.9", "0.6", "1", "1.5" }, "Francuski").Komande("show Naslov");
        float[] s = { 1.2f, 0.9f, 0.6f, 1, 1.5f };
        for (int i = 0; i < 5; i++) Tekst(N[i], t[i], s[i], "Obican");
    }

    [Fact]
    public void ArabicTextIsShapedAndReversed()
    {
        // DaTekst and NeTekst take t[3] and t[4]. The two-letter word becomes one ligature, and
        // the three-letter word's contextual forms appear in reverse order.
        Jezik(new[] { "نعم", "لا", "", "لا", "نعم" }, null, "Arapski");
        Assert.Equal("\uFEFB", T("DaTekst").text);
        Assert.Equal("\uFEE2\uFECC\uFEE7", T("NeTekst").text);
    }

    [Fact]
    public void ThaiGetsThaiFontEasternLanguagesTheEasternOneOthersTheOrdinary()
    {
        string[] e = { "Ruski", "Arapski", "Kineski", "Japanski", "Koreanski", "Vijetnamski" };
        Igrac g = Jezik(new[] { "A", "B", "C", "D", "E" }, null, e.Concat(new[] { "Tajlandski", "Srpski" }).ToArray());
        // Kineski and Tajlandski repeat after Srpski to check that switching back reapplies the
        // font.
        foreach (var (j, f) in e.Select(j => (j, "Istocnjacki")).Concat(new[] { ("Tajlandski", "Tai"), ("Srpski", "Obican"), ("Kineski", "Istocnjacki"), ("Tajlandski", "Tai") }))
        {
            PlayerPrefs.SetString("jezik", j);
            g.Komande("send xmlParserColoringPages PromeniJezik");
            Tekst("NeTekst", "E", 1, f);
        }
    }

    [Fact]
    public void BubbleShowsAloneEndsListeningAndPlaysSound()
    {
        Igrac g = Bubbles();
        // One bubble from each set is pre-activated so the test shows that UpaliBubble hides the
        // others.
        O("Bubble0").SetActive(true);
        O("SpavacBubble2").SetActive(true);
        g.Komande("send KontrolaBubbles UpaliBubble 1");
        Assert.Equal("Bubble1", Vidljivi());
        Assert.False(Slusa);
        Assert.True(Zvuk.isPlaying);
        g.Komande("send KontrolaBubbles UgasiSveBubbles");
        Assert.Equal("", Vidljivi());
    }

    [Fact]
    public void SleepBubbleShowsAloneAndEmptySlotShowsNothing()
    {
        Igrac g = Bubbles();
        g.Komande("send KontrolaBubbles UpaliBubble 0", "send KontrolaBubbles UpaliBubbleZaSpavacu 2");
        Assert.Equal("SpavacBubble2", Vidljivi());
        // The sound is stopped first, so isPlaying after an empty slot proves that the call played
        // it again.
        Zvuk.Stop();
        g.Komande("send KontrolaBubbles UpaliBubbleZaSpavacu 1");
        Assert.Equal("", Vidljivi());
        Assert.True(Zvuk.isPlaying);
        g.Komande("send KontrolaBubbles UpaliBubbleZaSpavacu 0");
        Assert.Equal("SpavacBubble0", Vidljivi());
        g.Komande("send KontrolaBubbles UgasiSveBubblesZaSpavacu");
        Assert.Equal("", Vidljivi());
    }

    [Fact]
    public void PotionsVideoOfferOrListeningEachKeepBubblesHidden()
    {
        Igrac g = Bubbles();
        // Each object blocks the bubble in turn, with no sound and no end to listening, and it is
        // deactivated before the next.
        foreach (string b in new[] { "PotionsDijalog", "WatchVideoAwesome", "Slusanje" })
        {
            O("Bubble0").SetActive(true);
            O("SpavacBubble0").SetActive(true);
            Zvuk.Stop();
            O(b).SetActive(true);
            g.Komande("send KontrolaBubbles UpaliBubble 1");
            Assert.Equal("", Vidljivi());
            Assert.False(Zvuk.isPlaying);
            Assert.True(Slusa);
            O(b).SetActive(false);
        }
        // With every blocker inactive, the bubble shows again.
        g.Komande("send KontrolaBubbles UpaliBubble 2");
        Assert.Equal("Bubble2", Vidljivi());
    }

    [Fact]
    public void EdgeAnchorsMoveToScreenEdgesKeepingHeightAndDepth()
    {
        Igrac g = Pomoc.Pokreni();
        X("LeviUgao", 100 - 80f / 9);
        X("DesniUgao", 100 + 80f / 9);
        Host.SetScreen(1024, 768);
        g.Komande("tap PaintsBoxes0");
        X("LevaKolona", 100 - 20f / 3);
        X("DesnaKolona", 100 + 20f / 3);
        GameObject o = O("DesnaKolona");
        o.transform.position = new Vector3(0, 1.5f, -2);
        // The screen changes while the object is inactive. Reactivating it moves it to the new
        // edge, yet keeps the y and z set above.
        o.SetActive(false);
        Host.SetScreen(800, 800);
        o.SetActive(true);
        X("DesnaKolona", 105, 1.5f, -2);
    }
}
