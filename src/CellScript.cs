using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The colour at Start becomes the un-highlighted colour. Highlighting before Start has run fails
/// because the renderer is not fetched yet.
/// </summary>
public class CellScript : MonoBehaviour
{
	private SpriteRenderer cellSpriteRenderer;

	private Color defaultColor;

	public bool isFilled;
	public string hexaIndex = string.Empty;

	// Use this for initialization
	void Start ()
	{
		cellSpriteRenderer = GetComponent<SpriteRenderer> ();
		defaultColor = cellSpriteRenderer.color;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	//Called to set the high light color of the choosen cell 0 ar row level
	void SetHighLight (bool isHighLight)
	{
		if (isHighLight) {
			// The highlight colour comes from the grid manager instance, which must already exist.
			cellSpriteRenderer.color = GridManagerScript.Instance.heighLightColor;
		} else {
			cellSpriteRenderer.color = defaultColor;
		}
	}

	void SetIsFilled (bool isFill)
	{

		isFilled = isFill;

	}

	void SetHexaIndex (string index)
	{
		hexaIndex = index;

	}

}//Class closes


/// <summary>
/// The AUDIO_ values must equal AudioClip asset names, because AudioManager matches clips by name.
/// The layer names must match the project's layers.
/// </summary>
public class ConstanceAndTags
{
	public static string INPUT_LAYER = "InputLayer";
	public static string BOX_LAYER = "BoxLayer";
	public static string CELL_LAYER = "CellLayer";

	public static string TAG_BOX = "box";

	//Sound effect list
	public static string AUDIO_CLICK = "click";
	public static string AUDIO_GAME_OVER = "gameOver";
	public static string AUDIO_NO_MORE_MOVES = "noMoreMoves";
	public static string AUDIO_OBJECT_PLACE = "objectPlaceOnGrid";
	public static string AUDIO_PAUSE = "pause";

	public static string AUDIO_LINE_CLEARE = "lineCleare";
	public static string AUDIO_MULTIPLE_ROW_CLEAR = "rowClearMultiple";

	public static string AndroidRateUsUrl = "market://details?id=com.blockpuzzle.magichexagon";

}//class closes
