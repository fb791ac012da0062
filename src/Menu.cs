/// <summary>
/// Runs the main menu with Unity's immediate-mode GUI, keeping music and sound settings as the
/// strings "True" and "False" under the PlayerPrefs keys "MusicOn" and "SoundOn". Start normalizes
/// both keys. OnGUI draws toggle buttons that rewrite the keys, and Update reads "MusicOn" every
/// frame to switch the attached AudioSource on or off. The static isQuit flag, flipped by Escape in
/// Update, makes OnGUI show either the menu or a quit confirmation panel. The play button starts
/// the Load coroutine and loads scene index 1.
/// </summary>
public class Menu : UnityEngine.MonoBehaviour {
    public UnityEngine.Texture musicOnText;
    public UnityEngine.Texture musicOffText;
    public UnityEngine.Texture texSoundOn;
    public UnityEngine.Texture texSoundOff;
    public UnityEngine.Texture texQuit;
    public UnityEngine.Texture BG;
    public UnityEngine.Texture soundPop;
    public UnityEngine.Texture closebuttondialog;
    public UnityEngine.GUISkin mySkin;
    public UnityEngine.GameObject textur;
    /// <summary>
    /// Screen size cached by the constructor; most rects are fractions of it, so on a 1920x1080
    /// screen the music button is Rect(192, 464.4, 345.6, 183.6).
    /// </summary>
    private float SW;
    private float SH;
    private bool soundSetting;
    public UnityEngine.Texture title;

    /// <summary>
    /// Static, so its value is shared by every Menu instance rather than held per component.
    /// </summary>
    public static bool isQuit;

    private bool istexTryMe;
    public UnityEngine.AudioClip buttonClick;
    public bool closeDialog;
    public UnityEngine.Texture download;
    /// <summary>
    /// Square with sides of 25.6% of screen height, anchored bottom-left: a 1000-pixel-high screen
    /// gives Rect(0, 744, 256, 256).
    /// </summary>
    private UnityEngine.Rect rectTryMe;
    public Menu() {
        SW = UnityEngine.Screen.width;
        SH = UnityEngine.Screen.height;
        istexTryMe = true;
        closeDialog = true;
        rectTryMe = new UnityEngine.Rect(0f, UnityEngine.Screen.height - UnityEngine.Screen.height * 0.256f, UnityEngine.Screen.height * 0.256f, UnityEngine.Screen.height * 0.256f);
    }

    /// <summary>
    /// Forwards to loadDisplayAd, whose body is empty here.
    /// </summary>
    public virtual void onModuleFailedEvent() {
        loadDisplayAd();
    }

    public virtual void loadDisplayAd() {
    }

    public virtual void Start() {
        // Only an exact "False" is kept; any other value, such as an unset key, is written back as
        // "True", so later string checks see one of the two values.
        if (UnityEngine.PlayerPrefs.GetString("MusicOn") == "False") {
            UnityEngine.PlayerPrefs.SetString("MusicOn", "False");
            UnityEngine.PlayerPrefs.Save();
        }
        else {
            UnityEngine.PlayerPrefs.SetString("MusicOn", "True");
            UnityEngine.PlayerPrefs.Save();
        }
        if (UnityEngine.PlayerPrefs.GetString("SoundOn") == "False") {
            UnityEngine.PlayerPrefs.SetString("SoundOn", "False");
            UnityEngine.PlayerPrefs.Save();
        }
        else {
            UnityEngine.PlayerPrefs.SetString("SoundOn", "True");
            UnityEngine.PlayerPrefs.Save();
        }

        LoadMyResources();
    }

