/*
 * Runs the coloring-page library screen: it shows each page's lock state, turns taps into clicks
 * and opens, buys or unlocks pages. On enable it resets the shared scroll offset and page order,
 * finds the communication and sound objects, and marks every box in Slike as free, buyable or
 * level-locked from PlayerPrefs. Update raycasts from HudCamera on press and on release, and fires
 * ClickOn only when both hit the same object name and the pointer barely moved. StartPaintBox
 * checks coins, the premium key or the level, then switches screens and prepares the paint plane.
 * loadImage blocks further clicks until AllowClick clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LibraryScreen : MonoBehaviour {

    /// <summary>
    /// Unlock rule per page: besplatna opens free, obicna costs coins, premium needs the
    /// "KupioIgru" key, and otkljucavaSe needs TrenutniLevel of at least otkljucavaNaNivou plus
    /// coins.
    /// </summary>
    public enum KljuceviSlike {
        besplatna,
        obicna,
        premium,
        otkljucavaSe
    }

    [System.Serializable]
    public class PodesavanjeSlika {
        public KljuceviSlike kljuc = KljuceviSlike.obicna;
        public int otkljucavaNaNivou = 0;
        public int cenaSlike = 0;
    }

    /// <summary>
    /// Indexed in step with boxElement and with the number after "PaintsBoxes" in box names, so
    /// boxElement must hold at least as many entries as Slike.
    /// </summary>
    public PodesavanjeSlika[] Slike;

    public GameObject[] boxElement;
    public Camera HudCamera;

    public Transform sliderHolder;
    private Vector3 pocetnaSlider;

    private float granicaDole;
    /// <summary>
    /// Used as the maximum raycast distance in RaycastFunct2DCamera.
    /// </summary>
    private float granicaGore = 30;
    private Vector3 pocetnaMis;
    private float vremeKlika;

    public ScrollRect rectScroll;
    public ScreensControl screenControl;
    private CommunicationColoringPages com;
    public PaintControlLogic paintControl;

    private SoundControl soundCtrl;
    public xmlParserColoringPages xml;

    /// <summary>
    /// Rebuilt in SetUpLockedImages in the order given by imagesArrangeArray.
    /// </summary>
    private List<GameObject> listOFBoxes = new List<GameObject>();

    #region Slider Control Fingering

    private float startXPoz1;
    private float startXPoz2;
    private float startYPoz;
    private float offsetY;
    private float offsetX;

    private int numCrossOrig = 0;
    private int numCross = 0;

    #endregion

    private Vector3 startPos;
    private Vector3 endPos;
    /// <summary>
    /// Name hit on press, compared with the name hit on release to confirm a click.
    /// </summary>
    private string rez2dKamera = string.Empty;
    /// <summary>
    /// Once a page starts opening, this stays true so later releases do nothing until AllowClick
    /// runs.
    /// </summary>
    private bool loadImage;
    /// <summary>
    /// Set in Start, so OnApplicationPause reacts to resume only after the first setup.
    /// </summary>
    private bool pauza;
    /// <summary>
    /// Remembers the pressed object so release resets the same Animator even if the pointer moved
    /// off it.
    /// </summary>
    private string pom = string.Empty;

    void OnEnable()
    {
        CommunicationColoringPages.verScrollPoz = 0;
        // Assigning an array shares the reference, so both static fields then point to the same
        // order array.
        CommunicationColoringPages.imagesArrangeArray = CommunicationColoringPages.OriginalImagesArrangeArray;

        // Clears loadImage so clicks work again after returning from the paint screen.
        AllowClick();
       
        if (GameObject.Find("CommunicationColoringPages") != null)
        {
            com = GameObject.Find("CommunicationColoringPages").GetComponent<CommunicationColoringPages>();
        }
        if (GameObject.Find("Sounds") != null)
        {
            soundCtrl = GameObject.Find("Sounds").GetComponent<SoundControl>();
        }

        if (com != null)
        {
            com.TurnOffBanner();
        }

        rectScroll.content.GetComponent<RectTransform>().localPosition = new Vector3(0, CommunicationColoringPages.verScrollPoz, 0);
        // Runs on every enable, so pages bought or levels reached elsewhere show up.
        SetUpLockedImages();

    }

    void OnDisable()
    {
        AllowClick();
        CommunicationColoringPages.verScrollPoz = rectScroll.content.GetComponent<RectTransform>().localPosition.y;
    }

    void Start()
    {
        pauza = true;
        SetUpTextures();
        SetUpPaintBoxes();
    }

    /// <summary>
    /// For each page the first matching rule wins through continue. A page with an unlock key or a
    /// free page is shown open. An obicna page shows its price. An otkljucavaSe page is locked with
    /// a label when the level is too low. A premium page without a key matches no branch and keeps
    /// its state. Example: otkljucavaNaNivou 5 and TrenutniLevel 3 give the label made from text 59
    /// followed by " 5".
    /// </summary>
    void SetUpLockedImages()
    {
        listOFBoxes.Clear();

        for (int i = 0; i < Slike.Length; i++)
        {
            if (PlayerPrefs.HasKey("unlocked" + i) || Slike[i].kljuc == KljuceviSlike.besplatna)
            {
                boxElement[i].GetComponent<PodesiPaintBox>().PodesiSliku(false, 1, true, "1");
                continue;
            }

            if (Slike[i].kljuc == KljuceviSlike.obicna)
            {
                boxElement[i].GetComponent<PodesiPaintBox>().PodesiSliku(false, Slike[i].cenaSlike, false, "1");
                continue;
            }

            if (Slike[i].kljuc == KljuceviSlike.otkljucavaSe)
            {
                // Defaults to 1 when the key is absent, so a requirement of 0 or 1 already counts
                // as reached.
                int trenutniLevel = PlayerPrefs.GetInt("TrenutniLevel", 1);
                if (trenutniLevel >= Slike[i].otkljucavaNaNivou)
                {
                    boxElement[i].GetComponent<PodesiPaintBox>().PodesiSliku(false, Slike[i].cenaSlike, false, "1");
                }
                else
                {
                    string pom = xml.VratiMiTekstBojanka(59) + " " + Slike[i].otkljucavaNaNivou;
                    boxElement[i].GetComponent<PodesiPaintBox>().PodesiSliku(true, Slike[i].cenaSlike, false, pom);
                }
                continue;
            }
        
        }

       
        

        for (int i = 0; i < CommunicationColoringPages.imagesArrangeArray.Length; i++)
        {           
            // Each value in the order array is an index into boxElement and must be within its
            // length.
            listOFBoxes.Add(boxElement[CommunicationColoringPages.imagesArrangeArray[i]].gameObject);
        }
    }

    void SetUpPaintBoxes()
    {


    }

    /// <summary>
    /// Waits 0.1 seconds and then unloads unused assets; it has to be started through
    /// StartCoroutine.
    /// </summary>
    IEnumerator SliderSize()
    {
        yield return new WaitForSeconds(0.1f);
        Resources.UnloadUnusedAssets();
    }

    void SetUpTextures()
    {

        // A "progres"+i key means saved coloring exists for that box; the flag passed is false
        // then, and true otherwise.
        for (int i = 0; i < boxElement.Length; i++)
        {
            if (PlayerPrefs.HasKey("progres" + i))
            {
                boxElement[i].GetComponent<PodesiPaintBox>().PodesiGlavnuSliku(false, i);
            }
            else
            {
                boxElement[i].GetComponent<PodesiPaintBox>().PodesiGlavnuSliku(true, i);
            }
        }
        Resources.UnloadUnusedAssets();
    }

    public bool V3Equal(Vector3 a, Vector3 b)
    {
        // Squared distance under 0.01 means the points are within 0.1 units; (0,0,0) and
        // (0.05,0.05,0) give 0.005, so they count as equal.
        return Vector3.SqrMagnitude(a - b) < 0.01f;
    }

    void Update()
    {

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // With Konstante.Chartboost set, Escape sends SkloniChartboost instead of quitting;
            // otherwise it quits only when no dialog is open.
            if (Konstante.Chartboost)
            {
                if (GameObject.Find("Komunikacija") != null)
                {
                    GameObject.Find("Komunikacija").SendMessage("SkloniChartboost");
                }
            }
            else
            {
                if (!DialogsControl.dialogActive)
                {
                    if (com != null)
                    {
                        com.QuitFromApp();
                    }
                }
            }
        }


        if (Input.GetMouseButtonDown(0) && !DialogsControl.dialogActive)
        {
            startPos = HudCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -20));
            rez2dKamera = RaycastFunct2DCamera(Input.mousePosition);
            ButtonAnim(rez2dKamera, 0);
        }
        else if (Input.GetMouseButtonUp(0) && !DialogsControl.dialogActive)
        {

            endPos = HudCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -20));
            string end2d = RaycastFunct2DCamera(Input.mousePosition);
            // Both conditions must hold: the same object on press and release, and almost no
            // movement, so a scroll drag does not open a page. A click in progress also blocks
            // this.
            if ((rez2dKamera == end2d) && (V3Equal(startPos, endPos) && !loadImage))
            {
                ClickOn(end2d);
            }
            // The release animation runs whether or not a click happened.
            ButtonAnim(rez2dKamera, 1);

        }


    }


    /// <summary>
    /// Names containing "Button" play sound 0 first. The "PaintsBoxes" prefix is checked before the
    /// exact names. Any other name only gets the sound and the log.
    /// </summary>
    private void ClickOn(string boxName)
    {
        if (boxName.Contains("Button") && soundCtrl != null)
        {
            soundCtrl.PustiZvuk(0);
        }

        Debug.Log(boxName);

        if (boxName.Contains("PaintsBoxes"))
        {
            StartPaintBox(boxName);
            return;
        }

        if (boxName == "BackButton")
        {
            if (com != null)
            {
                com.QuitFromApp();
            }
            return;
        }

        if (boxName == "CoinsHolderDugme")
        {
            UpaliShopAkoNemasPara();
            return;
        }



    }

    private void UpaliShopAkoNemasPara()
    {
        // Sets the flag even when com is missing; QuitFromApp runs only when com exists.
        Konstante.upaliShopIzBojanke = true;
        

        if (com != null)
        {
            com.QuitFromApp();
        }
    }



    private void StartPaintBox(string arg)
    {
        // Parses the number after the prefix, so "PaintsBoxes12" gives 12; int.Parse throws if the
        // rest is not an integer, and an index past Slike throws too.
        int temp = int.Parse(arg.Substring("PaintsBoxes".Length));

        Debug.Log("Library Otvara sliku: " + temp);
        // Stored before any check, so it changes even when the page ends up not opening.
        ScreensControl.textureNum = temp;
      

        // Pages already unlocked or free open at no cost with sound 6, screen 1 and the "library"
        // plane.
        if (PlayerPrefs.HasKey("unlocked" + ScreensControl.textureNum) || Slike[temp].kljuc == KljuceviSlike.besplatna)
        {
            if (soundCtrl != null)
            {
                soundCtrl.PustiZvuk(6);
            }
            loadImage = true;
            screenControl.EnableScreen(1);
            paintControl.SetUpPaintPlane("library");
            return;
        }

        if (Slike[temp].kljuc == KljuceviSlike.obicna)
        {
            if (screenControl.BuyWithCoins(Slike[temp].cenaSlike))
            {
                // Only the presence of the key is checked later through HasKey, so the stored text
                // is irrelevant; after a purchase later taps take the free path.
                PlayerPrefs.SetString("unlocked" + ScreensControl.textureNum, "sss");
                if (soundCtrl != null)
                {
                    soundCtrl.PustiZvuk(6);
                }
                loadImage = true;
                screenControl.EnableScreen(1);
                paintControl.SetUpPaintPlane("library");
            }
            else
            {
                if (soundCtrl != null)
                {
                    soundCtrl.PustiZvuk(5);
                }
                UpaliShopAkoNemasPara();
                Debug.Log("Nema Para Pali Mu Shop");
            }
            return;
        }

        if (Slike[temp].kljuc == KljuceviSlike.premium)
        {
            // With the purchase key present the page is unlocked for good; without it sound 5
            // plays and screen 5 opens instead of the coin shop.
            if (PlayerPrefs.HasKey("KupioIgru"))
            {
                PlayerPrefs.SetString("unlocked" + ScreensControl.textureNum, "sss");
                if (soundCtrl != null)
                {
                    soundCtrl.PustiZvuk(6);
                }
                loadImage = true;
                screenControl.EnableScreen(1);
                paintControl.SetUpPaintPlane("library");
            }
            else
            {
                if (soundCtrl != null)
                {
                    soundCtrl.PustiZvuk(5);
                }
                screenControl.EnableScreen(5);
                Debug.Log("Nije Premium Igra Pali Mu Shop");
            }

          
            return;
        }

        if (Slike[temp].kljuc == KljuceviSlike.otkljucavaSe)
        {
            int trenutniLevel = PlayerPrefs.GetInt("TrenutniLevel", 1);
            // The level is checked before coins; when it is too low, only sound 5 and a log
            // happen, with no shop.
            if (trenutniLevel >= Slike[temp].otkljucavaNaNivou)
            {
                if (screenControl.BuyWithCoins(Slike[temp].cenaSlike))
                {
                    PlayerPrefs.SetString("unlocked" + ScreensControl.textureNum, "sss");
                    if (soundCtrl != null)
                    {
                        soundCtrl.PustiZvuk(6);
                    }
                    loadImage = true;
                    screenControl.EnableScreen(1);
                    paintControl.SetUpPaintPlane("library");
                }
                else
                {
                    if (soundCtrl != null)
                    {
                        soundCtrl.PustiZvuk(5);
                    }
                    UpaliShopAkoNemasPara();
                    Debug.Log("Nema Para Pali Mu Shop");
                }
                return;
            }
            else
            {
                if (soundCtrl != null)
                {
                    soundCtrl.PustiZvuk(5);
                }

                Debug.Log("Nisi na nivou br: " + Slike[temp].otkljucavaNaNivou + " Tr.Nivo: " + trenutniLevel);

                return;
            }
        }


        
    }

    /// <summary>
    /// Public so other components can re-enable library clicks.
    /// </summary>
    public void AllowClick()
    {
        loadImage = false;
    }

    void OnApplicationPause(bool arg)
    {
        if (pauza)
        {
            // arg false means the app is resuming from pause.
            if (arg == false)
            {
                SetUpPaintBoxes();
            }
        }
    }

    /// <summary>
    /// With on equal to 0 it sets dugmePritisnuto on the object named arg and remembers that name;
    /// any other value clears the bool on the remembered name.
    /// </summary>
    void ButtonAnim(string arg, int on)
    {
        if (on == 0)
        {
            pom = arg;
            if (GameObject.Find(pom) != null && GameObject.Find(pom).GetComponent<Animator>() != null)
            {
                GameObject.Find(pom).GetComponent<Animator>().SetBool("dugmePritisnuto", true);
            }
        }
        else
        {
            if (GameObject.Find(pom) != null && GameObject.Find(pom).GetComponent<Animator>() != null)
            {
                GameObject.Find(pom).GetComponent<Animator>().SetBool("dugmePritisnuto", false);
            }
        }
    }


    string RaycastFunct2DCamera(Vector3 tach)
    {
        RaycastHit hit;
        // Adds 4.71 along z to the screen point, then casts up to granicaGore; it returns the hit
        // transform's name, or an empty string when nothing is hit.
        Ray ray = HudCamera.ScreenPointToRay(tach + Vector3.forward * 4.71f);
        if (Physics.Raycast(ray, out hit, granicaGore))
        {
            return hit.transform.name;
        }

        return string.Empty;
    }


}
