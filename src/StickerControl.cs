/*
 * Lets a sticker be dragged, scaled and rotated by touch, or by mouse when
 * CommunicationColoringPages.Editor is true. Each press raycasts the pointer through rtCamera with
 * RaycastFunctCamera. It compares the hit object's name with the sticker's own name and with the
 * two children of its child 1, which serve as the close and scale handles. A press records start
 * positions and sets moveSticker or scaleSticker, and while the pointer is held the transform is
 * recomputed from those start values. On release, the name that was hit decides whether the
 * sticker is destroyed, its command buttons are shown, or they are hidden and the collider is
 * shrunk.
 */
using UnityEngine;

public class StickerControl : MonoBehaviour
{

    /// <summary>
    /// Camera used for every raycast and screen-to-world conversion; Start overwrites any Inspector
    /// value with the Camera on the object tagged "GameController".
    /// </summary>
    public Camera rtCamera;
    /// <summary>
    /// Button group shown while the sticker is selected; its children 0 and 1, and the four
    /// children of its child 2, are rescaled whenever the sticker's scale changes.
    /// </summary>
    public GameObject comandButtons;
    private Vector3 MousePos;
    private bool moveSticker;
    /// <summary>
    /// Name of the object hit at the press, or empty when nothing was hit; the release and
    /// second-finger checks compare against it.
    /// </summary>
    private string rez2dKamera = string.Empty;
    /// <summary>
    /// These three names are reread from the hierarchy on each press, so child 1 must have at least
    /// two children: the close handle first, then the scale handle.
    /// </summary>
    private string name = string.Empty;
    private string nameClose = string.Empty;
    private string nameScale = string.Empty;
    /// <summary>
    /// Scale at a mouse press, the mouse-mode counterpart of PocetniScale, which touch mode uses.
    /// </summary>
    private float StartScale;
    /// <summary>
    /// Base scale for touch scaling; it is reset to the current scale on every frame without
    /// touches, so each gesture starts from the scale left by the last one.
    /// </summary>
    private float PocetniScale = 2.0f;
    /// <summary>
    /// Local position at a mouse press; the drag adds the mouse's world offset to it.
    /// </summary>
    private Vector3 startObjectPos;
    public Transform whiteLine;
    private Vector3 MouseStartPos;
    private Vector3 MouseEndPos;
    private bool scaleSticker;

    /// <summary>
    /// World points of fingers 0 and 1 at the press, converted at depth 30; the drag adds finger
    /// 0's offset from this point.
    /// </summary>
    private Vector3 PozicijaPrviTouch; 
    private Vector3 PozicijaDrugiTouch;

   
    /// <summary>
    /// Position captured at the press and used as the base for touch drags.
    /// </summary>
    private Vector3 PocetnaPozicijaAvatara;
    /// <summary>
    /// Distance at the press that scaling divides by: finger-to-centre for the scale handle, or
    /// finger-to-finger for a pinch.
    /// </summary>
    private float PocetnoRastojanje;
    private float pocetnaDuzina;
    private float pocetnaVisina;
    /// <summary>
    /// Z rotation and finger-line angle, both in degrees, at the start of a two-finger gesture; the
    /// rotation applies only the change in angle.
    /// </summary>
    private float PocetnaRotacija;
    private float PocetniUgao;
    /// <summary>
    /// Local z saved once in Start and written back after each touch move, so dragging never
    /// changes the sticker's depth.
    /// </summary>
    private float pocPozZ;

    /// <summary>
    /// One-finger and two-finger flags; one-finger drag or scale runs only while JedanDole is true,
    /// and pinch runs only while DvaDole is true.
    /// </summary>
    private bool JedanDole;
    private bool DvaDole;




    /// <summary>
    /// Starts with the large 2.05×2.05 collider, which a release on "PaintPlaneCol" or "Block"
    /// shrinks to 0.7×0.6; needs a BoxCollider on this object.
    /// </summary>
    void OnEnable()
    {
        this.gameObject.GetComponent<BoxCollider>().size = new Vector3(2.05f,2.05f,0.1f);
    }