    public virtual void Update() {
        // Releases every position and rotation lock on the attached Rigidbody each frame.
        rigidbody.constraints = UnityEngine.RigidbodyConstraints.None;
        // GetKeyDown fires once per press, so each Escape press switches between the menu and the
        // quit panel.
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape)) isQuit = !isQuit;
        // Audio follows the saved flag every frame, so music turned off in OnGUI stops on the
        // next Update.
        if (UnityEngine.PlayerPrefs.GetString("MusicOn") == "True") {
            UnityEngine.AudioListener.volume = 1f;
            audio.enabled = true;
        }
        if (UnityEngine.PlayerPrefs.GetString("MusicOn") == "False") audio.enabled = false;
    }

    public virtual void OnGUI() {
        UnityEngine.GUI.skin = mySkin;
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(SW * 0.05f, SH * 0.001f, SW * 0.28f, SH), BG);
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width * 0.6f, UnityEngine.Screen.height * 0.06f, UnityEngine.Screen.width * 0.4f, UnityEngine.Screen.height * 0.6f), title);
        if (!isQuit) {
            // The button shows the current state, and a click writes the opposite value; Update
            // applies it to the AudioSource on the next frame.
            if (UnityEngine.PlayerPrefs.GetString("MusicOn") == "True") {
                if (UnityEngine.GUI.Button(new UnityEngine.Rect(SW * 0.1f, SH * 0.43f, SW * 0.18f, SH * 0.17f), musicOnText, mySkin.customStyles[0])) {
                    UnityEngine.PlayerPrefs.SetString("MusicOn", "False");
                    UnityEngine.PlayerPrefs.Save();
                }
            }
            else {
                if (UnityEngine.GUI.Button(new UnityEngine.Rect(SW * 0.1f, SH * 0.43f, SW * 0.18f, SH * 0.17f), musicOffText, mySkin.customStyles[0])) {
                    // The source is switched on before PlayOneShot so that the click can be heard
                    // while music is still marked off.
                    audio.enabled = true;
                    if (UnityEngine.PlayerPrefs.GetString("SoundOn") == "True") audio.PlayOneShot(buttonClick, 2f);
                    UnityEngine.PlayerPrefs.SetString("MusicOn", "True");
                    UnityEngine.PlayerPrefs.Save();
                }
            }

            if (UnityEngine.PlayerPrefs.GetString("SoundOn") == "True") {
                if (UnityEngine.GUI.Button(new UnityEngine.Rect(SW * 0.1f, SH * 0.6f, SW * 0.18f, SH * 0.17f), texSoundOn, mySkin.customStyles[0])) {
                    UnityEngine.PlayerPrefs.SetString("SoundOn", "False");
                    UnityEngine.PlayerPrefs.Save();
                }
            }
            else {
                // The click plays without checking "SoundOn", because this button is what turns
                // sound on.
                if (UnityEngine.GUI.Button(new UnityEngine.Rect(SW * 0.1f, SH * 0.6f, SW * 0.18f, SH * 0.17f), texSoundOff, mySkin.customStyles[0])) {
                    audio.PlayOneShot(buttonClick, 2f);
                    UnityEngine.PlayerPrefs.SetString("SoundOn", "True");
                    UnityEngine.PlayerPrefs.Save();
                }
            }

            // closeDialog starts true, and one click hides this button for as long as this
            // component lives.
            if (closeDialog && UnityEngine.GUI.Button(new UnityEngine.Rect(SW * 0.73f, SH * 0.21f, SW * 0.04f, SH * 0.06f), string.Empty, mySkin.customStyles[0])) {
                closeDialog = false;
                soundSetting = false;
            }
            // The play button uses the skin's second custom style; the other menu buttons use the
            // first.
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(SW * 0.1f, SH * 0.26f, SW * 0.18f, SH * 0.13f), string.Empty, mySkin.customStyles[1])) {
                StartCoroutine(Load());
                UnityEngine.Application.LoadLevel(1);
                if (UnityEngine.PlayerPrefs.GetString("SoundOn") == "True") audio.PlayOneShot(buttonClick, 2f);
            }
        }
        else {
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(SW * 0.25f, SH * 0.3f, SW * 0.5f, SH * 0.421f), texQuit);
            // Width and height both scale with SH, so the button keeps its shape across aspect
            // ratios.
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(SW * 0.27f, SH * 0.618f, SH * 0.125f, SH * 0.065f), string.Empty, mySkin.customStyles[0])) UnityEngine.Application.Quit();
            // Clears isQuit, which returns the screen to the main menu on the next OnGUI pass.
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(SW * 0.65f, SH * 0.62f, SH * 0.125f, SH * 0.065f), string.Empty, mySkin.customStyles[0])) isQuit = false;
            UnityEngine.MonoBehaviour.print("Yes button clicked");
        }
    }

    public virtual void LoadMyResources() {
    }

    /// <summary>
    /// Shows Unity's large Android activity indicator, then yields once, so the coroutine ends on a
    /// later frame.
    /// </summary>
    public virtual System.Collections.IEnumerator Load() {
        UnityEngine.Handheld.SetActivityIndicatorStyle(UnityEngine.AndroidActivityIndicatorStyle.Large);
        UnityEngine.Handheld.StartActivityIndicator();

        yield return new UnityEngine.WaitForSeconds(0f);
    }

    public virtual void Main() {
    }
}
