/*
 * Drives the menu panels through their button handlers and checks what they show: the pause slide
 * and ad timer, restart, theme cycling and selection, light mode, sound and music, and the setting
 * panel. Choices such as the theme and the sound switch are checked again after Load, which
 * rebuilds the scene but keeps PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PanelTests : GameTest
{
	static StartUpPanelScript Start {
		get { return Panel<StartUpPanelScript> (UI.startUpPanel); }
	}

	[Fact]
	public void PauseSlidesInAndCloseResumesTimedInterstitials ()
	{
		Play (0);
		Panel<GamePlayPanelScript> (GameObject.Find ("GamePlayPanel")).OnPauseButtonClick ();
		// One frame in, the pause panel is still sliding between its hidden y of 2000 and its
		// resting y of 0, and timed interstitials are off while it is paused.
		Engine.RunFrame ();
		RectTransform rect = UI.pausePanel.GetComponent<RectTransform> ();
		Assert.True (UI.pausePanel.activeSelf);
		Assert.InRange (rect.anchoredPosition.y, 1, 1999);
		Assert.False (GoogleAdsManager.Instance.isShowTimerInterstitial);
		Engine.Run (0.5f);
		Assert.Equal (0, rect.anchoredPosition.y);

		// Closing slides the panel back up to 2000, hides it and turns timed interstitials on
		// again.
		Panel<PausePanelScript> (UI.pausePanel).OnCloseButtonClick ();
		Engine.Run (0.5f);
		Assert.False (UI.pausePanel.activeSelf);
		Assert.Equal (2000, rect.anchoredPosition.y);
		Assert.True (GoogleAdsManager.Instance.isShowTimerInterstitial);
	}

	[Fact]
	public void PauseRestartStartsANewGame ()
	{
		Play (0);
		Drag (0, 0, 0);
		UI.IsEnablePausePanel = true;
		Engine.Run (1);

		Panel<PausePanelScript> (UI.pausePanel).OnRestatButtonClick ();
		Engine.Run (1);

		Assert.Empty (CellsOf (1));
		Assert.Equal (0, ScoreManagerScript.Instance.Score);
		Assert.All (Shapes.currentShapes, Assert.NotNull);
		Assert.False (UI.pausePanel.activeSelf);
	}

	[Fact]
	public void TheThemeButtonMovesBothThemesOnWrapsAndRepaints ()
	{
		Play (0);
		Drag (0, 0, 0);
		GamePlayPanelScript play = Panel<GamePlayPanelScript> (GameObject.Find ("GamePlayPanel"));

		// Two clicks move both theme indices from 0 to 2; the label shows the index plus one, and
		// the board, fitting and tray sprites all switch to the third theme set.
		play.OnChangeThemeButtonClick ();
		play.OnChangeThemeButtonClick ();
		Assert.Equal (2, SceneManagerScript.Instance.CurrentSquareThemeIndex);
		Assert.Equal (2, SceneManagerScript.Instance.CurrentHexThemeIndex);
		Assert.Equal ("3", SceneManagerScript.Instance.themeIndexText.text);
		// Cell 5-5 is still empty and shows the empty-cell sprite, while fittingGrid 0-0 holds the
		// piece placed at 0-0 and only has to share the theme prefix.
		Assert.Equal ("square3-0", Grid.grid [5, 5].GetComponent<SpriteRenderer> ().sprite.name);
		Assert.StartsWith ("square3-", Grid.fittingGrid [0, 0].GetComponent<SpriteRenderer> ().sprite.name);
		Assert.All (Shapes.currentShapes.Where (s => s != null).SelectMany (s => s.GetComponentsInChildren<SpriteRenderer> ()),
			r => Assert.StartsWith ("square3-", r.sprite.name));

		// A third click wraps the index from 2 back to 0, so the square themes cycle through three
		// entries.
		play.OnChangeThemeButtonClick ();
		Assert.Equal (0, SceneManagerScript.Instance.CurrentSquareThemeIndex);
		Assert.Equal ("square1-0", Grid.grid [5, 5].GetComponent<SpriteRenderer> ().sprite.name);
	}

	[Fact]
	public void TheThemePanelSelectsAndHighlightsAThemeThatIsKept ()
	{
		Start.OnThemeButtonClick ();
		Engine.Run (1);
		Assert.True (UI.themeChangerPanel.activeSelf);
		Assert.False (UI.startUpPanel.activeSelf);
		ThemePanelScript themes = Panel<ThemePanelScript> (UI.themeChangerPanel);

		themes.OnThemeButtonClick (1);
		Assert.Equal (new[] { themes.defaultColor, themes.selectedColor, themes.defaultColor }, themes.backSprites.Select (i => i.color));
		themes.OnBackButtonClick ();
		Engine.Run (1);
		Assert.False (UI.themeChangerPanel.activeSelf);
		Assert.True (UI.startUpPanel.activeSelf);

		// Load keeps PlayerPrefs, so the hex board built afterwards still uses theme index 1,
		// which shows as the hex2 sprite prefix.
		Load ();
		Play (1);
		Assert.Equal ("hex2-0", Grid.grid [4, 4].GetComponent<SpriteRenderer> ().sprite.name);
	}

	[Fact]
	public void LightModeRecoloursTheStartUpPanelAndFlipsItsButtonAlsoFromThePausePanel ()
	{
		// Each click toggles light mode: in light mode the start panel and its background turn
		// white, and in dark mode the panel is 0.1 grey.
		Start.OnModeButtonClick ();
		Assert.True (Grid.IsLight);
		Assert.Equal (Color.white, Start.startpanel.color);
		Assert.Equal (Color.white, Start.background.color);
		Assert.Equal ("lightButton", Start.lightButton.sprite.name);

		Start.OnModeButtonClick ();
		Assert.Equal (new Color (0.1f, 0.1f, 0.1f), Start.startpanel.color);
		Assert.Equal ("darkButton", Start.lightButton.sprite.name);

		// The pause panel's button flips the same shared mode and repaints the start panel as
		// well.
		Panel<PausePanelScript> (UI.pausePanel).OnLightModeButtonClick ();
		Assert.True (Grid.IsLight);
		Assert.Equal (Color.white, Start.startpanel.color);
	}

	[Fact]
	public void SoundAndMusicSwitchTogetherFromEveryPanelAndAreKept ()
	{
		AudioSource music = AudioManager.Instance.GetComponents<AudioSource> () [1];
		Start.OnSoundButtonClick ();
		Assert.False (AudioManager.Instance.IsSound);
		Assert.False (AudioManager.Instance.IsMusic);
		Assert.False (music.isPlaying);
		Assert.Equal ("soundOff", Start.soundButton.sprite.name);

		// Music stays stopped and the icon stays off after Load, so the switch is stored in
		// PlayerPrefs.
		Load ();
		Assert.False (AudioManager.Instance.GetComponents<AudioSource> () [1].isPlaying);
		Assert.Equal ("soundOff", Start.soundButton.sprite.name);

		PausePanelScript pause = Panel<PausePanelScript> (UI.pausePanel);
		pause.OnSoundButtonClick ();
		Assert.True (AudioManager.Instance.IsSound && AudioManager.Instance.IsMusic);
		Assert.True (AudioManager.Instance.GetComponents<AudioSource> () [1].isPlaying);
		Assert.Equal ("soundOn", pause.soundButton.sprite.name);

		// The setting panel reuses PausePanelScript, and its button turns sound and music back
		// off.
		PausePanelScript setting = Panel<PausePanelScript> (UI.settingPanel);
		setting.OnSoundButtonClick ();
		Assert.False (AudioManager.Instance.IsSound || AudioManager.Instance.IsMusic);
		Assert.Equal ("soundOff", setting.soundButton.sprite.name);
	}

	[Fact]
	public void TheSettingPanelOpensAndCloses ()
	{
		Start.OnSettingButtonClick ();
		Engine.Run (0.1f);
		Assert.True (UI.settingPanel.activeSelf);

		Panel<PausePanelScript> (UI.settingPanel).OnCloseButtonClick ();
		Engine.Run (1);
		Assert.False (UI.settingPanel.activeSelf);
		Assert.True (UI.startUpPanel.activeSelf);
	}
}
