/*
 * Drives the start-up menu: it paints the background and panel white or near-black from
 * GridManagerScript.Instance.IsLight and swaps the light and sound button sprites to match the
 * current flags. Each button handler plays the click clip through AudioManager and then acts on a
 * shared singleton: toggling theme or sound, opening other panels through UIManagerScript, showing
 * the leaderboard, opening the rate-us URL or buying the no-ads item through Soomla's
 * StoreInventory. The play button shows an interstitial, builds a square or hex grid, deals the
 * first shape and hides this panel. The theme colours are applied in Start and again in OnEnable,
 * so they are refreshed each time the panel is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using Soomla.Store;
using Soomla;

public class StartUpPanelScript : MonoBehaviour
{

    public SpriteRenderer background;
    public Image startpanel;
    /// <summary>
    /// Index 1 is used in light mode and index 0 in dark mode.
    /// </summary>
    public Sprite[] lightbuttonSprite;

    public Image lightButton;

    /// <summary>
    /// Index 0 is shown while sound is on and index 1 while it is off.
    /// </summary>
    public Sprite[] soundButtonSprites;
    public Image soundButton;

    /// <summary>
    /// Near-black used for dark mode; ThemePanelScript uses pure black for its own panel instead.
    /// </summary>
    Color blackTheme = new Color(0.1f, 0.1f, 0.1f, 1f);

    // Use this for initialization
    void Start()
    {

        // The analytics singleton is checked first, so the screen is logged only when that object
        // exists.
        if (GoogleAnalyticsV4.instance)
            GoogleAnalyticsV4.instance.LogScreen("Game Start");

        if (GridManagerScript.Instance.IsLight)
        {
            background.color = Color.white;
            startpanel.color = Color.white;
            lightButton.sprite = lightbuttonSprite[1];
        }
        else
        {
            background.color = blackTheme;
            startpanel.color = blackTheme;
            lightButton.sprite = lightbuttonSprite[0];
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
    void OnEnable()
    {
        // OnEnable can run before GridManagerScript has an instance, so the theme is skipped in
        // that case and Start applies it later; AudioManager.Instance is read without the same
        // check.
        if (GridManagerScript.Instance)
        {
            if (GridManagerScript.Instance.IsLight)
            {
                background.color = Color.white;
                startpanel.color = Color.white;
                lightButton.sprite = lightbuttonSprite[1];
            }
            else
            {
                background.color = blackTheme;
                startpanel.color = blackTheme;
                lightButton.sprite = lightbuttonSprite[0];
            }
        }
        if (AudioManager.Instance.IsSound)
        {
            soundButton.sprite = soundButtonSprites[0];
        }
        else
        {
            soundButton.sprite = soundButtonSprites[1];
        }
    }
    /// <summary>
    /// index 0 selects the square grid and any other value the hex grid, as decided in
    /// OnPlayCoroutine.
    /// </summary>
    public void OnPlayButtonClick(int index)
    {
        // The coroutine runs to its first yield before StartCoroutine returns, so the grid is
        // loaded and the panel hide is requested before the click sound is played.
        StartCoroutine(OnPlayCoroutine(index));
        AudioManager.Instance.PlayAudioClip(ConstanceAndTags.AUDIO_CLICK);

    }
    public void OnModeButtonClick()
    {
        AudioManager.Instance.PlayAudioClip(ConstanceAndTags.AUDIO_CLICK);
        // The flag is flipped first and the new value then picks the colours, so one click always
        // moves between the two looks.
        GridManagerScript.Instance.IsLight = !GridManagerScript.Instance.IsLight;
        if (GridManagerScript.Instance.IsLight)
        {
            background.color = Color.white;
            startpanel.color = Color.white;
            lightButton.sprite = lightbuttonSprite[1];
        }
        else
        {
            background.color = blackTheme;
            startpanel.color = blackTheme;
            lightButton.sprite = lightbuttonSprite[0];
        }
    }
    public void OnThemeButtonClick()
    {

        AudioManager.Instance.PlayAudioClip(ConstanceAndTags.AUDIO_CLICK);

        // Both panel changes go through UIManagerScript's timed transitions, so the start-up panel
        // plays its hide while the theme panel plays its show.
        UIManagerScript.Instance.IsEnableStartUpPanel = false;
        UIManagerScript.Instance.IsEnableThemChangerPanel = true;
    }
    public void OnLeaderboadButtonClick()
    {
        AudioManager.Instance.PlayAudioClip(ConstanceAndTags.AUDIO_CLICK);
        LeaderBoardManager.Instance.ShowLeaderboard();
    }

    public void OnRateUsButtonClick()
    {
        AudioManager.Instance.PlayAudioClip(ConstanceAndTags.AUDIO_CLICK);
        Application.OpenURL(ConstanceAndTags.AndroidRateUsUrl);
    }
    public void OnRemoveAdsButtonClick()
    {
        AudioManager.Instance.PlayAudioClip(ConstanceAndTags.AUDIO_CLICK);
        // Starts a purchase for the no-ads item through Soomla's StoreInventory, using the item id
        // from MyIAPAssets.
        StoreInventory.BuyItem(Soomla.AssetsExample.MyIAPAssets.NO_ADDS.ItemId);
    }
    public void OnSettingButtonClick()
    {
        AudioManager.Instance.PlayAudioClip(ConstanceAndTags.AUDIO_CLICK);
        UIManagerScript.Instance.IsEnableSettingPanel = true;
    }
    public void OnSoundButtonClick()
    {
        AudioManager.Instance.PlayAudioClip(ConstanceAndTags.AUDIO_CLICK);
        // IsSound and IsMusic are each inverted on their own, so if they ever differ they keep
        // differing after every click.
        AudioManager.Instance.IsSound = !AudioManager.Instance.IsSound;
        AudioManager.Instance.IsMusic = !AudioManager.Instance.IsMusic;
        // Only the sprite depends on IsSound; both branches restart the in-game loop with the
        // IsMusic value.
        if (AudioManager.Instance.IsSound)
        {
            soundButton.sprite = soundButtonSprites[0];
            AudioManager.Instance.StartInGameLoop(AudioManager.Instance.IsMusic);
        }
        else
        {
            soundButton.sprite = soundButtonSprites[1];
            AudioManager.Instance.StartInGameLoop(AudioManager.Instance.IsMusic);
        }
    }
    /// <summary>
    /// Unlike OnLeaderboadButtonClick, this handler shows the leaderboard without playing the click
    /// clip.
    /// </summary>
    public void OnLeaderBoardButtonClick()
    {
        LeaderBoardManager.Instance.ShowLeaderboard();
    }
    IEnumerator OnPlayCoroutine(int index)
    {
        // The interstitial is requested before the grid is built, so the ad call comes ahead of
        // the panel change.
        GoogleAdsManager.Instance.ShowInterstitial();

        if (index == 0)
            GridManagerScript.Instance.LoadSquareGrid();
        else
            GridManagerScript.Instance.LoadHexGrid();
        ShapeManagerScript.Instance.GetNewShape();
        UIManagerScript.Instance.IsEnableStartUpPanel = false;
        // Set last, after the grid and the first shape exist and the panel hide has been
        // requested.
        GoogleAdsManager.Instance.isShowTimerInterstitial = true;

        // All the work above runs on the first step; this yield only ends the coroutine a frame
        // later.
        yield return 0;
    }
}
