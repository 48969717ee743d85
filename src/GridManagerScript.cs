/*
 * Builds and runs the game board in two layouts: a 10 by 10 square grid and a 61-cell hexagon held
 * in a 9 by 10 array. Each layout instantiates cell prefabs under this object and mirrors them in
 * clearanceGrid, which placed shapes mark with 1. After a placement, IsGridClearable finds every
 * full row and column, or on the hex board every full row and diagonal listed in hexRowColumnGrid.
 * It clears them in parallel coroutines that a shared counter waits on, then scores the move and
 * calls the shape manager. DestroyGrid must run before a new layout replaces the old one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GridManagerScript : MonoBehaviour {
	
	static GridManagerScript gridInstance;                                  // Instance of this Class.
	
	private float startX;                                                   // For Finding start position of intancitation grid. X. 
	private float startY;                                                   // For Finding start position of intancitation grid. Y. 
	private float resetX;                                                   // After Finishing 1 row this valeu will help us to do a line break in grid.
	private float resetY;                                                   // After Finishing 1 row this valeu will help us to do a line break in grid.
	private float tempResetX;                                               // Temporary variable for gird.
	
	private Vector3 celSize = Vector3.zero;                                 // Use to Measure cell size.
	
	private int gridWidth;                                                  // Number of column in grid.
	private int gridHeight;                                                 // Number of row in grid.

	/// <summary>
	/// Overwritten by CreateGrid (0.04) and CreateHexGrid (0.07), so this initial value only holds
	/// before a board is built.
	/// </summary>
	float cellsSpacing = 0.01f;                                             // Cell spacing.

	public GameObject cellPrefabe;                                          // Square Prefab.
	/// <summary>
	/// Each Create method overwrites it with a fixed value, (0, 1.8) for the square board and
	/// (-2.76, 3.5) for the hex board.
	/// </summary>
	public Vector3 gridPosition;                                            // Use for set grid half potition.

	bool isHexGrid;                                                         // Deciding which grid is currently active.
	bool isLight;
	/// <summary>
	/// While true, ClearRowCoroutine plays no sound and adds nothing to toolTipScoreCounter;
	/// ResetGrid sets it and IsGridClearableCoroutine clears it.
	/// </summary>
	bool isResetGrid;
	/// <summary>
	/// Indexed [row][column]: -1 means no cell exists there (hex corners), 0 an empty cell, and 1 a
	/// cell filled by a placed shape (set in HexaInputShapeScript.FitShapeToGrid). Clearing writes
	/// 0 back.
	/// </summary>
	public List<List<int>> clearanceGrid;                                   // 2D  list for checking vetically and Horizontally Clearance.
	/// <summary>
	/// One list per hex row holding the "row-column" keys of only the cells that exist in that row.
	/// </summary>
	public List<List<string>> hexaClearanceGrid;                            // 2D list for checking hexa grid clearance.

	public GameObject hexCellPrefabe;                                       // Hexagone prefab object.
	
	public Vector3 GridPosition 
	{
		get {  return gridPosition;  }
	}
	
	
	/// <summary>
	/// Line indices already found in the current check; the row and column finders skip them
	/// because those cells stay filled until the clearing coroutines run.
	/// </summary>
	private List<int> rowClearList = new List<int>();
	private List<int> columnClearList = new List<int>();
	
	/// <summary>
	/// Starts at the placed shape's block count, gains one per cell each clearing coroutine walks,
	/// and is doubled before being awarded.
	/// </summary>
	int toolTipScoreCounter;                                                // Caculating score for particular events.
	/// <summary>
	/// Starts at -1 and is raised once per found line, so with n lines it is n - 1; each clearing
	/// coroutine lowers it once, and it returns to -1 when all have finished.
	/// </summary>
	int noOfRowCleareCoroutine;                                             // Counter for Coroutine.

	/// <summary>
	/// Cell objects indexed [row, column]; on the hex board, slots outside the hexagon stay null.
	/// </summary>
	public GameObject[,] grid;                                              // Main Game Grid Array
	/// <summary>
	/// Each entry is one diagonal line of the hex board as a list of "row-column" keys, built by
	/// PrepareHexaClaranceArray.
	/// </summary>
	public List<List<string>> hexRowColumnGrid = new List<List<string>>();  // Helper Grid for Hex. 
	/// <summary>
	/// Shape pieces currently sitting on each cell, written by HexaInputShapeScript and told to run
	/// DestroyEffect when their line clears.
	/// </summary>
	public GameObject[,] fittingGrid;                                    // Helper Grid for Hex.

	public static GridManagerScript Instance
	{
		get { return gridInstance; }
	}
	
	public int GridHeight 
	{ 
		get { return gridHeight; }
	}
	
	public int GridWidth 
	{ 
		get { return gridWidth; }
	}

	public bool IsHexGrid
	{
		get { return isHexGrid; }
		set { isHexGrid = value; }
	}

	public bool IsLight
	{
		get { return isLight; }
		set { isLight = value; }
	}

	public Color heighLightColor;                                           // kind of highlight color.


	private void Awake()
	{
		// Instance returns whichever GridManagerScript ran Awake last; other scripts reach the
		// board through it.
		gridInstance = this;
	}

	private void Start()
	{
	
	}

	// Test Code for Hex Grid.
	private void Update()
	{
		// Pressing Space logs every hex line and the clearance value of each of its cells.
		if (Input.GetKeyDown(KeyCode.Space))
			PrintHexaGrid();
	}

	/// <summary>
	/// Resets the clearance grid.
	/// </summary>
	void ResetClearanceGrid()
	{
		for (int i = 0; i < gridHeight; i++)
			for (int j = 0; j < gridWidth; j++)
				clearanceGrid[i][j] = -1;		
	}

	/// <summary>
	/// Creates the grid.
	/// </summary>
	/// <param name="row">Row.</param>
	/// <param name="column">Column.</param>
	private void CreateGrid(int row, int column)
	{
		gridPosition.x = 0;
		gridPosition.y = 1.8f;

		cellsSpacing = 0.04f;

		// Cell size comes from the sprite's world bounds, so it follows the prefab's scale.
		celSize = cellPrefabe.GetComponent<SpriteRenderer> ().bounds.size;
		// With 10 columns, the midpoint between the 5th and 6th cell lies 4.5 steps of (cell width
		// + spacing) right of startX, so subtracting 4.5 steps centres the row on gridPosition.x;
		// the vertical offset uses 4 spacings instead, leaving the board half a spacing above
		// gridPosition.y.
		startX = gridPosition.x - (celSize.x * 4.5f) - (cellsSpacing * 4.5f);
		startY = gridPosition.y - (celSize.y * 4.5f) - (cellsSpacing * 4f); 
		resetX = startX;
		resetY = startY;


		// The row argument becomes the width; LoadSquareGrid passes (10, 10), so both arrays and
		// the clearance lists are 10 by 10.
		gridWidth = row;
		gridHeight = column;
		grid = new GameObject[row, column];
		fittingGrid = new GameObject[row, column];

		clearanceGrid = new List<List<int>> ();
		clearanceGrid.Clear ();
		for (int i = 0; i < row; i++) 
		{
			List<int> intRows = new List<int> ();
			for (int j = 0; j < column; j++) 
			{
				// Inner index j moves right along x and outer index i moves up along y, so grid[i,
				// j] is row i counted from the bottom, column j, and the object name "i-j" matches
				// that key.
				GameObject GO = Instantiate (cellPrefabe, new Vector3 (startX, startY, 0), Quaternion.identity);
				GO.transform.SetParent (gameObject.transform);
				GO.name = i + "-" + j;
				startX += celSize.x + cellsSpacing;
				grid [i, j] = GO;
				intRows.Add (0);
			}
			clearanceGrid.Add (intRows);
			// The next row starts back at the left edge, one cell height plus spacing higher.
			startX = resetX;
			startY += celSize.y + cellsSpacing;
		}
		// Applies the currently chosen square theme to the new cells.
		SceneManagerScript.Instance.ChangeTheme(SceneManagerScript.Instance.CurrentSquareThemeIndex);
	}

	/// <summary>
	/// Creates the hexagon grid.
	/// </summary>
	/// <param name="row">Row.</param>
	/// <param name="column">Column.</param>
	private void CreateHexGrid(int row, int column)
	{

		// Positions, spacing and the row-length pattern below are fixed for the (10, 10) call in
		// LoadHexGrid.
		gridPosition.x = -2.76f;
		gridPosition.y = 3.5f;

		celSize = hexCellPrefabe.GetComponent<SpriteRenderer> ().bounds.size;
		startX = gridPosition.x - (celSize.x * 5);
		startY = gridPosition.y - (celSize.y * 5); 
		resetX = startX;
		tempResetX = resetX; 
		resetY = startY;
		cellsSpacing = 0.07f;


		gridWidth = column;
		// One row fewer than requested: (10, 10) gives 9 rows of 10 columns, enough for a hexagon
		// whose middle row has 9 cells.
		gridHeight = row - 1;
		grid = new GameObject[gridHeight, gridWidth];
		fittingGrid = new GameObject[gridHeight, gridWidth];

		clearanceGrid = new List<List<int>> ();
		clearanceGrid.Clear ();
		hexaClearanceGrid = new List<List<string>> ();


		bool isTwoParts = false;
		// loadHexa is the first column that holds a cell in a row. It drops from 5 to 1 over rows
		// 0 to 4, then rises back to 5 by row 8, giving rows of 5, 6, 7, 8, 9, 8, 7, 6 and 5
		// cells, 61 in all.
		int loadHexa = 6;

		for (int i = 0; i < gridHeight; i++) {

			if (!isTwoParts) {
				loadHexa--;
			} else {
				loadHexa++;
			}

			// On the widest row the left origin is reset to just over two cell widths right of the
			// first row's origin, and from then on each row's origin moves left instead of right.
			if (!isTwoParts && loadHexa == 1) {
				isTwoParts = true;
				resetX = (tempResetX + (celSize.x * 2)) + (cellsSpacing) + 0.01f;
			}


			List<int> intRows = new List<int> ();
			List<string> strRows = new List<string> ();

			for (int j = 0; j < gridWidth; j++) {

				// Columns below loadHexa lie outside the hexagon: they get -1 and no object, but
				// startX still advances, so every column keeps a fixed x offset from the row's
				// origin.
				if (j >= loadHexa) {


					GameObject GO = Instantiate (hexCellPrefabe, new Vector3 (startX, startY, 0), Quaternion.identity);
					GO.transform.SetParent (gameObject.transform);
					GO.name = i + "-" + j;
					grid [i, j] = GO;
					intRows.Add (0);
					strRows.Add (i + "-" + j);
					// Each hex cell is told its own "row-column" key.
					GO.SendMessage ("SetHexaIndex", i + "-" + j);

				} else {
					intRows.Add (-1);
				}
				startX += celSize.x + cellsSpacing;
			}
			clearanceGrid.Add (intRows);
			hexaClearanceGrid.Add (strRows);

			// Shifting each origin by half a cell (plus 0.02), together with the one-column change
			// in loadHexa, staggers the rows into the slanted hexagon edges.
			if (isTwoParts)
				resetX -= (celSize.x / 2) + 0.02f;
			else
				resetX += (celSize.x / 2) + 0.02f;

			startX = resetX;
			// Rows are spaced by less than a full cell height so the hexagon sprites interlock.
			startY += celSize.y - (cellsSpacing * 3.7f);

		}

		// The diagonal lines depend on gridWidth and gridHeight, so they are built after those are
		// set.
		PrepareHexaClaranceArray ();
		SceneManagerScript.Instance.ChangeTheme(SceneManagerScript.Instance.CurrentHexThemeIndex);

	}

	/// <summary>
	/// Gets the cleared row.
	/// </summary>
	int GetClearedRow()
	{
		// Returns the lowest row index not already queued whose cells contain no 0, or -1 if there
		// is none. Cells with -1 are ignored, so a hex row counts as full when all its real cells
		// are filled; a row made only of -1 is never returned.
		int _clearedRow = -1;
		for (int i = 0; i < gridHeight; i++)
		{
			if (rowClearList.Contains(i))				
				continue;
			
			bool canClear = true;
			int minusCounter =0;
			for (int j = 0; j < gridWidth; j++)
			{
				if(clearanceGrid[i][j] == -1)
				{
					minusCounter++;

					// Example: in a 10-wide row of ten -1 values the counter reaches 10 and the
					// row is rejected.
					if(minusCounter == gridWidth)
						canClear =false;
			
				}
				else if (clearanceGrid[i][j] == 0)
				{
					// One empty cell is enough to rule the row out.
					canClear = false;
					break;
				}
			}
			if (canClear)
			{
				_clearedRow = i;
				break;
			}
		}
		return _clearedRow;
	}

	/// <summary>
	/// Gets the cleared column.
	/// </summary>
	int GetClearedColumn()
	{
		// Same test as GetClearedRow, applied to the columns of the square board.
		int index = -1;
		for (int j = 0; j < gridWidth; j++)
		{
			if(columnClearList.Contains(j))				
				continue;
			
			bool canClear = true;
			int minusCouner =0;
			for (int i = 0; i < gridHeight; i++)
			{
				if(clearanceGrid[i][j] == -1)
				{
					minusCouner++;
					if(minusCouner == gridHeight)
						canClear= false;
				}
				else if (clearanceGrid[i][j] == 0)
				{
					canClear = false;
					break;
				}
			}
			
			if (canClear)
			{
				index = j;
				break;
			}
		}
		return index;
	}

	int GetHexaClearedColumn()
	{
		// Returns the index of the first hex diagonal in hexRowColumnGrid that is not already
		// queued and has no empty cell, or -1. Lines contain only real cells, so no -1 check is
		// needed.
		int index = -1;
		int row_ = 0;
		int col_ = 0;
		string strCombination = string.Empty;


		for (int i = 0; i < hexRowColumnGrid.Count; i++) {

			if (columnClearList.Contains (i))				
				continue;
			


			bool canClear = true;

			for (int j = 0; j < hexRowColumnGrid [i].Count; j++) {
			
				strCombination = hexRowColumnGrid [i] [j];
				
				// Keys have the form "row-column"; splitting on '-' gives the two indices.
				string[] cell = strCombination.Split ('-');
				row_ = int.Parse (cell [0]);
				col_ = int.Parse (cell [1]);
				
				if (clearanceGrid [row_] [col_] == 0) {

					canClear = false;
					break;
					
				}
				
			}
			
			if (canClear) {
				index = i;
				break;
			}
		}
		
		
		return index;
	}

	/// <summary>
	/// Prepares the clarance grid. This function will help grid to clear all vetical clearence.
	/// </summary>
	private void PrepareHexaClaranceArray()
	{


		// Fills hexRowColumnGrid with 18 lines in the two diagonal directions, nine each, with
		// lengths 5 to 9 and back to 5. The constants assume the 9-row, 10-column layout from
		// CreateHexGrid(10, 10), where row r's first column is 5 - r up to row 4 and r - 3 after.
		// Clearing first keeps a reload from appending a second copy.
		hexRowColumnGrid.Clear ();

		//PartA1
		for (int i = 5; i < gridWidth; i++) {

			// First direction, lines starting on row 0 at columns 5 to 9: the column drops by one
			// for each of the first four steps down and then stays fixed. Example i = 6: 0-6, 1-5,
			// 2-4, 3-3, 4-2, 5-2.
			List<string> row = new List<string> ();
			int _fixedRow = i;
			for (int j=0; j < i; j++) 
			{
				row.Add(j+"-"+_fixedRow);
				if(j<4)
					_fixedRow--;

			}
			hexRowColumnGrid.Add(row);
		}

		//PartA2
		int countA2 = 6;

		// Same direction, lines starting at column 9 on rows 1 to 4; countA2 sets the step after
		// which the column stops dropping. Example i = 1: 1-9, 2-8, 3-7, 4-6, then 5-6 to 8-6,
		// eight cells.
		for (int i = 1; i <= (gridHeight/2); i++) {

			List<string> row = new List<string> ();

			int _startRow = i;
			int _startCol = 9;
			for (int j = 9; j > i; j--) {
				row.Add (_startRow + "-" + _startCol);
				if (j > countA2)
					_startCol--;
				_startRow++;
			}

			countA2++;
			hexRowColumnGrid.Add (row);
		}

		//PartB1
		int countB1 = 5;

		// Second direction, lines starting on row 0 at columns 9 down to 5: the column stays fixed
		// for rows 0 to 4 and then rises by one per row. Example j = 8: 0-8 to 4-8, then 5-9.
		for (int j = 9; j >= 5; j--) {

			List<string> row = new List<string> ();
			int _fixedCol = j;
			for (int i=0; i < countB1; i++) 
			{
				row.Add(i+"-"+_fixedCol);
				if(i>=4)
					_fixedCol++;
				
			}
			hexRowColumnGrid.Add(row);
			countB1++;
		}

		//PartB2
		int startRow = 0;
		int startCol = 0;
		// Same direction, lines ending on row 8 at columns 8 down to 5, traced upward. Example i =
		// 8: 8-8, 7-7, 6-6, 5-5, 4-4, 3-4, 2-4, 1-4.
		for (int i = 8; i > (gridHeight/2); i--) {
			startRow = 8;
			startCol = i;
			List<string> row = new List<string> ();
			
			for (int j = 0; j < i; j++) {
				row.Add (startRow + "-" + startCol);
				if (j < 4)
					startCol--;
				startRow--;
			}
			
			// Reversed so these lines, like the others, list cells from the top row down.
			row.Reverse ();
			hexRowColumnGrid.Add (row);
		}

		
	}

	private void PrintHexaGrid()
	{
		// Logs the line count, then each key with its clearanceGrid value.
		Debug.Log (hexRowColumnGrid.Count);
		for (int i = 0; i < hexRowColumnGrid.Count; i++) {


			for (int j = 0; j < hexRowColumnGrid[i].Count; j++) 
			{
				string strcom = GridManagerScript.Instance.hexRowColumnGrid [i][j];	
				string[] cell = strcom.Split('-');
				int row = int.Parse(cell[0]);
				int col = int.Parse(cell[1]);
				
				Debug.Log ("Index" + i +"," + j + " Grid:" + hexRowColumnGrid[i][j] + ":" + clearanceGrid[row][col] );
			}
		}

	}

	/// <summary>
	/// Loads the square grid.
	/// </summary>
	public void LoadSquareGrid()
	{
		isHexGrid = false;
		isResetGrid = false;
		// DestroyGrid runs before CreateGrid because it loops over the old gridHeight and
		// gridWidth, which CreateGrid overwrites.
		DestroyGrid ();
		CreateGrid (10, 10);
		ScoreManagerScript.Instance.ResetScoreStatistics ();

		// The screen is logged only when a GoogleAnalyticsV4 instance exists.
		if (GoogleAnalyticsV4.instance)
			GoogleAnalyticsV4.instance.LogScreen ("Square Mode");
		
	}

	/// <summary>
	/// Loads the hex grid.
	/// </summary>
	public void LoadHexGrid()
	{
		isHexGrid = true;
		isResetGrid = false;
		DestroyGrid ();
		CreateHexGrid (10, 10);
		ScoreManagerScript.Instance.ResetScoreStatistics ();

		if (GoogleAnalyticsV4.instance)
			GoogleAnalyticsV4.instance.LogScreen ("Hexa Mode");
	}

	/// <summary>
	/// Determines if grid is clear.
	/// </summary>
	/// <param name="NoOfChilds">No of childs.</param>
	/// <param name="shapePlacedPosition">Shape placed position.</param>
	public void IsGridClearable (int NoOfChilds, Vector3 shapePlacedPosition)
	{
		
		// Runs the check as a coroutine so lines can be found across frames and cleared with
		// animation.
		StartCoroutine (IsGridClearableCoroutine (NoOfChilds, shapePlacedPosition));
	}

	/// <summary>
	/// Destroies grid.
	/// </summary>
	public void DestroyGrid ()
	{
		// Resets the shape manager, then destroys every cell and every fitted shape piece of the
		// current board. On the first load gridHeight and gridWidth are still 0, so the loops
		// never index the null arrays.
		ShapeManagerScript.Instance.ResetShapeManager();

		for (int i = 0; i < Instance.GridHeight; i++) {
			for (int j = 0; j < Instance.GridWidth; j++) {
				if (Instance.grid [i, j] != null) {
					Destroy (Instance.grid [i, j]);
				}
			}
		}
		
		for (int i = 0; i < Instance.GridHeight; i++) {
			for (int j = 0; j < Instance.GridWidth; j++) {
				if (Instance.fittingGrid [i, j] != null) {
					Destroy (Instance.fittingGrid [i, j]);
				}
			}
		}
	}

	public void ResetGrid(bool isResetScore = true)
	{
		// Clears every row with the plain effect; isResetGrid keeps those coroutines silent and
		// out of the score.
		isResetGrid = true;
		for (int i = 0; i < gridHeight; i++)
			StartCoroutine(ClearRowCoroutine(i, 0));

		// With the default true, the score statistics are reset and an interstitial ad is shown.
		if (isResetScore)
		{
			ScoreManagerScript.Instance.ResetScoreStatistics();

			GoogleAdsManager.Instance.ShowInterstitial ();
		}
	}

	/// <summary>
	/// Determines if grid is clear.
	/// </summary>
	/// <param name="NoOfChilds">No of childs.</param>
	/// <param name="digitSpawnPosition">Digit spawn position.</param>
	IEnumerator IsGridClearableCoroutine(int NoOfChilds, Vector3 digitSpawnPosition)
	{

		// Finds all full lines on the unchanged board first, then clears them all at once, so a
		// placement completing both a row and a column clears both.
		rowClearList.Clear();
		columnClearList.Clear();
		// Example: two full lines raise the counter from -1 to 0 to 1; the two clearing coroutines
		// each lower it, bringing it back to -1. With no lines it stays -1 and the wait below ends
		// at once.
		noOfRowCleareCoroutine = -1;
		isResetGrid = false;
		toolTipScoreCounter = NoOfChilds;

		int index = -1;
		index = GetClearedRow();
		while (index != -1)
		{
			noOfRowCleareCoroutine ++;
			rowClearList.Add(index);
			// Yields one frame between searches.
			yield return 0;
			index = GetClearedRow();
		}
		
		// Square boards search columns; hex boards search the diagonal lines instead.
		if (!isHexGrid) {
			index = GetClearedColumn ();
			while (index != -1) {
				noOfRowCleareCoroutine++;
				columnClearList.Add (index);
				yield return 0;
				index = GetClearedColumn ();
			}
		} else {
			index = GetHexaClearedColumn ();
			while (index != -1) {
				noOfRowCleareCoroutine++;
				columnClearList.Add (index);
				yield return 0;
				index = GetHexaClearedColumn ();
			}
		}

		ClearGrid(rowClearList, columnClearList);
		// Waits until every clearing coroutine has finished, so the score below includes all
		// cleared cells.
		while (noOfRowCleareCoroutine != -1)
			yield return 0;
		
		// Both branches double the total. Example: a 4-block shape that completes one 10-cell
		// square row scores (4 + 10) * 2 = 28.
		if (isHexGrid)
			toolTipScoreCounter = toolTipScoreCounter * 2;
		else
			toolTipScoreCounter = toolTipScoreCounter * 2;
		
		DigitSpawnerScript.Instance.SpawnNumber(toolTipScoreCounter, digitSpawnPosition);
		ScoreManagerScript.Instance.Score += toolTipScoreCounter;
		
		// Hex mode always requests a new shape; square mode does so only when GetFreeShapeLength
		// returns 3, otherwise it calls HasMove.
		if (isHexGrid)
			ShapeManagerScript.Instance.GetNewShape ();
		else
		{
			if(ShapeManagerScript.Instance.GetFreeShapeLength() == 3)
				ShapeManagerScript.Instance.GetNewShape ();
			else
				ShapeManagerScript.Instance.HasMove();
		}
	}

	/// <summary>
	/// Clears the grid.
	/// </summary>
	/// <param name="rowClearList">Row clear list.</param>
	/// <param name="columnClearList">Column clear list.</param>
	private void ClearGrid(List<int> rowClearList, List<int> columnClearList)
	{
		// Starts one coroutine per queued row and column; they run in parallel and each lowers
		// noOfRowCleareCoroutine when done.
		int effectIndex = 0;
		
		// More than one line in a single move selects effect 1, which picks the multiple-clear
		// sound and is passed to each piece's DestroyEffect.
		if ((rowClearList.Count + columnClearList.Count) > 1)
			effectIndex = 1;
		
		for (int i = 0; i < rowClearList.Count; i++)
		{
			StartCoroutine(ClearRowCoroutine(rowClearList[i], effectIndex));
		}
		
		for (int j = 0; j < columnClearList.Count; j++)
		{
			if (isHexGrid)
				StartCoroutine(ClearHexaColumnCoroutine(columnClearList[j], effectIndex));
			else
				StartCoroutine(ClearColumnCoroutine(columnClearList[j], effectIndex));

		}
		
	}

	/// <summary>
	/// Clears the row coroutine.
	/// </summary>
	/// <param name="rowIndex">Row index.</param>
	/// <param name="effectIndex">Effect index.</param>
	IEnumerator ClearRowCoroutine(int rowIndex, int effectIndex = 0)
	{		
	

		// Reset clears are silent; normal clears play the single or multiple line sound chosen by
		// effectIndex.
		if (!isResetGrid) {
			if (effectIndex == 0)
				AudioManager.Instance.PlayAudioClip (ConstanceAndTags.AUDIO_LINE_CLEARE);
			else
				AudioManager.Instance.PlayAudioClip (ConstanceAndTags.AUDIO_MULTIPLE_ROW_CLEAR);
		}

		int score = 0;
		for (int i = 0; i < gridWidth; i++) {
			// Cells marked -1 are skipped without a wait; every real cell is set back to 0 and
			// counted, whether or not it held a piece.
			if (clearanceGrid [rowIndex] [i] != -1) {
				score++;
				clearanceGrid [rowIndex] [i] = 0;
				if (fittingGrid [rowIndex, i] != null)
					fittingGrid [rowIndex, i].gameObject.SendMessage ("DestroyEffect", effectIndex);
				// A 0.03 second pause per cell makes the line vanish one cell at a time; a full
				// 10-cell row takes about 0.3 seconds.
				yield return new WaitForSeconds (0.03f);
			}
		}
	
		// During a reset the count is dropped, so clearing the board adds nothing to the move
		// score.
		if (!isResetGrid)
			toolTipScoreCounter += score;

		noOfRowCleareCoroutine--;
	}

	/// <summary>
	/// Clears the column coroutine.
	/// </summary>
	/// <param name="colIndex">Col index.</param>
	/// <param name="effectIndex">Effect index.</param>
	IEnumerator ClearColumnCoroutine(int colIndex, int effectIndex = 0)
	{			
		// Works like ClearRowCoroutine on a square column, but always plays a sound and always
		// adds its count.
		if (effectIndex == 0)
			AudioManager.Instance.PlayAudioClip (ConstanceAndTags.AUDIO_LINE_CLEARE);
		else
			AudioManager.Instance.PlayAudioClip (ConstanceAndTags.AUDIO_MULTIPLE_ROW_CLEAR);
		
		int score = 0;
		for (int i = 0; i < gridHeight; i++)
		{
			if (clearanceGrid[i][colIndex] != -1)
			{
				score++;
				clearanceGrid[i][colIndex] = 0;
				if(fittingGrid[i,colIndex] != null)
					fittingGrid [i, colIndex].gameObject.SendMessage ("DestroyEffect", effectIndex);
				
				yield return new WaitForSeconds(0.03f);
			}
		}	

		// A cell where a cleared row and column cross is counted by both coroutines.
		toolTipScoreCounter += score;
		noOfRowCleareCoroutine--;
	}

	/// <summary>
	/// Clears the hexa column coroutine.
	/// </summary>
	/// <param name="columnIndex">Column index.</param>
	/// <param name="effectIndex">Effect index.</param>
	IEnumerator ClearHexaColumnCoroutine(int columnIndex, int effectIndex = 0)
	{			
		// Every key in a hex line is a real cell, so each one adds one to the score and gets a
		// 0.03 second pause.
		if (effectIndex == 0)
			AudioManager.Instance.PlayAudioClip (ConstanceAndTags.AUDIO_LINE_CLEARE);
		else
			AudioManager.Instance.PlayAudioClip (ConstanceAndTags.AUDIO_MULTIPLE_ROW_CLEAR);
		
		
		int row_ = 0;
		int col_ = 0;
		string strCombination = string.Empty;


		
		int score = 0;
		for (int i = 0; i < hexRowColumnGrid [columnIndex].Count; i++) {

			score++;
			strCombination = hexRowColumnGrid [columnIndex] [i];

			string[] cell = strCombination.Split ('-');
			row_ = int.Parse (cell [0]);
			col_ = int.Parse (cell [1]);

			clearanceGrid [row_] [col_] = 0;
			if (fittingGrid [row_, col_] != null)
				fittingGrid [row_, col_].gameObject.SendMessage ("DestroyEffect", effectIndex);
			
			yield return new WaitForSeconds (0.03f);
		}

		toolTipScoreCounter += score;
		noOfRowCleareCoroutine--;
	}
}
