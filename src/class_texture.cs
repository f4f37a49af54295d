/*
 * Drives one GUITexture element of a menu: it sizes and places the texture in pixels from screen
 * percentages, slides it in and out across a screen edge, and turns touches on it into actions
 * such as pausing, saving a PlayerPrefs value, sending messages or loading a level. Whether it
 * shows depends on per-texture PlayerPrefs conditions checked every two seconds of real time, and
 * on whether its parent carries the root's name, which a click with clickActivate changes. Start
 * adds an AudioSource and runs init once; Update runs init again every frame before positioning,
 * so layout follows the screen size and the scale pulse advances one step per frame.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

[Serializable]
public class class_texture : MonoBehaviour
{
    public bool @dynamic;
    public Texture dynamicNormal;
    public Texture dynamicPush;
    private bool push;
    private int pushId;
    public Texture[] texture;
    public string[] strictTag;
    public float[] strictId;
    public float depth;
    public bool mirror;
    public float sizePercent = 50;
    public bool fullscreen;
    public Vector2 offsetIpad;
    public Vector2 offsetIphone;
    public bool alignLeft;
    public bool alignRight;
    public bool alignTop;
    public bool alignBottom;
    public bool animateTop;
    public bool animateBottom;
    public bool animateRight;
    public bool animateLeft;
    public bool animateHide = true;
    public bool animateScale;
    /// <summary>
    /// A non-empty value becomes the root's name on click, and it also turns on touch handling;
    /// without it or dynamic, no click action runs.
    /// </summary>
    public string clickActivate;
    public string clickSaveTag;
    public float clickSaveId;
    public string clickMessage;
    public GameObject clickMessageTarget;
    public string clickMessage1;
    public GameObject clickMessageTarget1;
    public bool clickAnimated = true;
    public string clickBrowse;
    public float clickLevel = -1;
    public string clickLevelText;
    public bool clickPause;
    public bool clickUnPause;
    public AudioClip audioAppear;
    public AudioClip audioClick;
    public float audioVolume = 1;
    public GUIStyle myStyle;
    public bool debug;
    private float debugTimer;
    private float waitForSecond = 2;
    private float id;
    private float alignPos;
    private float alignPosY;
    private float height;
    private float width;
    private float offX;
    private float offY;
    /// <summary>
    /// Top-left corner in pixels, measured down from the top of the screen.
    /// </summary>
    private Vector2 myPos;
    private float aniClick;
    private AudioSource myAudio;
    private bool audioOnStart;
    private bool audioOnClose;
    private bool texRefresh;
    private bool reachPos;
    private Texture theTexture;
    private float destroyTime;
    private bool destroyMe;
    private float timeKeep;
    private float mySin;
    private float temp;
    private Rect myRect;
    private bool show;
    private string show_tag;
    private float scaleAni;
    private bool scaleFlip;
    private bool hide;
    private bool press;
    private bool down;
    public virtual void Start()
    {
        myAudio = ((AudioSource)gameObject.AddComponent(typeof(AudioSource)));
        myAudio.rolloffMode = AudioRolloffMode.Linear;
        myAudio.minDistance = 10000;
        myAudio.playOnAwake = false;
        myAudio.volume = audioVolume;
        transform.root.transform.position = Vector3.zero;
        // Backdating timeKeep by the interval lets the first Update run the PlayerPrefs check at
        // once instead of two seconds later.
        timeKeep -= waitForSecond;
        aniClick = 0;
        init();
        meParent();
        // Each animate flag starts the element just past its screen edge so the first frames slide
        // it in; later checks override earlier ones.
        if (animateTop)
        {
            myPos = new Vector2(alignPos + offX, - height);
        }
        if (animateBottom)
        {
            myPos = new Vector2(alignPos + offX, Screen.height + height);
        }
        if (animateRight)
        {
            myPos = new Vector2(Screen.width + width, offY);
        }
        if (animateLeft)
        {
            myPos = new Vector2(- width, offY);
        }
    }

    /// <summary>
    /// Copies animateHide to every direct child that has a class_texture, so those children hide
    /// the same way as this element.
    /// </summary>
    public virtual void meParent()
    {
        foreach (Transform tr in transform) {
            if ((class_texture) tr.gameObject.GetComponent("class_texture") != null)
            {
                ((class_texture) tr.gameObject.GetComponent("class_texture")).animateHide = animateHide;
            }
        }
    }

    public virtual void init()
    {
        // One step per call: scaleAni rises by 0.01 until it reaches 0.02, then falls to 0 or
        // below, where animateScale switches itself off.
        if (animateScale)
        {
            if (scaleFlip)
            {
                scaleAni -= 0.01f;
                if (!(scaleAni > 0))
                {
                    scaleFlip = false;
                    animateScale = false;
                }
            }
            else
            {
                scaleAni += 0.01f;
                if (!(scaleAni < 0.02f))
                {
                    scaleFlip = true;
                }
            }
        }
        float ratio = Screen.width;
        ratio /= Screen.height;
        if (!fullscreen)
        {
            // The texture width cancels out, so width is sizePercent of the screen: 50% of 1000 px
            // is 500 px, and a 200x100 texture then gets height 250, keeping its aspect ratio.
            width = Screen.width * (GetComponent<GUITexture>().texture.width * sizePercent / 100) / GetComponent<GUITexture>().texture.width;
            height = GetComponent<GUITexture>().texture.height * width / GetComponent<GUITexture>().texture.width;
        }
        else
        {
            width = Screen.width;
            height = Screen.height;
        }
        transform.localScale = new Vector3(scaleAni, scaleAni, scaleAni);
        if (!(ratio <= 1.4f))
        {
            offX = Screen.width * offsetIphone.x / 100;
            offY = Screen.height * offsetIphone.y / 100;
        }
        else
        {
            offX = Screen.width * offsetIpad.x / 100;
            offY = Screen.height * offsetIpad.y / 100;
        }
        if (alignRight)
        {
            alignPos = Screen.width - width;
        }
        // Left is checked after right and wins if both are set; with neither, the element is
        // centred, and Screen.width / 2 is integer division.
        if (alignLeft)
        {
            alignPos = 0;
        }
        if (!alignRight && !alignLeft)
        {
            alignPos = Screen.width / 2 - width / 2;
        }
        if (alignTop)
        {
            alignPosY = 0;
        }
        if (alignBottom)
        {
            alignPosY = Screen.height - height;
        }
        if (!alignTop && !alignBottom)
        {
            alignPosY = Screen.height / 2 - height / 2;
        }
    }

    public virtual void Update()
    {
        if (!(Time.realtimeSinceStartup <= timeKeep + waitForSecond))
        {
            timeKeep = Time.realtimeSinceStartup;
            show = false;
            // The last index whose PlayerPrefs value equals its strictId picks the texture;
            // strictTag and strictId need at least texture.Length entries.
            for (int i = 0; i < texture.Length; i++)
            {
                if ((strictTag[i] != String.Empty && strictId[i] == PlayerPrefs.GetFloat(strictTag[i])))
                {
                    show = true;
                    show_tag = strictTag[i];
                    GetComponent<GUITexture>().texture = texture[i];
                }
            }
        }
        // With no strict tags the element may always show; with tags it shows only if an entry
        // matched at the last check.
        if (strictTag.Length != 0)
        {
            if (show)
            {
                destroyMe = false;
            }
            else
            {
                destroyMe = true;
            }
        }
        else
        {
            destroyMe = false;
        }
        // A nested element shows only while its parent's name equals the root's name, which
        // clickActivate sets, so renaming the root switches which group is on screen; direct
        // children of the root always pass.
        if (transform.parent && transform.parent.name != transform.root.name)
        {
            destroyMe = true;
        }
        init();
        if (destroyMe)
        {
            if (animateHide)
            {
                if (animateTop)
                {
                    // Hiding eases 10% of the remaining distance per frame toward a spot twice the
                    // element's size past the edge, and counts as done within 2% of the screen
                    // width.
                    myPos = Vector2.Lerp(myPos, new Vector2(alignPos + offX, - height * 2), 0.1f);
                    if (Vector2.Distance(myPos, new Vector2(alignPos + offX, - height * 2)) < (Screen.width * 0.02f))
                    {
                        hide = true;
                    }
                }
                if (animateBottom)
                {
                    myPos = Vector2.Lerp(myPos, new Vector2(alignPos + offX, Screen.height + height * 2), 0.1f);
                    if (Vector2.Distance(myPos, new Vector2(alignPos + offX, Screen.height + height * 2)) < (Screen.width * 0.02f))
                    {
                        hide = true;
                    }
                }
                if (animateRight)
                {
                    myPos = Vector2.Lerp(myPos, new Vector2(Screen.width + width * 2, offY + alignPosY), 0.1f);
                    if (Vector2.Distance(myPos, new Vector2(Screen.width + width * 2, offY + alignPosY)) < (Screen.width * 0.02f))
                    {
                        hide = true;
                    }
                }
                if (animateLeft)
                {
                    myPos = Vector2.Lerp(myPos, new Vector2(-width * 2, offY + alignPosY), 0.1f);
                    if (Vector2.Distance(myPos, new Vector2(-width * 2, offY + alignPosY)) < (Screen.width * 0.02f))
                    {
                        hide = true;
                    }
                }
                if (!animateTop && !animateBottom && !animateRight && !animateLeft)
                {
                    myPos = new Vector2(alignPos + offX, - height * 2);
                    hide = true;
                }
            }
            else
            {
                myPos = new Vector2(alignPos + offX, - height * 2);
                hide = true;
            }
            // Clearing these lets the next show force a fresh PlayerPrefs check and play
            // audioAppear again.
            texRefresh = false;
            audioOnStart = false;
            if (audioAppear && !audioOnClose)
            {
                audioOnClose = true;
                myAudio.GetComponent<AudioSource>().clip = audioAppear;
                GetComponent<AudioSource>().Play();
            }
        }
        else
        {
            hide = false;
            audioOnClose = false;
            if (audioAppear && !audioOnStart)
            {
                audioOnStart = true;
                myAudio.GetComponent<AudioSource>().clip = audioAppear;
                GetComponent<AudioSource>().Play();
            }
            if (!texRefresh)
            {
                // -1 makes the check at the top of the next Update run at once, so a newly shown
                // element picks its texture without the two-second wait.
                timeKeep = -1;
                texRefresh = true;
            }
            if (animateTop || animateBottom || animateRight || animateLeft)
            {
                if (animateRight || animateLeft)
                {
                    // The axis the element does not slide along is snapped to its target, then
                    // both ease half the remaining distance per frame: 400 px away becomes 200,
                    // then 100.
                    myPos = new Vector2(myPos.x, alignPosY + offY);
                }
                if (animateTop || animateBottom)
                {
                    myPos = new Vector2(alignPos + offX, myPos.y);
                }
                myPos = Vector2.Lerp(myPos, new Vector2(offX + alignPos, offY + alignPosY), 0.5f);
            }
            else
            {
                myPos = new Vector2(alignPos + offX, alignPosY + offY);
            }
        }
        transform.localPosition = new Vector3(0, 1, depth);
        if (mirror)
        {
            // A negative width flips the texture horizontally; x is moved right by width so the
            // flipped image covers the same span.
            GetComponent<GUITexture>().pixelInset = new Rect((myPos.x + mySin + width), (- myPos.y - height), - width, height);
        }
        else
        {
            // myPos counts down from the top, so the inset's y is negated and shifted by height:
            // myPos.y 0 with height 100 gives an inset from -100 to 0.
            GetComponent<GUITexture>().pixelInset = new Rect((myPos.x + mySin), (- myPos.y - height), width, height);
        }
        press = false;
        if (clickActivate != String.Empty || @dynamic)
        {
            // The pushed texture is reset every frame and set again only while a touch is on the
            // element, so it reverts once the touch leaves.
            if (@dynamic && GetComponent<GUITexture>().texture == dynamicPush)
            {
                GetComponent<GUITexture>().texture = dynamicNormal;
            }
            foreach (Touch touch in Input.touches)
            {
                if (ButtonTouch(touch.position, myPos.x + mySin, myPos.y, width, height))
                {
                    press = true;
                    if (@dynamic && GetComponent<GUITexture>().texture == dynamicNormal)
                    {
                        GetComponent<GUITexture>().texture = dynamicPush;
                    }
                }
            }
        }
        if (press)
        {
            // down makes the actions fire once per press: on the first frame with a touch inside,
            // and not again until a frame with none.
            if (!down)
            {
                aniClick = 1;
                animateScale = true;
                down = true;
                if (clickPause)
                {
                    Time.timeScale = 0;
                }
                // With both flags set, the unpause runs last and the time scale ends at 1.
                if (clickUnPause)
                {
                    Time.timeScale = 1;
                }
                if (clickActivate != String.Empty)
                {
                    transform.root.name = clickActivate;
                }
                if (clickSaveTag != String.Empty)
                {
                    PlayerPrefs.SetFloat(clickSaveTag, clickSaveId);
                }
                if (!String.IsNullOrEmpty(clickMessage))
                {
                    clickMessageTarget.SendMessage(clickMessage);
                }
                if (!String.IsNullOrEmpty(clickMessage1))
                {
                    clickMessageTarget1.SendMessage(clickMessage1);
                }
                aniClick = 0;
                mySin = 0;
                if (clickBrowse != String.Empty)
                {
                    Application.OpenURL(clickBrowse);
                }
                if (clickLevel != -1)
                {
                    Application.LoadLevel((int) clickLevel);
                }
                if (!String.IsNullOrEmpty(clickLevelText))
                {
                    Application.LoadLevel(clickLevelText);
                }
                // The click sound is skipped while the source is still playing, for example the
                // appear sound.
                if (GetComponent<AudioSource>() && audioClick && !GetComponent<AudioSource>().isPlaying)
                {
                    myAudio.GetComponent<AudioSource>().clip = audioClick;
                    GetComponent<AudioSource>().Play();
                }
            }
        }
        else
        {
            down = false;
        }
        if (!(aniClick <= 0) && aniClick<2 && clickAnimated && clickActivate != String.Empty)
        {
            aniClick += 0.05f;
        }
        if (Vector2.Distance(myPos, new Vector2(alignPos + offX, alignPosY + offY)) < (Screen.width * 0.02f) && !reachPos)
        {
            reachPos = true;
        }
    }

    public virtual bool ButtonTouch(Vector3 pos, float x, float y, float width, float height)
    {
        // Touch y counts up from the screen bottom, so Screen.height - pos.y puts it in myPos's
        // top-down frame; edges are excluded.
        return !(pos.x <= x) && !(pos.x >= x + width) && !(Screen.height - pos.y <= y) && !(Screen.height - pos.y >= y + height);
    }
}
