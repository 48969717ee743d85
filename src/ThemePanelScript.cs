/*
 * Runs the theme picker panel: one shared index chosen in SceneManagerScript is written to both
 * the square and hex theme slots, and the matching entry in backSprites is tinted with
 * selectedColor while the rest get defaultColor. On enable it repaints the panel white or black
 * from the grid's IsLight flag, and the back button hands control back to the start-up panel
 * through UIManagerScript.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThemePanelScript : MonoBehaviour
{

    public Image themePanel;
    public Color defaultColor;
    public Color selectedColor;

    public Image[] backSprites;

    // Use this for initialization
    void Start()
    {

        HighlightSelectedTheme();


    }

    void OnEnable()
    {
        if (GridManagerScript.Instance)
        {
            // Re-highlighting here picks up a theme index that changed while the panel was hidden.
            HighlightSelectedTheme();
            if (GridManagerScript.Instance.IsLight)
            {
                themePanel.color = Color.white;
            }
            else
            {
                themePanel.color = Color.black;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Only CurrentSquareThemeIndex is compared; this matches the hex index because
    /// OnThemeButtonClick always writes both together.
    /// </summary>
    void HighlightSelectedTheme()
    {
        for (int i = 0; i < backSprites.Length; i++)
        {
            if (SceneManagerScript.Instance.CurrentSquareThemeIndex == i)
            {
                backSprites[i].color = selectedColor;
            }
            else
            {
                backSprites[i].color = defaultColor;
            }
        }
    }
    /// <summary>
    /// index is taken as a position in backSprites; for example, 2 tints the third image and resets
    /// all the others.
    /// </summary>
    public void OnThemeButtonClick(int index)
    {
        AudioManager.Instance.PlayAudioClip(ConstanceAndTags.AUDIO_CLICK);
        SceneManagerScript.Instance.CurrentHexThemeIndex = index;
        SceneManagerScript.Instance.CurrentSquareThemeIndex = index;
        HighlightSelectedTheme();
    }
    public void OnBackButtonClick()
    {
        AudioManager.Instance.PlayAudioClip(ConstanceAndTags.AUDIO_CLICK);
        // Closing this panel and reopening the start-up panel both use UIManagerScript's timed
        // transitions.
        UIManagerScript.Instance.IsEnableThemChangerPanel = false;
        UIManagerScript.Instance.IsEnableStartUpPanel = true;
    }
}
