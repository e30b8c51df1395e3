using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine keeps static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Pomoc
{
    // A fresh player on a data folder of its own; the prefs are stored before the scene starts, as
    // if an earlier run had left them.
    public static Igrac Pokreni(bool editor = false, params (string kljuc, object vrednost)[] prefs)
    {
        string podaci = Path.Combine(Path.GetTempPath(), "coloring-test-" + Guid.NewGuid().ToString("N"));
        Host.Reset(podaci);
        foreach (var (kljuc, vrednost) in prefs)
        {
            if (vrednost is int broj)
            {
                PlayerPrefs.SetInt(kljuc, broj);
            }
            else
            {
                PlayerPrefs.SetString(kljuc, (string)vrednost);
            }
        }
        Konstante.upaliShopIzBojanke = false;
        return new Igrac(podaci, editor);
    }

    public static void Komande(this Igrac igrac, params string[] komande)
    {
        foreach (string k in komande)
        {
            igrac.Komanda(k);
        }
    }

    public static T Na<T>(string ime) where T : Component
    {
        return Host.FindAny(ime).GetComponent<T>();
    }

    public static bool Aktivan(string ime)
    {
        GameObject go = Host.FindAny(ime);
        return go != null && go.activeInHierarchy;
    }

    // A copy of the shipped Resources folder, for a test's own pictures and language files.
    public static string Resursi()
    {
        string res = Path.Combine(Path.GetTempPath(), "coloring-res-" + Guid.NewGuid().ToString("N"));
        string izvor = Path.Combine(AppContext.BaseDirectory, "Resources");
        foreach (string f in Directory.GetFiles(izvor, "*", SearchOption.AllDirectories))
        {
            string cilj = Path.Combine(res, Path.GetRelativePath(izvor, f));
            Directory.CreateDirectory(Path.GetDirectoryName(cilj));
            File.Copy(f, cilj);
        }
        return res;
    }

    public static int Novac()
    {
        return PlayerPrefs.GetInt("Coins", 0);
    }
}
