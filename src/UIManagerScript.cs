/*
 * Opens and closes the game's UI panels through one component that registers itself as a static
 * instance in Awake. Most IsEnable... setters start WaitAndOpen, which fires an Animator "show" or
 * "hide" trigger, switches the shared backImage right away and only sets the panel's active state
 * after a short delay. The pause panel instead slides on screen or off it with Move, and its
 * setter first stops every coroutine on this component. Each getter reads activeSelf, so right
 * after a setter call it can still report the old state until the delay ends. The rate-us flag is
 * kept in PlayerPrefs, so it lasts between sessions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIManagerScript : MonoBehaviour
{
    public GameObject gameOverPanel;
    public GameObject backImage;
    public GameObject startUpPanel;
    public GameObject noMoreMovesPanel;
    public GameObject pausePanel;
    public GameObject themeChangerPanel;
    public GameObject watchVideoAlertPanel;
    public GameObject fbLeaderboard;
    public GameObject settingPanel;

    /// <summary>
    /// Set in Awake; if several copies exist, the last one to wake is the one Instance returns.
    /// </summary>
    static UIManagerScript uiInstance = null;

    string lastPanelname = string.Empty;
    /// <summary>
    /// Only kept in memory, so unlike the rate-us flag it starts over at zero each run.
    /// </summary>
    int rateUsPanelCounter;

    /// <summary>
    /// Holds the running slide so a newer pause or resume can stop it before starting its own.
    /// </summary>
    IEnumerator pauseCoroutine = null;

    void Awake()
    {
        uiInstance = this;
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    public static UIManagerScript Instance
    {
        get { return uiInstance; }
    }
    public bool IsEnableGameOverPanel
    {
        set
        {
            if (value)
            {
                // Opening the game-over panel also shows backImage behind it; closing it hides
                // backImage.
                StartCoroutine(WaitAndOpen(gameOverPanel, value, 0.3f, true));
            }
            else
            {
                StartCoroutine(WaitAndOpen(gameOverPanel, value, 0.3f, false));
            }
        }
        get
        {
            return gameOverPanel.activeSelf;
        }
    }

    public bool IsEnableStartUpPanel
    {
        set
        {
            if (value)
            {
                StartCoroutine(WaitAndOpen(startUpPanel, value, 0.4f, true));
            }
            else
            {
                // Hiding waits 0.5 s for the "hide" animation before deactivating, while showing
                // waits 0.4 s.
                StartCoroutine(WaitAndOpen(startUpPanel, value, 0.5f, false));
            }
        }
        get
        {
            return startUpPanel.activeSelf;
        }
    }

    public bool IsEnablePausePanel
    {
        set
        {
            // Stops every coroutine on this component, including any pending WaitAndOpen, so a
            // panel that is mid-transition stays in whatever state it has reached.
            StopAllCoroutines();
            if (value)
            {
                StartCoroutine(PauseCoroutine(true));
            }
            else
            {
                StartCoroutine(PauseCoroutine(false));
            }

        }

        get { return pausePanel.activeSelf; }
    }

    IEnumerator PauseCoroutine(bool isVal)
    {
        if (pauseCoroutine != null)
        {
            StopCoroutine(pauseCoroutine);
        }
        if (isVal)
        {
            pausePanel.SetActive(true);
            // Slides from wherever the panel is now, so an interrupted slide carries on smoothly
            // from its current position.
            pauseCoroutine = Move(pausePanel, pausePanel.GetComponent<RectTransform>().anchoredPosition, new Vector2(0, 0), 0.2f);

            yield return StartCoroutine(pauseCoroutine);
        }
        else
        {

            // y = 2000 moves the panel well off screen before it is deactivated.
            pauseCoroutine = Move(pausePanel, pausePanel.GetComponent<RectTransform>().anchoredPosition, new Vector2(0, 2000), 0.2f);

            yield return StartCoroutine(pauseCoroutine);
            // Deactivation waits until the slide has finished, so the panel stays visible while it
            // moves out.
            pausePanel.SetActive(false);
        }
    }
    public bool IsEnableNoMoreMovesPanel
    {
        set
        {
            if (value)
            {
                StartCoroutine(WaitAndOpen(noMoreMovesPanel, value, 0.5f, true));
            }
            else
            {
                StartCoroutine(WaitAndOpen(noMoreMovesPanel, value, 0.5f, false));
            }
        }
        get { return noMoreMovesPanel.activeSelf; }
    }
    public bool IsEnableThemChangerPanel
    {
        set
        {
            if (value)
            {
                StartCoroutine(WaitAndOpen(themeChangerPanel, value, 0.5f, true));
            }
            else
            {
                StartCoroutine(WaitAndOpen(themeChangerPanel, value, 0.5f, false));
            }
        }
        get { return themeChangerPanel.activeSelf; }
    }

    public bool IsEnableWatchVideoAlertPanel
    {
        set
        {
            if (value)
            {
                StartCoroutine(WaitAndOpen(watchVideoAlertPanel, value, 0.5f, true));
            }
            else
            {
                StartCoroutine(WaitAndOpen(watchVideoAlertPanel, value, 0.5f, false));
            }
        }
        get { return watchVideoAlertPanel.activeSelf; }
    }

    public bool IsEnableFBLeaderboar
    {
        set
        {
            if (value)
            {

                // A delay of 0 applies the active state after a single yield, with no time for an
                // animation.
                StartCoroutine(WaitAndOpen(fbLeaderboard, value, 0, true));
            }
            else
            {
                StartCoroutine(WaitAndOpen(fbLeaderboard, value, 0.5f, false));
            }
        }
        get { return fbLeaderboard.activeSelf; }
    }
    public bool IsEnableSettingPanel
    {
        set
        {
            if (value)
            {

                StartCoroutine(WaitAndOpen(settingPanel, value, 0, true));
            }
            else
            {
                StartCoroutine(WaitAndOpen(settingPanel, value, 0.7f, false));
            }
        }
        get { return settingPanel.activeSelf; }
    }

    public string LastPanelName
    {
        set
        {
            lastPanelname = value;
        }
        get { return lastPanelname; }
    }
    public int RateUsPanelCounter
    {
        set
        {
            rateUsPanelCounter = value;
        }
        get
        {
            return rateUsPanelCounter;
        }
    }

    /// <summary>
    /// Stored inverted: true is saved as 0 and false as 1.
    /// </summary>
    public bool IsOpenRateUsPanel
    {
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("isOpenRateUsPanel", 0);
            }
            else
            {
                PlayerPrefs.SetInt("isOpenRateUsPanel", 1);
            }
        }
        get
        {
            // A missing key is first written as 0, so the panel counts as open-able on the first
            // run.
            if (!PlayerPrefs.HasKey("isOpenRateUsPanel"))
            {
                PlayerPrefs.SetInt("isOpenRateUsPanel", 0);

            }
            if (PlayerPrefs.GetInt("isOpenRateUsPanel") == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
    /// <summary>
    /// gm is the panel, isEnable its final state, t the wait in seconds, and isEnableBackground
    /// decides backImage at once. Example: hiding the start-up panel fires "hide", turns backImage
    /// off, then deactivates the panel 0.5 s later.
    /// </summary>
    IEnumerator WaitAndOpen(GameObject gm, bool isEnable, float t, bool isEnableBackground)
    {

        Animator animPanel = gm.GetComponent<Animator>();
        if (animPanel != null)
        {
            if (isEnable)
            {

                // The panel must be active before "show" is triggered, or its Animator would not
                // run the animation.
                gm.SetActive(true);
                animPanel.SetTrigger("show");
            }
            else
            {

                animPanel.SetTrigger("hide");
            }


        }

        if (isEnableBackground)
        {
            backImage.SetActive(true);
        }
        else
        {
            backImage.SetActive(false);
        }
        yield return new WaitForSeconds(t);
        // Without an Animator the only visible change is this delayed switch.
        gm.SetActive(isEnable);

    }
    /// <summary>
    /// Moves gm's anchoredPosition from from to to over time seconds, one step per frame.
    /// </summary>
    IEnumerator Move(GameObject gm, Vector2 from, Vector2 to, float time)
    {
        // Example: time 0.2 gives a rate of 5, so at 60 fps i rises about 0.083 per frame and the
        // slide takes about 12 frames.
        float rate = 1.0f / time;
        float i = 0.0f;
        RectTransform rectTrans = gm.GetComponent<RectTransform>();
        while (i < 1.0)
        {
            i += rate * Time.deltaTime;
            // Vector2.Lerp clamps i to 1, so the last step lands exactly on to even if i goes past
            // 1.
            rectTrans.anchoredPosition = Vector2.Lerp(from, to, i);// Set the position
            yield return 0;
        }
    }
}
