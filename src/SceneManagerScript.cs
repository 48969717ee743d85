/*
 * Holds the hex and square theme sprite sets and applies them. ChangeTheme reskins empty grid
 * cells, placed blocks and tray pieces, while GetCurrentThemeSprite returns a sprite from the
 * theme saved in PlayerPrefs. GridManagerScript.IsHexGrid picks the set, and each block's
 * ShapeScript.spriteIndex picks its sprite within a theme.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
/// <summary>
/// Serializable so its sprites can be filled in the inspector; index 0 is the sprite used for empty
/// grid cells.
/// </summary>
[Serializable]
public class Theme
{
	public Sprite[] themeSprites;	
}


public class SceneManagerScript : MonoBehaviour {
	static SceneManagerScript sceneInstance;

	public int CurrentHexThemeIndex{
		get
		{
			// The first read writes a default of 0, so every later read finds the key.
			if(!PlayerPrefs.HasKey("hexTheme"))
			{
				PlayerPrefs.SetInt("hexTheme",0);
			}
			return PlayerPrefs.GetInt("hexTheme");
		}
		set{
			PlayerPrefs.SetInt("hexTheme",value);
		}
	}
	public int CurrentSquareThemeIndex{
		get
		{
			if(!PlayerPrefs.HasKey("sqrTheme"))
			{
				PlayerPrefs.SetInt("sqrTheme",0);
			}
			return PlayerPrefs.GetInt("sqrTheme");
		}
		set{
			PlayerPrefs.SetInt("sqrTheme",value);
		}
	}

	public static SceneManagerScript Instance
	{
		get{

			return sceneInstance;
		}
	}
	public Theme[] hexThemes;
	public Theme[] squareThemes;
	public Text themeIndexText;

	void Awake(){
		sceneInstance = this;
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void ChangeTheme(int themeIndex){
		// Shown one-based, so themeIndex 0 displays "1".
		themeIndexText.text = string.Empty+(themeIndex + 1);
		Theme[] themes; 
		if (GridManagerScript.Instance.IsHexGrid) {
			themes = hexThemes;
		}else{

			themes = squareThemes;
		}
		
		// Every non-null grid cell takes the theme's sprite 0 as its background.
		for(int i=0;i<GridManagerScript.Instance.GridHeight;i++){
			for(int j=0;j<GridManagerScript.Instance.GridWidth;j++){
				if(GridManagerScript.Instance.grid[i,j]!=null)

				GridManagerScript.Instance.grid[i,j].GetComponent<SpriteRenderer>().sprite = themes[themeIndex].themeSprites[0];
			
			}
		}
		for(int i=0;i<GridManagerScript.Instance.GridHeight;i++){
			for(int j=0;j<GridManagerScript.Instance.GridWidth;j++){
				if(GridManagerScript.Instance.fittingGrid[i,j]!=null)
				{
					int spriteIndex = GridManagerScript.Instance.fittingGrid[i,j].GetComponent<ShapeScript>().spriteIndex;
					GridManagerScript.Instance.fittingGrid[i,j].GetComponent<SpriteRenderer>().sprite = themes[themeIndex].themeSprites[spriteIndex];
				}
			}
		}

		// Tray pieces are reskinned child by child, and each child SpriteRenderer needs a
		// ShapeScript for its sprite index.
		for(int i=0;i<ShapeManagerScript.Instance.currentShapes.Length;i++){
			if(ShapeManagerScript.Instance.currentShapes[i]!=null)
			{
				SpriteRenderer[] shapesChilds = ShapeManagerScript.Instance.currentShapes[i].GetComponentsInChildren<SpriteRenderer>();
				for(int j=0;j<shapesChilds.Length;j++)
				{
					int spriteIndex = shapesChilds[j].GetComponent<ShapeScript>().spriteIndex;
					shapesChilds[j].GetComponent<SpriteRenderer>().sprite = themes[themeIndex].themeSprites[spriteIndex];
				}
			}
		}


	}
	/// <summary>
	/// Unlike ChangeTheme, the theme index comes from the saved preference for the current grid
	/// type rather than from a parameter.
	/// </summary>
	public Sprite GetCurrentThemeSprite(int index){
				Sprite sprite=null;
				if (GridManagerScript.Instance.IsHexGrid) {
			
						sprite = hexThemes [CurrentHexThemeIndex].themeSprites [index];
				}else{
						sprite = squareThemes [CurrentSquareThemeIndex].themeSprites [index];
				}
				return sprite;
	}
}
