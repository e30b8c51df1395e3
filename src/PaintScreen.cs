/*
 * Runs the HUD of a coloring screen. Each press and release is raycast through HudCamera. The name
 * of the object that was hit is sent to one of three places: a tool switch, a pen, pattern or
 * sticker pick, or a palette page change. Drawing itself is forwarded to PaintControlLogic. The
 * five mode flags (bucket, brush, water color, pattern, sticker) are set together by the mode
 * methods, so at most one is true. Most other methods branch on them to pick which slider, palette
 * arrays and page counter to use. The active mode is stored as a PlayerPrefs key when the screen
 * is disabled and restored when it is enabled again. Paid pages are bought with coins through
 * ScreensControl and remembered as PlayerPrefs keys.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Expects the inspector to fill HudCamera, the sliders, holders and palette arrays. pens, cetke
/// and sprejevi are indexed in parallel, and their colors come from penColors at the same index.
/// </summary>
public class PaintScreen : MonoBehaviour
{

	//VECi ZA HUD KAMERU!
	public Camera HudCamera;

    //TRANSFORMI ZA EKRANE ZA CENTRALNI SLIDER
    public Transform footer;       
    /// <summary>
    /// Moved horizontally by Update toward IdlePosition together with CetkaSlider and SprejSlider,
    /// so all three palettes always show the same page.
    /// </summary>
    public Transform HolderSlider;
    public Transform CetkaSlider;      
    public Transform SprejSlider;
    /// <summary>
    /// Slid toward IdlePositionPat, and only while PatternModeBool is set.
    /// </summary>
    public Transform PatternSlider;
	/// <summary>
	/// Slid toward IdlePositionSticker, and only while StickerModeBool is set.
	/// </summary>
	public Transform StickerSlider;
    //BOOLEAN KOJI GOVORI DA LI DA SE POSTAVLJA SLIDER ILI NE
    bool setPalet = false;
    /// <summary>
    /// Target local x of the three pen sliders. Each page step changes it by 7: a right swipe
    /// subtracts and a left swipe adds. It has no bounds; CheckPalletPosition wraps the pages
    /// themselves instead.
    /// </summary>
    private float IdlePosition = 0f;
    private float IdlePositionPat = 0f;
    private float IdlePositionSticker = 0f;
	//SKRIPTA SA TRANZICIJAMA IZMEDJU EKRANA
	public ScreensControl screenControl;
    //SKRIPTA ZA CIRATNJE
	public PaintControlLogic paintControl;
    //DIALOG CONTROLL ZA ISKACUCE DIJALOGE
    public DialogsControl dialogCon;
	/// <summary>
	/// Looked up by name in OnEnable and may stay null, so every use in this class is null-checked.
	/// </summary>
	CommunicationColoringPages com;
    /// <summary>
    /// Also looked up by name and may be null; every sound call checks it first.
    /// </summary>
    SoundControl soundCtrl;

    #region FooterAndPallet

    /// <summary>
    /// Exactly one holder is shown by each mode method, which hides the other four. EraseButton
    /// leaves the holders as they are.
    /// </summary>
    public GameObject HolderOlovke;
    public GameObject HolderCetke;
    public GameObject HolderSprej;
    public GameObject HolderPattern;
	public GameObject HolderSticker;

	#endregion

    #region BooleanVars

    /// <summary>
    /// Only the mode methods write these five flags, always one true and the rest false; Share
    /// clears all of them.
    /// </summary>
    bool BucketModeBool = false;
    bool BrushModeBool = false;
    bool WaterColorModeBool = false;
    bool PatternModeBool = false;
	bool StickerModeBool = false;
	/// <summary>
	/// Set by EraseButton without clearing the tool flag, so the previous tool is still known.
	/// ClickOnPen uses that to leave erase mode through CheckAndSetActiveMod.
	/// </summary>
	bool EraseModeBool = false;
	/// <summary>
	/// Mirrors the MuzikaOn pref, where 1 means on and 2 means off.
	/// </summary>
	bool music = false;

    #endregion

    #region KlikIAnim

    /// <summary>
    /// Name of the object hit on press. The release compares against it, so a click only counts
    /// when press and release land on the same object.
    /// </summary>
    string rez2dKamera = string.Empty;
    /// <summary>
    /// Button name stored on press, so the release animation targets the same object even if the
    /// pointer has moved.
    /// </summary>
    string pom = string.Empty;

    /// <summary>
    /// Recorded only when the press lands on a Pen object; CheckSwipe measures the horizontal drag
    /// from here.
    /// </summary>
    Vector3 StartMousePos;
    Vector3 EndMousePos;
    /// <summary>
    /// The swipe threshold is a fifth of this value; for example, a 1080 px wide screen needs a
    /// drag of more than 216 px.
    /// </summary>
    float ScreenWidth;

    #endregion

    #region Audio

    /// <summary>
    /// Index 0 is shown while music is on and index 1 while it is off.
    /// </summary>
    public GameObject[] musicOnOff;

    /// <summary>
    /// Reapplied to paintControl whenever bucket, brush or water color mode is entered, so
    /// switching tools keeps the chosen color.
    /// </summary>
    Color32 lastActiveColor;

	#endregion

	#region BackColorPart

	public SpriteRenderer backGroundPart;

	#endregion

	#region Katanci

    /// <summary>
    /// Lock icons for paid pen pages. The index is the page number minus 4, because pages 0 to 3 of
    /// the pen palettes are free.
    /// </summary>
    public GameObject[] katanaciBucket;
    public GameObject[] katanaciSpray;
    public GameObject[] katanaciPen;
    public GameObject[] katanaciPatterns;
	public GameObject[] katanaciStikeri;

    public TextMesh[] paletaCetkiCeneTXT;
    public TextMesh[] paletaPatternCeneTXT;
	public TextMesh[] stickerCeneTXT;

    /// <summary>
    /// A single lock overlay covering the page in view; cenaPalete shows that page's price next to
    /// it.
    /// </summary>
    public GameObject katanacNaSve;

    public UnityEngine.UI.Text cenaPalete;

    #endregion

    #region Navigation

    /// <summary>
    /// Page indicator dots. On each one, child 0 is the plain dot and child 1 the highlighted one.
    /// </summary>
    public GameObject[] nav;

    /// <summary>
    /// Page in view, shared by the pen, brush and spray palettes. It wraps within 0 to
    /// palletPen.Length - 1.
    /// </summary>
    int arrowCount = 0;
    /// <summary>
    /// Page counters for the pattern and sticker palettes, kept apart from arrowCount so each
    /// palette remembers its own page.
    /// </summary>
    int arrowCountPat = 0;
	int arrowCountSticker = 0;

    #endregion

    #region Pens&Cetke

    public GameObject[] pens;
    public GameObject[] cetke;
    public GameObject[] sprejevi;
    public GameObject[] patterns;
	public GameObject[] stickers;

    public Transform[] palletPen;
    public Transform[] palletCetke;
    public Transform[] sprejPallet;
    public Transform[] patternPallet;
	public Transform[] stickerPallet;

	#endregion

	#region Pattern

	public SpriteRenderer spritePattern;
	public Material spritePatternMat;

    /// <summary>
    /// Last picked color pen, reselected when a color mode is entered. Start's default color,
    /// penColors[6], matches this initial value.
    /// </summary>
    int PenLastOpen = 6;
    /// <summary>
    /// Last picked pattern, reselected when pattern mode is entered.
    /// </summary>
    int PenPatternLastOpen = 5;
	int PenStickerLastOpen = 3;

    /// <summary>
    /// Pattern page prices are indexed by page - 1, so page 1 costs 100 and page 2 costs 150. Page
    /// 0 is free.
    /// </summary>
    int[] patternPrice = new int[]{100, 150};
    /// <summary>
    /// Pen page prices are indexed by page - 4; for example, page 4 costs 100 and page 9 costs 200.
    /// </summary>
    int[] palletPrice = new int[]{100, 150, 150, 200, 200, 200};
	/// <summary>
	/// Sticker page prices are indexed by page - 1, so pages 1 to 4 cost 100 to 400.
	/// </summary>
	int[] stickerPrice = new int[]{100, 200, 300, 400};

    /// <summary>
    /// Tiling per pattern number, sent to the material as RepeatX and RepeatY. A pattern number
    /// must be below 30 to index these arrays.
    /// </summary>
    float[] xTile = new float[] {7f,7f,7f,7f,7f,7f,7f,7f,7f,7f,7f,7f,7f,7f,7f,7f,7f,7f,7f,7f,7f,7f,7f,7f,7f,7f,7f,7f,7f,7f };
    float[] yTile = new float[] {6f,6f,6f,6f,6f,6f,6f,6f,6f,6f,6f,6f,6f,6f,6f,6f,6f,6f,6f,6f,6f,6f,6f,6f,6f,6f,6f,6f,6f,6f };

	#endregion

    #region Stickers

	public GameObject StickerContainer;
    /// <summary>
    /// Grows by one for each sticker created. It gives stickers unique names and a z offset of
    /// counterName / 10, so each new sticker sits further along negative z than the one before.
    /// </summary>
    float counterName = 0f;

    /// <summary>
    /// Saved stickers: each Vector3 packs x and y position, with the sticker number in z.
    /// </summary>
    Vector3[] stickerArray2;

    #endregion

    /// <summary>
    /// Tool buttons chosen through SetActiveButton: 2 bucket, 3 brush, 4 erase, 6 water color, 7
    /// pattern, 8 sticker.
    /// </summary>
    public GameObject[] buttons;
    /// <summary>
    /// Color table shared by pens, brushes and sprays. A pen's number, parsed from its name,
    /// indexes it directly.
    /// </summary>
    public Color32[] penColors;
    
    #region Enable/Disable
    /// <summary>
    /// Restores the saved mode by checking the keys in a fixed order. OnDisable writes at most one
    /// key, so only one branch can match. When no key exists, bucket mode is the fallback.
    /// </summary>
    void OnEnable()
    {
        if (PlayerPrefs.HasKey("bucketMode"))
        {
            Debug.Log("Bio je bucket mode");
            BucketMode();
            SetActivePen(PenLastOpen);

        }
        else if (PlayerPrefs.HasKey("patternMode"))
        {
            Debug.Log("Bio je patternMode");
            Pattern();
            SetActivePen(PenPatternLastOpen);

        }
        else if (PlayerPrefs.HasKey("brushMode"))
        {
            Debug.Log("Bio je brushMode");
            BrushMode();
            SetActivePen(PenLastOpen);

        }
        else if (PlayerPrefs.HasKey("sprejMode"))
        {
            Debug.Log("Bio je sprejMode");
            WaterColor();
            SetActivePen(PenLastOpen);

        }
        else if (PlayerPrefs.HasKey("stikerMode"))
        {
            Debug.Log("Bio je stikerMode");
            // Runs before StickerMod, so it clears the highlights of whichever palette the flags
            // still point at from the previous session.
            SetAllPensToInActive();
            StickerMod();
        }
        else
        {
            Debug.Log("Bio je bucket mode ostalo");
            BucketMode();
			SetActivePen(PenLastOpen);
        }
		if(GameObject.Find("CommunicationColoringPages") != null)
		{
			com = GameObject.Find("CommunicationColoringPages").GetComponent<CommunicationColoringPages>();
		}
		if(GameObject.Find("Sounds") != null)
		{
			soundCtrl = GameObject.Find("Sounds").GetComponent<SoundControl>();
		}

       	screenControl.DestroyInActiveScreens();

        if(com != null)
		{
			com.LogFlurryEvent("Ekran: Paint");
		}

       	// Started by its string name so that OnDisable can stop it with StopCoroutine using the
       	// same name.
       	StartCoroutine("EnableBanner");

		// Defaults to 1 when the key is absent, so music starts on at first run; any stored value
		// other than 1 counts as off.
		if(PlayerPrefs.GetInt("MuzikaOn", 1) == 1)
		{
			music = true;
		}
		else
		{
			music = false;
		}
		// Applies the loaded setting to icons, pref, volume and loop.
		ToogleMusic();

    }

	
    /// <summary>
    /// Waits 2 seconds before asking com to show the banner. If the screen is disabled first,
    /// OnDisable stops the wait and nothing is shown.
    /// </summary>
    IEnumerator EnableBanner()
	{
		yield return new WaitForSeconds(2f);
		if(com != null)
		{
        	com.TurnOnBanner();
		}
	}

    #endregion

    /// <summary>
    /// All five keys are deleted before one is written, so a stale key from an earlier mode can
    /// never win the ordered check in OnEnable. The stored value "sss" is never read; only HasKey
    /// matters.
    /// </summary>
    void OnDisable()
    {
    	StopCoroutine("EnableBanner");

        PlayerPrefs.DeleteKey("bucketMode");
        PlayerPrefs.DeleteKey("patternMode");
        PlayerPrefs.DeleteKey("brushMode");
        PlayerPrefs.DeleteKey("sprejMode");
        PlayerPrefs.DeleteKey("stikerMode");

        // When no flag is set (for example after Share), no key is written and the next OnEnable
        // falls back to bucket mode.
        if (BucketModeBool)
        {
            PlayerPrefs.SetString("bucketMode", "sss");
        }
        else if (PatternModeBool)
        {
            PlayerPrefs.SetString("patternMode", "sss");
        }
        else if (BrushModeBool)
        {
            PlayerPrefs.SetString("brushMode", "sss");
        }
        else if (WaterColorModeBool)
        {
            PlayerPrefs.SetString("sprejMode", "sss");
        }
        else if (StickerModeBool)
        {
            PlayerPrefs.SetString("stikerMode", "sss");
        }

    }

	#region FooterandPallet

	// Use this for initialization

	void Awake(){
        // Awake runs before the first OnEnable, so pen sprites are already tinted when OnEnable
        // highlights a pen.
        SetUpFooterScale();
        SetUpPenColor();
    }

    /// <summary>
    /// Unity runs Start after the first OnEnable, so the color set there is overridden here with
    /// penColors[6]. That requires penColors to hold at least 7 entries.
    /// </summary>
    void Start(){
        IdlePosition = 0f;
        IdlePositionPat = 0f;
        IdlePositionSticker = 0f;
        arrowCount = 0;
        arrowCountPat = 0;
        arrowCountSticker = 0;
        // Read once, so the swipe threshold does not follow later resolution changes.
        ScreenWidth = Screen.width;
        paintControl.SetColor(penColors[6]);
        lastActiveColor = penColors[6];

		paintControl.AddColorsToList();
    }
    #endregion

	#region FooterScallingUPDATE

	void SetUpFooterScale(){
		float x = (float)Screen.width / (float)Screen.height;
		float y = ((131.25238f * x) - 21.02522f);
	}

	#endregion
       
    #region Upadte
    //UNIVERSAL UPDATE ZA SVE PROPERTIJE EKRANA
    void Update(){
        // On Escape, the Konstante.Chartboost flag decides the action. When set, it sends
        // SkloniChartboost to the object named Komunikacija. Otherwise it saves progress, but only
        // while no dialog is open.
        if(Input.GetKeyUp(KeyCode.Escape)){
			if(Konstante.Chartboost)
			{
				if(GameObject.Find("Komunikacija") != null)
				{
					GameObject.Find("Komunikacija").SendMessage("SkloniChartboost");
				}
			}
			else if(!DialogsControl.dialogActive)
			{
				paintControl.SaveCurrentProgress();
			}
        }
        // Runs every frame while a slide is in progress, so pages wrap around as they cross the
        // edges.
        if (setPalet)
        {
            CheckPalletPosition();
        }
        if (Input.GetMouseButtonDown(0))
        {
            // The press result is kept in rez2dKamera for comparison when the release arrives.
            rez2dKamera = RaycastFunct2DCamera(Input.mousePosition);
            if (rez2dKamera.Contains("Pen"))
            {
                StartMousePos = Input.mousePosition;
            }
            if (rez2dKamera.Contains("Button"))
            {
                ButtonAnim(rez2dKamera, 0);
            }
        }
        else
        if (Input.GetMouseButtonUp(0))
        {
            string tmp = RaycastFunct2DCamera(Input.mousePosition);
            // A release on the same object as the press is a click. A release elsewhere on a pen
            // is checked as a swipe instead.
            if (rez2dKamera == tmp)
            {
                ClickOn(tmp);
            }
            else
            if (tmp.Contains("Pen"))
            {
                CheckSwipe();
            }
            // Release always clears the pressed animation of the button hit on press.
            ButtonAnim(rez2dKamera, 1);
        }
        else
            if (setPalet)
        {
            if (PatternModeBool)
            {
                PatternSlider.localPosition = Vector3.Lerp(PatternSlider.localPosition, new Vector3(IdlePositionPat, PatternSlider.localPosition.y, PatternSlider.localPosition.z), Time.deltaTime * 5f);
                if (Mathf.Abs(PatternSlider.localPosition.x - IdlePositionPat) < 0.01f)
                {
                    setPalet = false;
                }
                else
                {
                    setPalet = true;
                }
            }
            else
			if (StickerModeBool)
			{
				StickerSlider.localPosition = Vector3.Lerp(StickerSlider.localPosition, new Vector3(IdlePositionSticker, StickerSlider.localPosition.y, StickerSlider.localPosition.z), Time.deltaTime * 5f);
				if (Mathf.Abs(StickerSlider.localPosition.x - IdlePositionSticker) < 0.01f)
				{
					setPalet = false;
				}
				else
				{
					setPalet = true;
				}
			}
			else
            {
                // The three pen sliders move as one, but only HolderSlider is tested to end the
                // slide.
                HolderSlider.localPosition = Vector3.Lerp(HolderSlider.localPosition, new Vector3(IdlePosition, HolderSlider.localPosition.y, HolderSlider.localPosition.z), Time.deltaTime * 5f);
                CetkaSlider.localPosition = Vector3.Lerp(CetkaSlider.localPosition, new Vector3(IdlePosition, CetkaSlider.localPosition.y, CetkaSlider.localPosition.z), Time.deltaTime * 5f);
                SprejSlider.localPosition = Vector3.Lerp(SprejSlider.localPosition, new Vector3(IdlePosition, SprejSlider.localPosition.y, SprejSlider.localPosition.z), Time.deltaTime * 5f);
                if (Mathf.Abs(HolderSlider.localPosition.x - IdlePosition) < 0.01f)
                {
                    setPalet = false;
                }
                else
                {
                    setPalet = true;
                }
            }

        }
    }
    #endregion

    #region ButtonsAndScripts
    /// <summary>
    /// Reloads the active scene by its own name.
    /// </summary>
    public void ContinueToLibraryScren()
    {
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    #endregion

    #region ImportantBoolFunctions

    //FUNKCIJE VEZANE ZA SWIPE DETEKCIJU I KO JE OKIDA

    bool IspitivanjeSvajpa()
    {
        // True when the horizontal drag is larger than a fifth of the screen width in either
        // direction. For example, on a 1080 px screen, a drag from x 800 to x 500 gives 300 > 216,
        // which is a swipe.
        if ((StartMousePos.x - EndMousePos.x) > ScreenWidth / 5)
        {
            return true;
        }
        else if ((StartMousePos.x - EndMousePos.x) < (-(ScreenWidth / 5)))
        {
            return true;
        }
        return false;
    }



    #endregion

    #region SwipeDetection
    /// <summary>
    /// Called on a release over a pen that differs from the pressed object. It turns a long enough
    /// drag into a page change.
    /// </summary>
    void CheckSwipe()
    {
        EndMousePos = Input.mousePosition;
        if (IspitivanjeSvajpa())
        {
            // A positive difference means the finger moved left, which goes to the next page.
            if ((StartMousePos.x - EndMousePos.x) > (ScreenWidth / 5))
            {
                RightClickORSwipe();
            }
            else if ((StartMousePos.x - EndMousePos.x) < (ScreenWidth / 5))
            {
                LeftClickORSwipe();
            }
        }
    }
    #endregion

    #region OnClickDelegates

    /// <summary>
    /// Moves the active palette one page forward. The page counter rises and wraps from the last
    /// page back to 0, while the slider target keeps moving by -7. Navigation dots and lock state
    /// are then updated for the new page.
    /// </summary>
    void RightClickORSwipe()
    {
        // Starts the lerp in Update toward the new target.
        setPalet = true;
        if (PatternModeBool)
        {
            arrowCountPat++;
            IdlePositionPat -= 7f;
            if (arrowCountPat > patternPallet.Length - 1)
            {
                arrowCountPat = 0;
            }
            SetUpNavigation(arrowCountPat);
        }
		else
		if(StickerModeBool)
		{
			arrowCountSticker++;
			IdlePositionSticker -= 7f;
			if(arrowCountSticker > stickerPallet.Length - 1)
			{
				arrowCountSticker = 0;
			}
			SetUpNavigation(arrowCountSticker);
		}
		else
        {
            arrowCount++;
            IdlePosition -= 7f;
            if (arrowCount > palletPen.Length - 1)
            {
                arrowCount = 0;
            }
            SetUpNavigation(arrowCount);
        }
    }

    /// <summary>
    /// Mirror of RightClickORSwipe: the counter falls and wraps from 0 to the last page, and the
    /// target moves by +7.
    /// </summary>
    void LeftClickORSwipe()
    {
        setPalet = true;
        if (PatternModeBool)
        {
            arrowCountPat--;
            IdlePositionPat += 7f;
            if (arrowCountPat < 0)
            {
                arrowCountPat = patternPallet.Length - 1;
            }
            SetUpNavigation(arrowCountPat);
        }
		else
		if(StickerModeBool)
		{
			arrowCountSticker--;
			IdlePositionSticker += 7f;
			if(arrowCountSticker < 0)
			{
				arrowCountSticker = stickerPallet.Length - 1;
			}
			SetUpNavigation(arrowCountSticker);
		}
		else
        {
            arrowCount--;
            IdlePosition += 7f;
            if (arrowCount < 0)
            {
                arrowCount = palletPen.Length - 1;
            }
            SetUpNavigation(arrowCount);
        }
    }
    #endregion

    #region OnClickFunctions
    /// <summary>
    /// Handles a click on a HUD object by its name. Any non-empty name plays sound 0 before the
    /// name is matched.
    /// </summary>
    void ClickOn(string boxName)
    {
        if(!string.IsNullOrEmpty(boxName))
        {
            if(soundCtrl != null)
            {
                soundCtrl.PustiZvuk(0);
            }
        }
		// Kept outside the else-if chain below. After saving, the name falls through that chain
		// without matching anything.
		if(boxName == "BackButton")
		{
			paintControl.SaveCurrentProgress();
		}
		if(boxName == "MusicButton")
		{
			if(music)
			{
				music = false;
			}
			else
			{
				music =true;
			}
			ToogleMusic();

		}
        else
        if (boxName.Contains("Pen"))
        {
            ClickOnPen(boxName);
        }
        else
        if (boxName == "SettingsButton")
        {
        }
        else
        if (boxName == "LeftArrowButton")
        {
            LeftClickORSwipe();
        }
        else
        if (boxName == "RightArrowButton")
        {
            RightClickORSwipe();
        }
        else
        if (boxName == "UndoButton")
        {
            Undo();
			if(com != null)
			{
            	com.LogFlurryEvent("Klik: Undo");
			}
        }
        else
        if (boxName == "ResetButton")
        {
			// Reset only opens dialog 0 here. resetFunction runs through the public
			// ResetImageFromDialog, which this class does not call itself.
			dialogCon.EnableDialog(0);
			if(com != null)
			{
            	com.LogFlurryEvent("Klik: Reset");
			}
        }
        else
        if (boxName == "BucketButton")
        {
			
            BucketMode();
			SetActivePen(PenLastOpen);
			if(com != null)
			{
            	com.LogFlurryEvent("Klik: Kantica");
			}
        }
        else
        if (boxName == "BrushButton")
        {
            BrushMode();
			SetActivePen(PenLastOpen);
			if(com != null)
			{
            	com.LogFlurryEvent("Klik: Olovka");
			}
        }
        else
        if (boxName == "EraseButton")
        {
            EraseButton();
			if(com != null)
			{
            	com.LogFlurryEvent("Klik: Gumica");
			}
        }
        else
        if (boxName == "ShareButton")
        {
            Share();
			if(com != null)
			{
            	com.LogFlurryEvent("Klik: ShareSlike");
			}
        }
        else
        if (boxName == "PatternButton")
        {
            Pattern();
			SetActivePen(PenPatternLastOpen);
			if(com != null)
			{
            	com.LogFlurryEvent("Klik: Patern");
			}
        }
        else
        if (boxName == "WatterColorButton")
        {
            WaterColor();
			SetActivePen(PenLastOpen);
			if(com != null)
			{
            	com.LogFlurryEvent("Klik: Sprej");
			}
        }
		else
		if (boxName == "StickerButton")
		{
			// StickerMod runs first here, so SetAllPensToInActive clears the sticker palette
			// highlights. No sticker is spawned until a sticker pen is picked.
			StickerMod();
			SetAllPensToInActive();
			if(com != null)
			{
            	com.LogFlurryEvent("Klik: Stiker");
			}
		}
        else
            if(boxName == "CoinsHolderDugme")
        {
			// Sets the static Konstante.upaliShopIzBojanke flag before calling QuitFromApp.
			// Without com, only the flag changes.
			Konstante.upaliShopIzBojanke = true;
			if(com != null)
			{
				com.QuitFromApp();
			}
        }

    }
	/// <summary>
	/// Applies the music flag to the two icons, the MuzikaOn pref, the static Konstante.muzika flag
	/// and loop 4. AudioListener.volume is global, so turning music off also mutes every other
	/// sound.
	/// </summary>
	void ToogleMusic()
	{
		if(music)
		{
			musicOnOff[0].SetActive(true);
			musicOnOff[1].SetActive(false);
			PlayerPrefs.SetInt("MuzikaOn", 1);
			Konstante.muzika = true;
			AudioListener.volume = 1;
			if(soundCtrl != null)
			{
				soundCtrl.PustiLoop(4);
			}
		}
		else
		{
			musicOnOff[0].SetActive(false);
			musicOnOff[1].SetActive(true);
			PlayerPrefs.SetInt("MuzikaOn", 2);
			if(soundCtrl != null)
			{
				soundCtrl.ZaustaviLoop(4);
			}
			Konstante.muzika = false;
			AudioListener.volume = 0;
		}
	}
    void ClickOnPen(string arg)
    {
        // Takes the digits after the first three characters; for example, "Pen45" gives 45.
        int num = int.Parse(arg.Substring(3));
        if (BucketModeBool || BrushModeBool || WaterColorModeBool)
        {
			// Pens below 40 are free. Otherwise the purchase check uses the page in view
			// (arrowCount), not the pen number. A locked page opens the coin purchase instead of
			// selecting the pen.
			if(num < 40 || CheckIfPalletIsBought(arrowCount))
			{
				paintControl.SetColor(penColors[num]);
				lastActiveColor = penColors[num];
				PenLastOpen = num;
				SetActivePen(num);
			}
			else
			{
				OpenBuyFullGame("PalletBPS", arrowCount);
			}
        }
        else
        if (PatternModeBool)
        {
			// Patterns below 10 are free; above that, the purchase check is keyed on the pattern
			// page in view, arrowCountPat.
			if(num < 10 || CheckIfPatternIsBought(arrowCountPat))
			{
				PenPatternLastOpen = num;
				SetActivePen(num);
			}
			else
			{
				OpenBuyFullGame("Pattern", arrowCountPat);
			}
        }
		else
		if (StickerModeBool)
		{
			// Stickers below 7 are free; above that, the purchase check is keyed on the sticker
			// page in view, arrowCountSticker.
			if(num < 7 || CheckIfStickerIsBought(arrowCountSticker))
			{
				PenStickerLastOpen = num;
				SetActivePen(num);
			}
			else
			{
				OpenBuyFullGame("Sticker", arrowCountSticker);
			}
		}
		// Runs whether or not a pen was selected. It leaves erase mode by re-entering the
		// remembered tool.
		if(EraseModeBool)
		{
			CheckAndSetActiveMod();
		}
    }

	/// <summary>
	/// Re-runs the mode method of whichever tool flag is still set. Each of those methods clears
	/// EraseModeBool. If no flag is set, nothing changes.
	/// </summary>
	void CheckAndSetActiveMod()
	{
		if(BucketModeBool)
		{
			BucketMode();
		}else
		if(BrushModeBool)
		{
			BrushMode();
		}
		else
		if(WaterColorModeBool)
		{
			WaterColor();
		}
		else
		if(StickerModeBool)
		{
			StickerMod();
		}
		else
		if(PatternModeBool)
		{
			Pattern();
		}
	}

    void PodesiKatanacZaPaletu(bool locked, string cena)
    {
        katanacNaSve.SetActive(locked);
        cenaPalete.text = cena;
    }

    /// <summary>
    /// Shows the lock overlay and price for page num unless its PlayerPrefs key exists. PalletBPS
    /// prices use num - 4, so only pages 4 and above are valid, which matches how SetUpNavigation
    /// calls it. Any other arg just unlocks.
    /// </summary>
    public void LockPallete(string arg, int num)
    {
        if (arg == "PalletBPS")
        {
            if (PlayerPrefs.HasKey("PalletBPS" + num.ToString()))
            {
                UnLockPallete();
            }
            else
            {
                katanacNaSve.SetActive(true);
                cenaPalete.text = palletPrice[num - 4].ToString();
            }
        }
        else
            if (arg == "Pattern")
        {
            if (PlayerPrefs.HasKey("Pattern" + num.ToString()))
            {
                UnLockPallete();
            }
            else
            {
                katanacNaSve.SetActive(true);
                cenaPalete.text = patternPrice[num - 1].ToString();
            }
        }
		else
		if(arg == "Sticker")
		{
			if(PlayerPrefs.HasKey("Sticker" + num.ToString()))
			{
				UnLockPallete();
			}
			else
			{
				katanacNaSve.SetActive(true);
				cenaPalete.text = stickerPrice[num-1].ToString();
			}
		}
        else
        {
            UnLockPallete();
        }
    }

    public void UnLockPallete()
    {
        katanacNaSve.SetActive(false);
    }

    /// <summary>
    /// Spends coins through screenControl.BuyWithCoins. On success it stores the purchase key and
    /// hides that page's lock icons and the overlay. On failure, sound 5 plays.
    /// </summary>
    void OpenBuyFullGame(string arg, int num)
    {

        if (arg == "PalletBPS")
        {
            if (screenControl.BuyWithCoins(palletPrice[num - 4]))
            {
                Debug.Log("Kupljena PalletBPS " + num);

                // For pen pages the tapped pen is not selected here; a second tap then passes the
                // purchase check.
                PlayerPrefs.SetString("PalletBPS" + num.ToString(), "sss");
                katanaciBucket[num - 4].SetActive(false);
                katanaciSpray[num - 4].SetActive(false);
                katanaciPen[num - 4].SetActive(false);
                UnLockPallete();
            }else if(soundCtrl != null)
			{
				soundCtrl.PustiZvuk(5);
			}
        }
        else
            if (arg == "Pattern")
        {
            if (screenControl.BuyWithCoins(patternPrice[num - 1]))
            {
                PlayerPrefs.SetString("Pattern" + num.ToString(), "sss");
                katanaciPatterns[num - 1].SetActive(false);
                UnLockPallete();
                // num here is the page index passed from ClickOnPen, so the pattern highlighted
                // after buying is patterns[num].
                PenPatternLastOpen = num;
                SetActivePen(num);
            }
            else if(soundCtrl != null)
			{
				soundCtrl.PustiZvuk(5);
			}
        }
		else
		if (arg == "Sticker")
		{
			if (screenControl.BuyWithCoins(stickerPrice[num-1]))
			{
				PlayerPrefs.SetString("Sticker" + num.ToString(), "sss");
				katanaciStikeri[num-1].SetActive(false);
				UnLockPallete();

			}else if(soundCtrl != null)
			{
				soundCtrl.PustiZvuk(5);
			}
		}
    }

	/// <summary>
	/// Purchase checks only test whether the key exists. The stored value is never read.
	/// </summary>
	bool CheckIfStickerIsBought(int num)
	{
		if(PlayerPrefs.HasKey("Sticker"+num.ToString()))
		{
			return true;
		}
		return false;
	}
	bool CheckIfPatternIsBought(int num)
	{
		if(PlayerPrefs.HasKey("Pattern"+num.ToString()))
		{
			return true;
		}
		return false;
	}
    bool CheckIfPalletIsBought(int num)
	{
		if(PlayerPrefs.HasKey("PalletBPS"+num.ToString()))
		{
			return true;
		}
		return false;
	}

    #endregion

    #region Coloring
    /// <summary>
    /// Highlights dot arg and resets the others. Pattern mode uses the first 3 dots and sticker
    /// mode the first 4, so nav needs at least 4 entries. Pen modes use every dot. After that, the
    /// lock overlay is shown for paid pages (pattern and sticker above 0, pens above 3).
    /// </summary>
    void SetUpNavigation(int arg)
    {
        if (PatternModeBool)
        {
            for (int i = 0; i < 3; i++)
            {
                nav[i].transform.GetChild(0).gameObject.SetActive(true);
                nav[i].transform.GetChild(1).gameObject.SetActive(false);
            }
            nav[arg].transform.GetChild(1).gameObject.SetActive(true);
            if (arg > 0)
            {
                LockPallete("Pattern", arg);
            }
            else
            {
                UnLockPallete();
            }
        }
		else
		if(StickerModeBool)
		{
			for(int i = 0; i < 4; i++)
			{
				nav[i].transform.GetChild(0).gameObject.SetActive(true);
				nav[i].transform.GetChild(1).gameObject.SetActive(false);
			}
			nav[arg].transform.GetChild(1).gameObject.SetActive(true);
			if(arg > 0)
			{
				LockPallete("Sticker", arg);
			}
			else
			{
				UnLockPallete();
			}
		}
        else
        {
            for (int j = 0; j < nav.Length; j++)
            {
                nav[j].transform.GetChild(0).gameObject.SetActive(true);
                nav[j].transform.GetChild(1).gameObject.SetActive(false);
            }
            nav[arg].transform.GetChild(1).gameObject.SetActive(true);
            if (arg > 3)
            {
                LockPallete("PalletBPS", arg);
            }
            else
            {
                UnLockPallete();
            }
        }
    }
    /// <summary>
    /// Shows every dot first. Pattern mode then hides dots from index 3 on and sticker mode from
    /// index 4 on; each also shifts the row's parent left by its own offset. Full-slider modes put
    /// the row back at x 0.
    /// </summary>
    void SetUpNavButtons(bool fullSlider)
    {
        for (int i = 0; i < nav.Length; i++)
        {
            nav[i].SetActive(true);
        }
        if (fullSlider)
        {
            for (int i = 0; i < nav.Length; i++)
            {
                nav[i].SetActive(true);
            }
            nav[0].transform.parent.localPosition = new Vector3(0, -4.176f, 0);
        }
        else
        {
            if (PatternModeBool)
            {
                for (int i = 3; i < nav.Length; i++)
                {
                    nav[i].SetActive(false);
                }

                nav[0].transform.parent.localPosition = new Vector3(-0.17f, -4.176f, 0);
            }
			else
			if(StickerModeBool)
			{
				for(int i = 4; i < nav.Length; i++)
				{
					nav[i].SetActive(false);
				}
				nav[0].transform.parent.localPosition = new Vector3(-0.35f, -4.176f, 0);
			}
        }
    }

    /// <summary>
    /// Resets every item of the active palette, then marks item arg through the penPressed animator
    /// bool, its child 0/1 highlight and higher sorting orders. Pattern mode also loads that
    /// pattern's texture. Sticker mode spawns a new sticker on every call.
    /// </summary>
    void SetActivePen(int arg)
    {
        if (PatternModeBool)
        {
            for (int i = 0; i < patterns.Length; i++)
            {
                patterns[i].GetComponent<Animator>().SetBool("penPressed", false);
                patterns[i].transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
                patterns[i].transform.GetChild(0).GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = 7;
                patterns[i].transform.GetChild(0).GetChild(3).GetComponent<SpriteRenderer>().sortingOrder = 7;

            }
            patterns[arg].GetComponent<Animator>().SetBool("penPressed", true);
            patterns[arg].transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
            patterns[arg].transform.GetChild(0).GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = 10;
            patterns[arg].transform.GetChild(0).GetChild(3).GetComponent<SpriteRenderer>().sortingOrder = 11;
            SetUpPatternTexture(arg);
        }
        else
		if(StickerModeBool)
		{
			for(int i = 0; i < stickers.Length; i++)
			{
				stickers[i].GetComponent<Animator>().SetBool("penPressed", false);
				stickers[i].transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
				stickers[i].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 8;
				stickers[i].transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 6;
				stickers[i].transform.GetChild(0).GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = 11;
			}
			stickers[arg].GetComponent<Animator>().SetBool("penPressed", true);
			stickers[arg].transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
			stickers[arg].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 10;
			stickers[arg].transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 8;
			stickers[arg].transform.GetChild(0).GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = 11;
			SetActiveSticker(arg);
		}
        else
        {
            // Pen, brush and spray items share an index, so cetke and sprejevi must be at least as
            // long as pens.
            for (int i = 0; i < pens.Length; i++)
            {
                pens[i].GetComponent<Animator>().SetBool("penPressed", false);
                pens[i].transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
                cetke[i].GetComponent<Animator>().SetBool("penPressed", false);
                cetke[i].transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
                sprejevi[i].GetComponent<Animator>().SetBool("penPressed", false);
                sprejevi[i].transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
                cetke[i].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 8;
                cetke[i].transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 6;
                cetke[i].transform.GetChild(0).GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = 7;
            }
            pens[arg].GetComponent<Animator>().SetBool("penPressed", true);
            pens[arg].transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
            sprejevi[arg].GetComponent<Animator>().SetBool("penPressed", true);
            sprejevi[arg].transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
            cetke[arg].GetComponent<Animator>().SetBool("penPressed", true);
            cetke[arg].transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
            cetke[arg].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 10;
            cetke[arg].transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 8;
            cetke[arg].transform.GetChild(0).GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = 9;
        }
    }

    /// <summary>
    /// Same reset as the first loop of SetActivePen, with no item highlighted afterwards.
    /// </summary>
    void SetAllPensToInActive()
    {
        if (PatternModeBool)
        {
            for (int i = 0; i < patterns.Length; i++)
            {
                patterns[i].GetComponent<Animator>().SetBool("penPressed", false);
                patterns[i].transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
                patterns[i].transform.GetChild(0).GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = 7;
                patterns[i].transform.GetChild(0).GetChild(3).GetComponent<SpriteRenderer>().sortingOrder = 7;

            }
        }
        else
		if(StickerModeBool)
		{
			for(int i = 0; i < stickers.Length; i++)
			{
				stickers[i].GetComponent<Animator>().SetBool("penPressed", false);
				stickers[i].transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
				stickers[i].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 8;
				stickers[i].transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 6;
				stickers[i].transform.GetChild(0).GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = 11;
			}
		}
        else
        {
            for (int i = 0; i < pens.Length; i++)
            {
                pens[i].GetComponent<Animator>().SetBool("penPressed", false);
                pens[i].transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
                cetke[i].GetComponent<Animator>().SetBool("penPressed", false);
                cetke[i].transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
                sprejevi[i].GetComponent<Animator>().SetBool("penPressed", false);
                sprejevi[i].transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
                cetke[i].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 8;
                cetke[i].transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 6;
                cetke[i].transform.GetChild(0).GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = 7;
            }
        }
    }

    /// <summary>
    /// Keeps the palette pages cycling. In pen modes, a page whose world x falls below 85 is moved
    /// +70, and one past 127 is moved -70. Patterns use the bounds 90 and 108 with a step of 21;
    /// stickers use 93 and 106 with a step of 28.
    /// </summary>
    void CheckPalletPosition()
    {
        if (PatternModeBool)
        {
            for (int i = 0; i < patternPallet.Length; i++)
            {
                if (patternPallet[i].position.x < 90f)
                {
                    patternPallet[i].Translate(21f, 0, 0);
                }
                if (patternPallet[i].position.x > 108f)
                {
                    patternPallet[i].Translate(-21f, 0, 0);
                }
            }
        }
		else if(StickerModeBool){
			for(int i = 0; i < stickerPallet.Length; i++)
			{
				if(stickerPallet[i].position.x < 93f)
				{
					stickerPallet[i].Translate(28, 0,0);
				}
				if(stickerPallet[i].position.x > 106f)
				{
					stickerPallet[i].Translate(-28, 0, 0);
				}
			}
		}
        else
        {
            for (int i = 0; i < palletPen.Length; i++)
            {
                if (palletPen[i].position.x < 85f)
                {
                    palletPen[i].Translate(70f, 0, 0);
                }
                if (palletPen[i].position.x > 127f)
                {
                    palletPen[i].Translate(-70f, 0, 0);
                }
            }
            for (int i = 0; i < palletCetke.Length; i++)
            {
                if (palletCetke[i].position.x < 85f)
                {
                    palletCetke[i].Translate(70f, 0, 0);
                }
                if (palletCetke[i].position.x > 127f)
                {
                    palletCetke[i].Translate(-70f, 0, 0);
                }
            }
            for (int i = 0; i < sprejPallet.Length; i++)
            {
                if (sprejPallet[i].position.x < 85f)
                {
                    sprejPallet[i].Translate(70f, 0, 0);
                }
                if (sprejPallet[i].position.x > 127f)
                {
                    sprejPallet[i].Translate(-70f, 0, 0);
                }
            }
        }
    }

	void Undo(){
        paintControl.undoFunction();
    }
	
	public void ResetImageFromDialog()
	{
		paintControl.resetFunction();
	}

    /// <summary>
    /// Enters bucket mode: sets the flags, shows all dots and the pen page, and shows only
    /// HolderCetke. It then reapplies lastActiveColor before calling bucketFunction.
    /// </summary>
    void BucketMode()
    {
        BucketModeBool = true;
        BrushModeBool = false;
        WaterColorModeBool = false;
        PatternModeBool = false;
		StickerModeBool = false;
		EraseModeBool = false;
        SetUpNavButtons(true);
        SetUpNavigation(arrowCount);
		HolderSticker.SetActive(false);
        HolderPattern.SetActive(false);
        HolderSprej.SetActive(false);
        HolderOlovke.SetActive(false);
        HolderCetke.SetActive(true);
        SetActiveButton(2);
        paintControl.SetColor(lastActiveColor);
        paintControl.bucketFunction();

    }

	/// <summary>
	/// Like BucketMode, but shows HolderOlovke, highlights button 3 and calls brushFunction.
	/// </summary>
	void BrushMode()
    {
        BucketModeBool = false;
        BrushModeBool = true;
        WaterColorModeBool = false;
        PatternModeBool = false;
		StickerModeBool = false;
		EraseModeBool = false;
        SetUpNavButtons(true);
        SetUpNavigation(arrowCount);
		HolderSticker.SetActive(false);
        HolderPattern.SetActive(false);
        HolderSprej.SetActive(false);
        HolderOlovke.SetActive(true);
        HolderCetke.SetActive(false);
        SetActiveButton(3);
        paintControl.SetColor(lastActiveColor);
        paintControl.brushFunction();
    }

    /// <summary>
    /// Keeps the current tool flag and holder. The palette's highlights are cleared so no color
    /// looks selected while erasing.
    /// </summary>
    void EraseButton()
    {
		EraseModeBool = true;
		SetAllPensToInActive();
        SetActiveButton(4);
        paintControl.eraseFunction();
    }

    /// <summary>
    /// Clears every mode flag before sharing, so the next OnDisable stores no mode and the next
    /// OnEnable falls back to bucket.
    /// </summary>
    void Share(){
        BucketModeBool = false;
        BrushModeBool = false;
        WaterColorModeBool = false;
        PatternModeBool = false;
		StickerModeBool = false;
		EraseModeBool = false;
        paintControl.shareFunction();
    }
    public void ContinueToShareScren()
	{
        ReturnToShareScreen();
    }
    public void ReturnToShareScreen(){
	 	// Hands over to screen 2 through screenControl.
	 	screenControl.EnableScreen(2);
	}
    public void OpenRoomDecor()
    {
    }
    //RADI OBOJENJA UZORKA
    void Pattern()
    {
        BucketModeBool = false;
        BrushModeBool = false;
        WaterColorModeBool = false;
        PatternModeBool = true;
		StickerModeBool = false;
		EraseModeBool = false;
        SetUpNavButtons(false);
        SetUpNavigation(arrowCountPat);
		HolderSticker.SetActive(false);
        HolderPattern.SetActive(true);
        HolderSprej.SetActive(false);
        HolderOlovke.SetActive(false);
        HolderCetke.SetActive(false);
        SetActiveButton(7);
        paintControl.PatternFunction();
    }

    /// <summary>
    /// Like BucketMode, but shows HolderSprej, highlights button 6 and calls WaterFunction.
    /// </summary>
    void WaterColor()
    {
        BucketModeBool = false;
        BrushModeBool = false;
        WaterColorModeBool = true;
        PatternModeBool = false;
		StickerModeBool = false;
		EraseModeBool = false;
        SetUpNavButtons(true);
        SetUpNavigation(arrowCount);
		HolderSticker.SetActive(false);
        HolderPattern.SetActive(false);
        HolderSprej.SetActive(true);
        HolderOlovke.SetActive(false);
        HolderCetke.SetActive(false);
        SetActiveButton(6);
        paintControl.SetColor(lastActiveColor);
        paintControl.WaterFunction();

    }

	/// <summary>
	/// Enters sticker mode with the short dot row. It does not spawn a sticker.
	/// </summary>
	void StickerMod()
    {

        BucketModeBool = false;
        BrushModeBool = false;
        WaterColorModeBool = false;
        PatternModeBool = false;
		StickerModeBool = true;
		EraseModeBool = false;
        SetUpNavButtons(false);
        SetUpNavigation(arrowCountSticker);
		HolderSticker.SetActive(true);
        HolderPattern.SetActive(false);
        HolderSprej.SetActive(false);
        HolderOlovke.SetActive(false);
        HolderCetke.SetActive(false);
        SetActiveButton(8);
        paintControl.StickerFunction();
    }

    #endregion

	#region Stickers

	public void ClikcOnSticker(){
		StickerMod();
	}
    /// <summary>
    /// Unlike ClikcOnSticker, this also clears the sticker palette highlights after switching.
    /// </summary>
    public void ActivateStickerOnClick()
    {
        StickerMod();
        SetAllPensToInActive();
    }

	#endregion

	#region Colors
    /// <summary>
    /// No bounds check: arg must be a valid penColors index.
    /// </summary>
    public Color32 ReturnColor(int arg)
    {
        return penColors[arg];
    }
    #endregion

    #region PatternSetUp
    /// <summary>
    /// Loads the sprite named after the pattern number and sets the material's tiling. For example,
    /// arg 3 loads "ResourcesColoring/Paterni/3" with RepeatX 7 and RepeatY 6.
    /// </summary>
    void SetUpPatternTexture(int arg)
    {
		spritePattern.sprite = Resources.Load<Sprite>("ResourcesColoring/Paterni/" + arg.ToString());
		spritePatternMat.SetFloat("RepeatX", xTile[arg]);
		spritePatternMat.SetFloat("RepeatY", yTile[arg]);
    }
    #endregion

	/// <summary>
	/// Spawns a new sticker with its edit controls (child 1) shown, at x 0 and y 0. The third
	/// sticker created, for example, gets counterName 3, a z offset of -0.3, and the names
	/// Sticker3, CloseButton3 and RotScaleButton3.
	/// </summary>
	void SetActiveSticker(int arg)
    {
		counterName++;

		GameObject sticker = (GameObject)Instantiate(Resources.Load("ResourcesColoring/Sticker"));
		sticker.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("ResourcesColoring/Stickers/" + arg.ToString());
		sticker.transform.GetChild(1).gameObject.SetActive(true);
		float resiRedosled = counterName / 10f;
		sticker.transform.position = new Vector3(0,0, sticker.transform.position.z- resiRedosled);
		// The parent is assigned after positioning. Assigning transform.parent keeps the world
		// position, so the offset survives.
		sticker.transform.parent = StickerContainer.transform;

		sticker.name = "Sticker"+counterName.ToString();

		sticker.transform.GetChild(1).GetChild(0).gameObject.name = "CloseButton"+counterName.ToString();
		sticker.transform.GetChild(1).GetChild(1).gameObject.name = "RotScaleButton"+counterName.ToString();
    }
    
    /// <summary>
    /// Rebuilds saved stickers from the array stored under ScreensControl.textureNum, with their
    /// edit controls hidden. counterName continues from its current value, so names stay unique
    /// beside stickers already placed.
    /// </summary>
    public void AddSavedStickers()
    {
		 stickerArray2 = PlayerPrefsX.GetVector3Array(ScreensControl.textureNum.ToString());

        for(int i=0; i<stickerArray2.Length; i++)
        {
            counterName++;

            GameObject sticker;
            
            float posX = stickerArray2[i].x;
            float posY = stickerArray2[i].y;
            // The sticker number is stored as a float. ToString on a whole float such as 5 gives
            // "5", which matches the resource name.
            float stickerNum = stickerArray2[i].z;

            sticker = (GameObject)Instantiate(Resources.Load("ResourcesColoring/Sticker"));
			sticker.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("ResourcesColoring/Stickers/" + stickerNum.ToString());
			sticker.transform.GetChild(1).gameObject.SetActive(false);
			float resiRedosled = counterName / 10f;
			sticker.transform.position = new Vector3(posX,posY, sticker.transform.position.z- resiRedosled);
			sticker.transform.parent = StickerContainer.transform;

			sticker.name = "Sticker"+counterName.ToString();

			sticker.transform.GetChild(1).GetChild(0).gameObject.name = "CloseButton"+counterName.ToString();
			sticker.transform.GetChild(1).GetChild(1).gameObject.name = "RotScaleButton"+counterName.ToString();

        }
    }
    

	/// <summary>
	/// Called by each mode method, and by EraseButton, with its tool index.
	/// </summary>
	public void SetActiveButton(int arg){
		// Child 0 of each tool button is its highlight; only button arg keeps it on.
		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i].transform.GetChild(0).gameObject.SetActive(i == arg);
		}
    }
    

    #region SetColors
    /// <summary>
    /// Tints each pen, brush and spray sprite with penColors at the same index. It also loads each
    /// sticker's preview sprite by its index.
    /// </summary>
    void SetUpPenColor()
    {
        for (int i = 0; i < pens.Length; i++)
        {
            pens[i].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color = penColors[i];
            cetke[i].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color = penColors[i];
            sprejevi[i].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color = penColors[i];
        }

        for (int i = 0; i < stickers.Length; i++)
        {
            stickers[i].transform.GetChild(0).GetChild(2).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("ResourcesColoring/Stickers/" + i.ToString());
        }
    }
    #endregion

    /// <summary>
    /// Sets the pressed animation on press (on 0) and clears it on release. The release uses the
    /// name stored in pom, so it targets the object found by name on press. Objects without an
    /// Animator are skipped.
    /// </summary>
    void ButtonAnim(string arg, int on)
    {
        if (arg.Contains("Button"))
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

    }


    /// <summary>
    /// Casts a 3D physics ray up to 30 units from the HUD camera through the touch point and
    /// returns the name of the hit object. On a miss it returns an empty string. When press and
    /// release both miss, the two empty strings match, and ClickOn gets "", which plays no sound
    /// and matches no branch.
    /// </summary>
    string RaycastFunct2DCamera(Vector3 tach)
    {
        RaycastHit hit;
        Ray r = HudCamera.ScreenPointToRay(tach + Vector3.forward * 4.71f);

        if (Physics.Raycast(r, out hit, 30f))
        {
            return hit.transform.name;
        }
        return string.Empty;
    }
}
