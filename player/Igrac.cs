// The host program: builds the scene, runs the frames and turns typed commands into touches, clicks
// and key presses, as Unity and the device do for the game.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class Igrac
{
    readonly bool editor;

    /// <summary>
    /// The order matters: Host.Reset clears the host and points it at the data and resource
    /// folders, then the editor flag, the sticker prefab and the scene builder are registered
    /// before LoadScene asks for the scene by that same name. One Frame at the end lets the scene's
    /// scripts start before any command runs.
    /// </summary>
    public Igrac(string podaci, bool editor, string resursi = null)
    {
        this.editor = editor;
        Host.Reset(podaci, resursi);
        Host.Editor = editor;
        Host.RegisterPrefab("ResourcesColoring/Sticker", Scena.NapraviStiker());
        Host.RegisterScene(Scena.Ime, Scena.Napravi);
        Host.LoadScene(Scena.Ime);
        Host.Frame();
    }

    public static int Main(string[] args)
    {
        bool editor = args.Contains("--editor");
        int i = Array.IndexOf(args, "--data");
        // The data folder is the argument after "--data". When that flag is absent, or is the last
        // argument, a ColoringPages folder under the local application data folder is used.
        string podaci = i >= 0 && i + 1 < args.Length ? args[i + 1]
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ColoringPages");
        Igrac igrac = new Igrac(podaci, editor);
        string linija;
        // Input is read one line at a time until it ends or the game asks to quit. An exception
        // from one command is printed, and the loop goes on with the next line.
        while (!Host.QuitRequested && (linija = Console.ReadLine()) != null)
        {
            try
            {
                igrac.Komanda(linija);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e);
            }
        }
        if (Host.QuitRequested)
        {
            Console.WriteLine("Application.Quit");
        }
        return 0;
    }

    static float F(string s)
    {
        // The invariant culture makes "1.5" parse the same on any machine locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    public void Komanda(string linija)
    {
        // Spaces and tabs both separate arguments. Blank lines and lines starting with '#' return
        // before the echo, and they get no frame.
        string[] d = linija.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (d.Length == 0 || d[0].StartsWith("#"))
        {
            return;
        }
        Console.WriteLine("> " + linija.Trim());
        switch (d[0])
        {
            case "tap":
                // "tap name" aims at a named object and "tap x y" at a screen point. Two equal
                // points give a press frame and a release frame on the same spot. A name that
                // can't be hit yields null, so no gesture is made.
                Vector2? tacka = d.Length == 2 ? TackaObjekta(d[1]) : new Vector2(F(d[1]), F(d[2]));
                if (tacka != null)
                {
                    Potez(new[] { tacka.Value, tacka.Value }, null);
                }
                break;
            case "drag":
                Potez(Putanja(new Vector2(F(d[1]), F(d[2])), new Vector2(F(d[3]), F(d[4]))), null);
                break;
            case "pinch":
                // Finger 0 goes from arguments 1,2 to 5,6, and finger 1 from 3,4 to 7,8, so both
                // start points come before both end points.
                Potez(Putanja(new Vector2(F(d[1]), F(d[2])), new Vector2(F(d[5]), F(d[6]))),
                    Putanja(new Vector2(F(d[3]), F(d[4])), new Vector2(F(d[7]), F(d[8]))));
                break;
            case "key":
                // The name must match a KeyCode member exactly. Otherwise Enum.Parse throws, and
                // Main prints the error.
                Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), d[1]));
                Host.Frame();
                break;
            case "send":
                Posalji(d[1], d[2], d.Length > 3 ? d[3] : null);
                break;
            case "wait":
                // Frames run until the summed DeltaTime reaches the given seconds. For example,
                // "wait 1" with a DeltaTime of 0.25 runs four frames, at t = 0, 0.25, 0.5 and
                // 0.75.
                for (float t = 0; t < F(d[1]) && !Host.QuitRequested; t += Host.DeltaTime)
                {
                    Host.Frame();
                }
                break;
            case "show":
                Prikazi(d[1]);
                break;
            default:
                Console.WriteLine("unknown command: " + d[0] + " (tap, drag, pinch, key, send, wait, show)");
                return;
        }
        // Every known command gets one more frame here. Unknown ones returned earlier and get
        // none.
        if (!Host.QuitRequested)
        {
            Host.Frame();
        }
    }

    // Ten steps to the end point, where the finger stays a frame before it lifts.
    static Vector2[] Putanja(Vector2 od, Vector2 doTacke)
    {
        Vector2[] p = new Vector2[12];
        for (int i = 0; i <= 10; i++)
        {
            // i/10 runs from 0 to 1, so p[0] is the start and p[10] the end. For example, from
            // (0,0) to (100,0) this gives x = 0, 10, ..., 100, then 100 again in p[11].
            p[i] = od + (doTacke - od) * (i / 10f);
        }
        p[11] = doTacke;
        return p;
    }

    // One gesture: a frame per point, pressed at the first and released at the last. On a phone the
    // fingers are touches; in the editor the first path is the mouse.
    void Potez(Vector2[] prvi, Vector2[] drugi)
    {
        for (int i = 0; i < prvi.Length && !Host.QuitRequested; i++)
        {
            if (editor)
            {
                // The button is held for every point but the last. In editor mode the second path
                // is ignored.
                Host.SetMouse(prvi[i], i < prvi.Length - 1);
            }
            else
            {
                // Both fingers share the phase and the index, so drugi must have as many points as
                // prvi.
                TouchPhase faza = i == 0 ? TouchPhase.Began : i == prvi.Length - 1 ? TouchPhase.Ended : TouchPhase.Moved;
                List<Touch> dodiri = new List<Touch> { new Touch { fingerId = 0, phase = faza, position = prvi[i] } };
                if (drugi != null)
                {
                    dodiri.Add(new Touch { fingerId = 1, phase = faza, position = drugi[i] });
                }
                Host.SetTouches(dodiri.ToArray());
            }
            Host.Frame();
        }
        // The touches are cleared after the gesture, so later frames see no finger.
        Host.SetTouches();
    }

    static IEnumerable<Camera> Kamere()
    {
        // Cameras come in Host.AllObjects order, and TackaObjekta takes the first one that works.
        return Host.AllObjects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).Where(c => c != null);
    }

    // The screen point where a tap hits the named object first, through whichever camera shows it.
    static Vector2? TackaObjekta(string ime)
    {
        GameObject go = GameObject.Find(ime);
        if (go == null)
        {
            Console.WriteLine("no active object " + ime);
            return null;
        }
        BoxCollider kolajder = go.GetComponent<BoxCollider>();
        // It aims at the BoxCollider's centre scaled by lossyScale, or at the object's position
        // when the object has no BoxCollider.
        Vector3 centar = go.transform.position + (kolajder != null ? Vector3.Scale(kolajder.center, go.transform.lossyScale) : Vector3.zero);
        foreach (Camera kamera in Kamere())
        {
            Vector3 tacka = kamera.WorldToScreenPoint(centar);
            RaycastHit hit;
            // A point is accepted only if it lies on the screen and a ray of length 100 from that
            // camera hits this object first. A covered object is refused rather than tapping
            // whatever covers it.
            if (tacka.x >= 0 && tacka.x <= Screen.width && tacka.y >= 0 && tacka.y <= Screen.height
                && Physics.Raycast(kamera.ScreenPointToRay(tacka), out hit, 100f) && hit.transform == go.transform)
            {
                return new Vector2(tacka.x, tacka.y);
            }
        }
        Console.WriteLine(ime + " cannot be touched on the screen");
        return null;
    }

    static void Posalji(string ime, string metod, string arg)
    {
        GameObject go = Host.FindAny(ime);
        // The first script on the object with a public method of that name wins. A missing object
        // gives an empty list, which leads to the "no public method" message.
        foreach (MonoBehaviour skripta in go == null ? new MonoBehaviour[0] : go.GetComponents<MonoBehaviour>())
        {
            var m = skripta.GetType().GetMethod(metod);
            if (m != null)
            {
                var p = m.GetParameters();
                // The text is converted to the first parameter's type. For example, "send
                // DialogsControl EnableDialog 0" calls EnableDialog(0). A method with no
                // parameters ignores the argument.
                m.Invoke(skripta, p.Length == 0 ? null : new[] { Convert.ChangeType(arg, p[0].ParameterType, CultureInfo.InvariantCulture) });
                return;
            }
        }
        Console.WriteLine("no public method " + metod + " on " + ime);
    }

    static string V(Vector3 v)
    {
        // Up to two decimals are printed, with trailing zeros dropped, for example "(100, 4.3,
        // 0)".
        return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", v.x, v.y, v.z);
    }

    static string Opis(GameObject go)
    {
        string s = go.name + " active=" + go.activeInHierarchy + " pos=" + V(go.transform.position) + " scale=" + V(go.transform.localScale)
            + " rot=" + V(go.transform.eulerAngles);
        TextMesh tm = go.GetComponent<TextMesh>();
        UnityEngine.UI.Text t = go.GetComponent<UnityEngine.UI.Text>();
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        AudioSource a = go.GetComponent<AudioSource>();
        if (tm != null)
        {
            s += " text=\"" + tm.text + "\" font=" + (tm.font != null ? tm.font.name : "none");
        }
        if (t != null)
        {
            s += " text=\"" + t.text + "\"";
        }
        // Sprites with an empty name are left out of the line.
        if (sr != null && sr.sprite != null && sr.sprite.name != "")
        {
            s += " sprite=" + sr.sprite.name;
        }
        if (a != null)
        {
            s += " playing=" + a.isPlaying;
        }
        return s;
    }

    static void Prikazi(string ime)
    {
        // GameObject.Find is tried first, with Host.FindAny as the fallback. Only direct children
        // are listed, not deeper levels.
        GameObject go = GameObject.Find(ime) ?? Host.FindAny(ime);
        if (go == null)
        {
            Console.WriteLine("no object " + ime);
            return;
        }
        Console.WriteLine(Opis(go));
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Console.WriteLine("  " + Opis(go.transform.GetChild(i).gameObject));
        }
    }
}