    /// <summary>
    /// Hides the command buttons whenever the sticker is disabled or destroyed.
    /// </summary>
    void OnDisable()
    {
        comandButtons.SetActive(false);
    }



    /// <summary>
    /// Needs an object tagged "GameController" that carries a Camera.
    /// </summary>
    void Start()
    {
        rtCamera = GameObject.FindGameObjectWithTag("GameController").GetComponent<Camera>();
        pocPozZ = this.gameObject.transform.localPosition.z;
    }







    // Update is called once per frame
    void Update()
    {
       
        // Touch handling runs only when Editor is false, and the mouse block further down only
        // when it is true, so each frame uses exactly one of them.
        if (CommunicationColoringPages.Editor == false)
        {
            for (var i = 0; i < Input.touchCount; ++i)
            {

                // Only touches at index 0 and 1 start anything; a third finger's press is ignored.
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    if (i == 0)
                    {
                        

                        name = this.gameObject.name;
                        nameClose = this.gameObject.transform.GetChild(1).GetChild(0).gameObject.name;
                        nameScale = this.gameObject.transform.GetChild(1).GetChild(1).gameObject.name;
                        // The raycast uses Input.mousePosition, not the touch's own position.
                        rez2dKamera = RaycastFunctCamera(Input.mousePosition);


                        // A press on the sticker body tells PaintScreen through SendMessage, shows
                        // the buttons, restores the large collider and records the starting point
                        // of the drag.
                        if (rez2dKamera == name)
                        {

                            if (GameObject.Find("PaintScreen") != null)
                            {
                                GameObject.Find("PaintScreen").SendMessage("ActivateStickerOnClick");
                            }

                            comandButtons.SetActive(true);
                            this.gameObject.GetComponent<BoxCollider>().size = new Vector3(2.05f, 2.05f, 0.1f);

                           

                            // Screen points are converted at a depth of 30 in front of rtCamera;
                            // using the same depth everywhere keeps the differences between points
                            // consistent.
                            PozicijaPrviTouch = rtCamera.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 30));
                            PocetnaPozicijaAvatara = this.gameObject.transform.localPosition;
                            Debug.Log("poz: " + this.gameObject.transform.localPosition);
                            PocetniScale = this.gameObject.transform.localScale.x;

                            JedanDole = true;
                            moveSticker = true;




                        }
                        else if (rez2dKamera == nameScale)
                        {
                           
                              

                            // A press on the scale handle records the finger-to-centre distance;
                            // Vector2.Distance drops z, so only the XY distance counts.
                            PozicijaPrviTouch = rtCamera.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 30));
                            
                            PocetnaPozicijaAvatara = this.gameObject.transform.position;
                           
                            PocetniScale = this.gameObject.transform.localScale.x;
                            PocetnoRastojanje = Vector2.Distance(PozicijaPrviTouch, this.gameObject.transform.position);
                            JedanDole = true;
                            scaleSticker = true;



                        }
                        else if (rez2dKamera != name && rez2dKamera.Contains("CloseButton") == false)
                        {
                            comandButtons.SetActive(false);
                           
                        }
                    }

                    else if (i == 1)
                    {

                        // A second finger counts only if the first press hit the sticker body; it
                        // then switches to pinch mode and clears the one-finger drag and scale
                        // flags.
                        if (rez2dKamera == name)
                        {
                            PozicijaPrviTouch = rtCamera.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 30));
                            
                            PozicijaDrugiTouch = rtCamera.ScreenToWorldPoint(new Vector3(Input.GetTouch(1).position.x, Input.GetTouch(1).position.y, 30));
                        

                            pocetnaDuzina = PozicijaDrugiTouch.x - PozicijaPrviTouch.x;
                            pocetnaVisina = PozicijaDrugiTouch.y - PozicijaPrviTouch.y;
                            // Angle of the line from finger 0 to finger 1 in degrees; for example,
                            // finger 1 at (+1, +1) from finger 0 gives 45.
                            PocetniUgao = Mathf.Atan2(pocetnaVisina, pocetnaDuzina) * 180 / Mathf.PI;

                            PocetnoRastojanje = Vector3.Distance(PozicijaPrviTouch, PozicijaDrugiTouch);
                            PocetniScale = this.gameObject.transform.localScale.x;
                            PocetnaPozicijaAvatara = this.gameObject.transform.localPosition;

                            PocetnaRotacija = this.gameObject.transform.rotation.eulerAngles.z;


                            JedanDole = false;
                            moveSticker = false;
                            scaleSticker = false;
                            DvaDole = true;


                            
                        }




                    }


                   



                }

                else if (Input.GetTouch(i).phase == TouchPhase.Ended)
                {
                    // Any touch ending clears every gesture flag, so lifting one of two fingers
                    // also ends the pinch.
                    string rez = RaycastFunctCamera(Input.mousePosition);
                    JedanDole = false;
                    DvaDole = false;
                    if (moveSticker)
                    {
                        moveSticker = false;
                    }
                    else if (scaleSticker)
                    {
                        scaleSticker = false;
                    }

                    // Acts only when the release hits the same object as the press: the scale
                    // handle shows the buttons, the close handle destroys the sticker, and the
                    // plane or "Block" hides the buttons and shrinks the collider.
                    if (rez2dKamera == rez)
                    {
                        if (rez2dKamera == nameScale)
                        {
                            comandButtons.SetActive(true);
                            this.gameObject.GetComponent<BoxCollider>().size = new Vector3(2.05f, 2.05f, 0.1f);
                        }
                        else if (rez2dKamera == nameClose)
                        {
                            Destroy(this.gameObject);

                        }
                        else if (rez2dKamera == "PaintPlaneCol")
                        {
                            comandButtons.SetActive(false);
                            this.gameObject.GetComponent<BoxCollider>().size = new Vector3(0.7f,0.6f ,0.1f);
                        }
                        else if (rez2dKamera == "Block")
                        {
                            comandButtons.SetActive(false);
                            this.gameObject.GetComponent<BoxCollider>().size = new Vector3(0.7f, 0.6f, 0.1f);
                        }

                    }

                }
            }








            // With no touches, the gesture state resets and the stored hit is cleared, so a later
            // second finger needs a fresh press on the body.
            if (Input.touchCount == 0)
            {
                PocetniScale = this.gameObject.transform.localScale.x;
                JedanDole = false; DvaDole = false;
                moveSticker = false;
                rez2dKamera = string.Empty;
               
            }

            else if (Input.touchCount == 1)
            {
                JedanDole = true;
                DvaDole = false;

            }




            if (JedanDole == true && moveSticker)
            {
                // New position = position at the press + world offset of finger 0 since the press;
                // for example, a finger moved 2 units right adds 2 to x. The next line restores z.
                this.gameObject.transform.localPosition = PocetnaPozicijaAvatara + (rtCamera.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 30)) - PozicijaPrviTouch);
                this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y, pocPozZ);
            }

            else if (JedanDole == true && scaleSticker)
            {

                // Handle scaling multiplies the press scale by the ratio of the distances; for
                // example, PocetniScale 2, press distance 3 and current distance 4.5 give 2 × 4.5
                // / 3 = 3, then clamped to [1, 4].
                MouseEndPos = rtCamera.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 30));
                float novoRastojanje = Vector2.Distance(MouseEndPos, this.gameObject.transform.position);
                float NoviFaktor = novoRastojanje * PocetniScale / PocetnoRastojanje;
                NoviFaktor = Mathf.Clamp(NoviFaktor, 1.0f, 4.0f);
                this.gameObject.transform.localScale = new Vector3(NoviFaktor, NoviFaktor, NoviFaktor);




                float val = this.gameObject.transform.localScale.x;
                // Shrinks buttons 0 and 1 as the sticker grows: scale 1 gives 1.0, and scale 4
                // gives 0.4.
                float valK = -0.2f * val + 1.2f;

                comandButtons.transform.GetChild(0).localScale = new Vector3(valK, valK, valK);
                comandButtons.transform.GetChild(1).localScale = new Vector3(valK, valK, valK);


                // Linear in the sticker scale; at scale 1 these give about 1.696, 41.257 and
                // 40.225, and at scale 4 about 0.6, 40.86 and 39.5.
                float valRight = -0.365248f * val + 2.060992f;
                float valTop = -0.13229f * val + 41.38916f;
                float valBottom = -0.24181667f * val + 40.467266f;



                // Children 0 and 1 of child 2 take valTop, children 2 and 3 take valBottom, and
                // each keeps its own z scale.
                comandButtons.transform.GetChild(2).GetChild(0).localScale = new Vector3(valRight, valTop, comandButtons.transform.GetChild(2).GetChild(0).localScale.z);
                comandButtons.transform.GetChild(2).GetChild(1).localScale = new Vector3(valRight, valTop, comandButtons.transform.GetChild(2).GetChild(1).localScale.z);
                comandButtons.transform.GetChild(2).GetChild(2).localScale = new Vector3(valRight, valBottom, comandButtons.transform.GetChild(2).GetChild(2).localScale.z);
                comandButtons.transform.GetChild(2).GetChild(3).localScale = new Vector3(valRight, valBottom, comandButtons.transform.GetChild(2).GetChild(3).localScale.z);





                float Angle = 0;
                // Sets an absolute z rotation from the centre-to-finger angle plus 45; a finger
                // straight right of the centre gives 45, and one straight above gives 135.
                Angle = (180 / Mathf.PI) * Mathf.Atan2(MouseEndPos.y - this.gameObject.transform.position.y, MouseEndPos.x - this.gameObject.transform.position.x);
                this.gameObject.transform.eulerAngles = new Vector3(0, 0, Angle + 45);



            }

            else if (DvaDole == true)
            {

                MouseEndPos = rtCamera.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 30));
                float trenutnoRastojanje = Vector3.Distance(rtCamera.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 30)), rtCamera.ScreenToWorldPoint(new Vector3(Input.GetTouch(1).position.x, Input.GetTouch(1).position.y, 30)));
                // Pinch scale = start scale × current finger distance / start distance; for
                // example, 2 × 7.5 / 5 = 3, then clamped to [1, 4].
                float NoviFaktor = trenutnoRastojanje * PocetniScale / PocetnoRastojanje;
                NoviFaktor = Mathf.Clamp(NoviFaktor, 1.0f, 4.0f);
                this.gameObject.transform.localScale = new Vector3(NoviFaktor, NoviFaktor, NoviFaktor);




                Vector3 PozicijaPrviTouch = rtCamera.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 30));
                
                Vector3 PozicijaDrugiTouch = rtCamera.ScreenToWorldPoint(new Vector3(Input.GetTouch(1).position.x, Input.GetTouch(1).position.y, 30));
              
                this.gameObject.transform.localPosition = PocetnaPozicijaAvatara + (PozicijaPrviTouch - this.PozicijaPrviTouch);
                this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y, pocPozZ);







                float duzina = PozicijaDrugiTouch.x - PozicijaPrviTouch.x;
                float visina = PozicijaDrugiTouch.y - PozicijaPrviTouch.y;
               
                float Ugao = Mathf.Atan2(visina, duzina) * 180 / Mathf.PI;
                // Rotation = rotation at the start + change in finger angle; for example, 30 + (90
                // − 0) = 120, with the x and y Euler angles kept.
                this.gameObject.transform.rotation = Quaternion.Euler(this.gameObject.transform.rotation.eulerAngles.x, this.gameObject.transform.rotation.eulerAngles.y, PocetnaRotacija + (Ugao - PocetniUgao));






                // Same button rescaling as in handle scaling, so buttons keep the same size for a
                // given sticker scale.
                float val = this.gameObject.transform.localScale.x;
                float valK = -0.2f * val + 1.2f;


                comandButtons.transform.GetChild(0).localScale = new Vector3(valK, valK, valK);
                comandButtons.transform.GetChild(1).localScale = new Vector3(valK, valK, valK);


                float valRight = -0.365248f * val + 2.060992f;
                float valTop = -0.13229f * val + 41.38916f;
                float valBottom = -0.24181667f * val + 40.467266f;



                comandButtons.transform.GetChild(2).GetChild(0).localScale = new Vector3(valRight, valTop, comandButtons.transform.GetChild(2).GetChild(0).localScale.z);
                comandButtons.transform.GetChild(2).GetChild(1).localScale = new Vector3(valRight, valTop, comandButtons.transform.GetChild(2).GetChild(1).localScale.z);
                comandButtons.transform.GetChild(2).GetChild(2).localScale = new Vector3(valRight, valBottom, comandButtons.transform.GetChild(2).GetChild(2).localScale.z);
                comandButtons.transform.GetChild(2).GetChild(3).localScale = new Vector3(valRight, valBottom, comandButtons.transform.GetChild(2).GetChild(3).localScale.z);





            }

        }














        if (CommunicationColoringPages.Editor)  
        {

            // In mouse mode the names and the hit are refreshed on every frame, not only on a
            // press, so at button-up rez2dKamera holds this frame's raycast.
            name = this.gameObject.name;
            nameClose = this.gameObject.transform.GetChild(1).GetChild(0).gameObject.name;
            nameScale = this.gameObject.transform.GetChild(1).GetChild(1).gameObject.name;
            rez2dKamera = RaycastFunctCamera(Input.mousePosition);

            if (Input.GetMouseButtonDown(0))
            {
                name = this.gameObject.name;
                nameClose = this.gameObject.transform.GetChild(1).GetChild(0).gameObject.name;
                nameScale = this.gameObject.transform.GetChild(1).GetChild(1).gameObject.name;
                rez2dKamera = RaycastFunctCamera(Input.mousePosition);
                // Press point at the same depth of 30, used both as the start of the drag and for
                // the handle distance.
                MouseStartPos = rtCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 30));

                // Unlike the touch path, a click on the body does not resize the collider here.
                if (rez2dKamera == name)
                {

                    if (GameObject.Find("PaintScreen") != null)
                    {
                        GameObject.Find("PaintScreen").SendMessage("ActivateStickerOnClick");


                    }


                    comandButtons.SetActive(true);
                    moveSticker = true;
                    startObjectPos = this.gameObject.transform.localPosition;



                }
                else if (rez2dKamera == nameScale)
                {

                    scaleSticker = true;
                    StartScale = this.gameObject.transform.localScale.x;
                    PocetnoRastojanje = Vector2.Distance(MouseStartPos, this.gameObject.transform.position);


                }
                else if (rez2dKamera != name && rez2dKamera.Contains("CloseButton") == false)
                {
                    comandButtons.SetActive(false);

                }

            }
            else if (Input.GetMouseButton(0))
            {
                // If both flags were set, scaling wins over moving.
                if (scaleSticker)
                {

                    MouseEndPos = rtCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 30));
                    float novoRastojanje = Vector2.Distance(MouseEndPos, this.gameObject.transform.position);
                    // Same ratio as in touch scaling, but based on StartScale captured at the
                    // mouse press.
                    float NoviFaktor = novoRastojanje * StartScale / PocetnoRastojanje;
                    NoviFaktor = Mathf.Clamp(NoviFaktor, 1.0f, 4.0f);
                    this.gameObject.transform.localScale = new Vector3(NoviFaktor, NoviFaktor, NoviFaktor);




                    float val = this.gameObject.transform.localScale.x;
                    float valK = -0.2f * val + 1.2f;

                    comandButtons.transform.GetChild(0).localScale = new Vector3(valK, valK, valK);
                    comandButtons.transform.GetChild(1).localScale = new Vector3(valK, valK, valK);


                    float valRight = -0.365248f * val + 2.060992f;
                    float valTop = -0.13229f * val + 41.38916f;
                    float valBottom = -0.24181667f * val + 40.467266f;



                    comandButtons.transform.GetChild(2).GetChild(0).localScale = new Vector3(valRight, valTop, comandButtons.transform.GetChild(2).GetChild(0).localScale.z);
                    comandButtons.transform.GetChild(2).GetChild(1).localScale = new Vector3(valRight, valTop, comandButtons.transform.GetChild(2).GetChild(1).localScale.z);
                    comandButtons.transform.GetChild(2).GetChild(2).localScale = new Vector3(valRight, valBottom, comandButtons.transform.GetChild(2).GetChild(2).localScale.z);
                    comandButtons.transform.GetChild(2).GetChild(3).localScale = new Vector3(valRight, valBottom, comandButtons.transform.GetChild(2).GetChild(3).localScale.z);





                    float Angle = 0;
                    Angle = (180 / Mathf.PI) * Mathf.Atan2(MouseEndPos.y - this.gameObject.transform.position.y, MouseEndPos.x - this.gameObject.transform.position.x);
                    this.gameObject.transform.eulerAngles = new Vector3(0, 0, Angle + 45);



                }
                else if (moveSticker)
                {



                    MousePos = rtCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 30));
                    float MouseMoveX = MousePos.x - MouseStartPos.x;
                    float MouseMoveY = MousePos.y - MouseStartPos.y;
                    // Adds the mouse's world XY offset to the start position and keeps the current
                    // z.
                    this.gameObject.transform.localPosition = new Vector3(startObjectPos.x + MouseMoveX, startObjectPos.y + MouseMoveY, this.gameObject.transform.localPosition.z);



                }




            }
            else if (Input.GetMouseButtonUp(0))
            {

                // Release rules match the touch path: the close handle destroys, the scale handle
                // shows the buttons, and the plane or "Block" hides them.
                string rez = RaycastFunctCamera(Input.mousePosition);

                if (moveSticker)
                {
                    moveSticker = false;
                }
                else if (scaleSticker)
                {
                    scaleSticker = false;
                }

                if (rez2dKamera == rez)
                {
                    if (rez2dKamera == nameScale)
                    {
                        comandButtons.SetActive(true);
                        this.gameObject.GetComponent<BoxCollider>().size = new Vector3(2.05f, 2.05f, 0.1f);
                    }
                    else if (rez2dKamera == nameClose)
                    {
                        Destroy(this.gameObject);

                    }
                    else if (rez2dKamera == "PaintPlaneCol")
                    {
                        comandButtons.SetActive(false);
                        this.gameObject.GetComponent<BoxCollider>().size = new Vector3(0.7f, 0.6f, 0.1f);
                    }
                    else if (rez2dKamera == "Block")
                    {
                        comandButtons.SetActive(false);
                        this.gameObject.GetComponent<BoxCollider>().size = new Vector3(0.7f, 0.6f, 0.1f);
                    }
                }



            }

        }







    }



    /// <summary>
    /// Casts a ray through rtCamera at the screen point (its z raised by 4.71) and returns the name
    /// of the first collider within 50 units, or an empty string, never null, which the callers'
    /// Contains checks rely on.
    /// </summary>
    string RaycastFunctCamera(Vector3 tach)
    {


        Vector3 fwd = tach + Vector3.forward * 4.71f;
        RaycastHit hit;
        Ray ray = rtCamera.ScreenPointToRay(fwd);

        if (Physics.Raycast(ray, out hit, 50f))
        {


            return hit.transform.name;


        }

        return string.Empty;
    }


}
