/*
 * Keeps a tray of three slots holding the next pieces to play, fills empty slots with random
 * pooled shapes, and tests whether any piece can still be placed on the square or hex board. Each
 * slot pairs a GameObject in currentShapes, a free flag and an offset string that is parsed into
 * shapeStructureArray; the fit checks share that field, so the parse must run before each scan.
 * GetNewShape claims free slots, sliding pieces left, then calls HasMove, which shows an
 * out-of-moves panel when nothing fits. It also restarts a timer that later makes the first
 * placeable piece blink. Pieces glide into place through a two-stage Move coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
/// <summary>
/// Shape Class For New Shapes ///
/// </summary>
public class ShapeManagerScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and returned by Instance; the last instance to wake replaces earlier ones.
    /// </summary>
    private static ShapeManagerScript shapeManagerInstance;

    /// <summary>
    /// Used For GetRandomShape Method For Shape Generation
    /// Method Give Random Value From 0  To shapes.Length OR HexShapeStartIndex
    /// </summary>
    public int SquareShapeStartIndex;
    /// <summary>
    /// Splits shapes in two: entries below this index are drawn for the square grid, and entries
    /// from it to the end are drawn for the hex grid, both here and in GetFitableShape.
    /// </summary>
    public int HexShapeStartIndex;

    /// <summary>
    /// Array Of GameObjects , Have All Different Types Of Shapes
    /// </summary>
	public GameObject[] shapes;

    /// <summary>
    /// ShapePositions Array : These Are Holders Position For Shapes
    /// Three Shapes Need Three Positions
    /// </summary>
    public Transform[] shapePositions;

    /// <summary>
    /// InstantiatePosition Transform Variable : Used For Set Position In Where New Instantiate Object Starts.
    /// </summary>
    public Transform instantiatePosition;

    /// <summary>
    /// ShapeColor Array : Set Color Array For Shape
    /// Three Shape Means Three Different Color
    /// </summary>
    public Color[] shapeColors;
    /// <summary>
    /// One flag per tray slot; GetFreeShapePosition claims a slot by setting it false, and
    /// SetShapeFreePosition or ResetShapeManager frees it again.
    /// </summary>
    private bool[] isFreePosition = { true, true, true };
    /// <summary>
    /// Offsets of the piece under test, written by GetShapeStructureArray and read by IsFitable and
    /// IsFitableHexa; each entry is a row and a column offset from the anchor cell.
    /// </summary>
    private int[][] shapeStructureArray;
    /// <summary>
    /// Indexed like shapePositions and chekingString; null marks an empty slot.
    /// </summary>
    public GameObject[] currentShapes = new GameObject[3];
    /// <summary>
    /// Last sprite index handed out; GetShapeSprite advances it so that pieces in turn cycle
    /// through the theme's sprites.
    /// </summary>
    private int shapeSpriteIndex = 0;
    private float lastShapeTime = 0;
    private bool isBlink = false, isResetShape = false;
    /// <summary>
    /// Seconds after a new batch before BlinckTimer highlights a placeable piece.
    /// </summary>
    private float blickTime = 10;
    /// <summary>
    /// Handle of the running blink coroutine, kept so ResetBlinkTimer can stop it before starting
    /// another.
    /// </summary>
    IEnumerator blickTimerCoroutine;

    /// <summary>
    /// For each slot, the comma-separated cell offsets of the piece it holds, cut from the prefab
    /// name after '+' with the parentheses trimmed.
    /// </summary>
    string[] chekingString = { string.Empty, string.Empty, string.Empty };

    void Awake()
    {
        shapeManagerInstance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Registers the shape prefabs with the pool before any GetNewShape call draws from it.
        PoolManager.Instance.AddGameObjectToPool(shapes, 1);
    }

    // Update is called once per frame
    void Update()
    {
    }


    #region Properties
    public static ShapeManagerScript Instance
    {
        get
        {
            return shapeManagerInstance;
        }
    }
    #endregion

    #region Private Methods

    private Sprite GetShapeSprite()
    {
        // The index is raised before use and wraps to 1, so index 0 is never handed out; with five
        // theme sprites the sequence runs 1, 2, 3, 4, 1.
        shapeSpriteIndex++;
        if (GridManagerScript.Instance.IsHexGrid)
        {
            if (SceneManagerScript.Instance.hexThemes[SceneManagerScript.Instance.CurrentHexThemeIndex].themeSprites.Length == shapeSpriteIndex)
            {
                shapeSpriteIndex = 1;
            }
        }
        else
        {
            if (SceneManagerScript.Instance.squareThemes[SceneManagerScript.Instance.CurrentSquareThemeIndex].themeSprites.Length == shapeSpriteIndex)
            {
                shapeSpriteIndex = 1;
            }
        }

        return SceneManagerScript.Instance.GetCurrentThemeSprite(shapeSpriteIndex);
    }

    /// <summary>
    /// Method Set Sprite For Current Selected Shape : When Drag , And When Showing In Clearance Grid As Blinking
    /// Take Game Object For Getting SpriteRender ComponenT
    /// Assign New Sprite From ShapeSprites Array For Given Index
    /// </summary>
    /// <param name="gm"> Selected Shape's GameObject</param>
    public void SetSpriteForCurrentShape(GameObject gm)
    {
        SpriteRenderer[] childSpriteRender = gm.GetComponentsInChildren<SpriteRenderer>();
        Sprite spr = GetShapeSprite();
        for (int i = 0; i < childSpriteRender.Length; i++)
        {
            childSpriteRender[i].sprite = spr;
            // All cells of the piece get the same sprite and index; each child that carries a
            // SpriteRenderer is expected to carry a ShapeScript too.
            childSpriteRender[i].gameObject.GetComponent<ShapeScript>().spriteIndex = shapeSpriteIndex;
        }
    }

    /// <summary>
    /// Claims the lowest free slot. When that slot is 0 or 1, the pieces to its right slide one
    /// place left so the gap moves to the right, and the slot to fill is returned; the result is -1
    /// when all three slots are taken.
    /// </summary>
    private int GetFreeShapePosition()
    {
        int returnValue = -1;
        for (int i = 0; i < isFreePosition.Length; i++)
        {
            if (isFreePosition[i])
            {
                isFreePosition[i] = false;
                returnValue = i;
                break;
            }
        }

        // Trace with slot 0 just played and slots 1 and 2 holding pieces: slot 0 is claimed, piece
        // 1 moves into 0 (returning 1), then piece 2 moves into 1 (returning 2). currentShapes[2]
        // still refers to the moved piece and stays marked taken until the caller overwrites it.
        if (returnValue == 0)
        {
            if (currentShapes[1] != null)
            {
                // The new slot index is sent as a string, and the piece gets it before it animates
                // to that slot.
                currentShapes[1].SendMessage("SetPositionIndex", 0 + string.Empty);
                currentShapes[0] = currentShapes[1];
                chekingString[0] = chekingString[1];
                isFreePosition[0] = isFreePosition[1];
                StartCoroutine(Move(currentShapes[0], shapePositions[1].position, shapePositions[0].position, 0.3f));
                returnValue = 1;
            }
            if (currentShapes[2] != null)
            {
                currentShapes[2].SendMessage("SetPositionIndex", 1 + string.Empty);
                currentShapes[1] = currentShapes[2];
                chekingString[1] = chekingString[2];
                isFreePosition[1] = isFreePosition[2];
                StartCoroutine(Move(currentShapes[1], shapePositions[2].position, shapePositions[1].position, 0.3f));
                returnValue = 2;
            }
        }
        else if (returnValue == 1)
        {
            if (currentShapes[2] != null)
            {
                currentShapes[2].SendMessage("SetPositionIndex", 1 + string.Empty);
                currentShapes[1] = currentShapes[2];
                chekingString[1] = chekingString[2];
                isFreePosition[1] = isFreePosition[2];
                StartCoroutine(Move(currentShapes[1], shapePositions[2].position, shapePositions[1].position, 0.3f));
                returnValue = 2;
            }
        }
        return returnValue;
    }
    #endregion

    #region Public Methods

    GameObject GetRandomShape()
    {
        int index = 0;
        // Integer Random.Range excludes its upper bound, so square picks come from 0 to
        // HexShapeStartIndex - 1 and hex picks from HexShapeStartIndex to shapes.Length - 1.
        if (!GridManagerScript.Instance.IsHexGrid)
        {
            index = UnityEngine.Random.Range(0, HexShapeStartIndex);
            return shapes[index];
        }
        else
        {
            index = UnityEngine.Random.Range(HexShapeStartIndex, shapes.Length);
            return shapes[index];
        }
    }

    /// <summary>
    /// Tries every clearance cell as an anchor and stops at the first anchor where the whole piece
    /// fits; an empty slot counts as not fitting.
    /// </summary>
    public bool IsFitToGrid(int shapeIndex)
    {
        bool isFit = false;
        if (currentShapes[shapeIndex] == null)
        {
            return false;
        }
        // Must run before the scan, because IsFitable reads the shared field instead of taking the
        // offsets as a parameter.
        shapeStructureArray = GetShapeStructureArray(shapeIndex);
        for (int i = 0; i < GridManagerScript.Instance.clearanceGrid.Count; i++)
        {
            for (int j = 0; j < GridManagerScript.Instance.clearanceGrid[i].Count; j++)
            {
                if (IsFitable(i, j, shapeIndex))
                {
                    isFit = true;
                    break;
                }
            }
            if (isFit)
            {
                break;
            }
        }
        return isFit;

    }

    bool IsFitable(int rowIndex, int colIndex, int shapeIndex)
    {
        int temp_rowIndex = 0;
        int temp_colIndex = 0;
        bool hasPlace = true;

        for (int i = 0; i < shapeStructureArray.Length; i++)
        {
            temp_rowIndex = rowIndex + shapeStructureArray[i][0];
            temp_colIndex = colIndex + shapeStructureArray[i][1];
            // Rows are bounded by GridWidth and columns by GridHeight. A cell off the board fails
            // this anchor, and so does a clearance value of 1. For example, offsets 00,01,10 at
            // anchor (3,4) test the cells (3,4), (3,5) and (4,4).
            if (temp_rowIndex >= 0 && temp_rowIndex < GridManagerScript.Instance.GridWidth && temp_colIndex >= 0 && temp_colIndex < GridManagerScript.Instance.GridHeight)
            {
                if (GridManagerScript.Instance.clearanceGrid[temp_rowIndex][temp_colIndex] == 1)
                {
                    hasPlace = false; break;
                }
            }
            else
            {
                hasPlace = false;
            }

        }
        return hasPlace;

    }

    /// <summary>
    /// The piece's checInto value limits which hexRowColumnGrid rows serve as anchors: rows 9 to 17
    /// for FORWORD, 0 to 8 for BACKWORD, and every row for BOTH. With NONE both bounds stay 0, so
    /// no anchor is tried and the result is false.
    /// </summary>
    bool IsFitHexaToGrid(int shapeIndex)
    {
        bool isFit = false;
        shapeStructureArray = GetShapeStructureArray(shapeIndex);
        int startOfIndex = 0;
        int endOfIndex = 0;
        CheckIn checkIn = CheckIn.NONE;
        if (currentShapes[shapeIndex].GetComponent<HexaInputShapeScript>().checInto == CheckIn.FORWORD)
        {
            startOfIndex = 9;
            endOfIndex = 18;
            checkIn = CheckIn.FORWORD;
        }
        else if (currentShapes[shapeIndex].GetComponent<HexaInputShapeScript>().checInto == CheckIn.BACKWORD)
        {
            startOfIndex = 0;
            endOfIndex = 9;
            checkIn = CheckIn.BACKWORD;
        }
        else if (currentShapes[shapeIndex].GetComponent<HexaInputShapeScript>().checInto == CheckIn.BOTH)
        {
            startOfIndex = 0;
            endOfIndex = GridManagerScript.Instance.hexRowColumnGrid.Count;
            checkIn = CheckIn.BOTH;
        }

        for (int i = startOfIndex; i < endOfIndex; i++)
        {
            for (int j = 0; j < GridManagerScript.Instance.hexRowColumnGrid[i].Count; j++)
            {
                if (IsFitableHexa(i, j, shapeIndex, checkIn))
                {
                    isFit = true;
                    break;
                }
            }
            if (isFit)
            {
                break;
            }
        }
        return isFit;

    }

    /// <summary>
    /// Maps each offset to a hex row and column, translates that pair through the 'i-j' string in
    /// hexRowColumnGrid into clearanceGrid indices, and fails at the first cell that lies outside
    /// the row band or is already non-zero.
    /// </summary>
    bool IsFitableHexa(int rowIndex, int colIndex, int shapeIndex, CheckIn chk)
    {

        int temp_rowIndex = 0;
        int temp_colIndex = 0;
        bool hasPlace = true;
        int angleValueIndexi = 0;
        int angleValueIndexj = 0;
        string checkIndexValue = string.Empty;
        int startOfIndex = 0;
        int endOfIndex = 0;
        if (chk == CheckIn.BACKWORD)
        {
            startOfIndex = 0;
            endOfIndex = 9;
        }
        else if (chk == CheckIn.FORWORD)
        {
            startOfIndex = 9;
            endOfIndex = 18;
        }
        else if (chk == CheckIn.BOTH)
        {
            // startOfIndex stays 0 here, so BOTH covers every row.
            endOfIndex = GridManagerScript.Instance.hexRowColumnGrid.Count;
        }

        // Special Control For Line : 4 size
        int[] boxMustInCommonRow = currentShapes[shapeIndex].GetComponent<HexaInputShapeScript>().boxMustInCommonRow;
        int foundedRowIndex = -1;
        int length = 0;
        // -----------------------------

        int temp_rowIndex_1 = 0;
        int temp_colIndex_1 = 0;
        int tempLength = 0;

        for (int i = 0; i < shapeStructureArray.Length; i++)
        {
            temp_rowIndex = rowIndex + shapeStructureArray[i][0];
            // An offset whose row leaves the band chosen for the piece ends the check with false.
            if (temp_rowIndex < startOfIndex || temp_rowIndex >= endOfIndex)
            {
                hasPlace = false;
                break;
            }
            if (i == 0)
            {
                // tempLength keeps the cell count of the first cell's row; later row changes
                // measure their column shift against it, not against the previous row.
                tempLength = GridManagerScript.Instance.hexRowColumnGrid[temp_rowIndex].Count;
                temp_colIndex = colIndex + shapeStructureArray[i][1];
            }
            else
            {
                // Handles a row change with a non-negative column offset. When the previous row is
                // at least as long as the new one, the column moves left by the gap between the
                // new row's length and the first row's, at least 1. Example: a first row of 9
                // cells, a new row of 8, offset 0 and anchor column 4 give 4 + 0 - 1 = 3.
                if (shapeStructureArray[i][1] >= 0 && shapeStructureArray[i - 1][0] != shapeStructureArray[i][0])
                {
                    if (GridManagerScript.Instance.hexRowColumnGrid[temp_rowIndex_1].Count >=
                    GridManagerScript.Instance.hexRowColumnGrid[temp_rowIndex].Count)
                    {
                        // Pieces tagged 29 also add the length gap between the row above and the
                        // new row, minus one when the first row has 9 cells. Example: rows of 9
                        // then 8, with 9 in the row above, give 1 + (1 - 1) = 1.
                        if (currentShapes[shapeIndex].CompareTag("29"))
                        {
                            length = Mathf.Abs(GridManagerScript.Instance.hexRowColumnGrid[temp_rowIndex].Count - tempLength);
                            int tempValue = 0;
                            if (temp_rowIndex > 0 && tempLength >= GridManagerScript.Instance.hexRowColumnGrid[temp_rowIndex].Count)
                            {
                                tempValue = GridManagerScript.Instance.hexRowColumnGrid[temp_rowIndex - 1].Count - GridManagerScript.Instance.hexRowColumnGrid[temp_rowIndex].Count;
                            }
                            if (tempLength == 9)
                            {
                                tempValue -= 1;
                            }
                            length += tempValue;
                            if (length == 0)
                            {
                                length = 1;
                            }
                        }
                        else
                        {
                            length = Mathf.Abs(GridManagerScript.Instance.hexRowColumnGrid[temp_rowIndex].Count - tempLength);
                            if (length == 0)
                            {
                                length = 1;
                            }
                        }
                        temp_colIndex = colIndex + shapeStructureArray[i][1] - length;
                    }
                    else
                    {
                        temp_colIndex = colIndex + shapeStructureArray[i][1];
                    }
                }
                else if (shapeStructureArray[i][1] < 0 && shapeStructureArray[i - 1][0] != shapeStructureArray[i][0])
                {
                    // A row change with a negative column offset moves left by the length gap only
                    // when the new row is longer than the previous one.
                    if (GridManagerScript.Instance.hexRowColumnGrid[temp_rowIndex_1].Count < GridManagerScript.Instance.hexRowColumnGrid[temp_rowIndex].Count)
                    {
                        length = Mathf.Abs(GridManagerScript.Instance.hexRowColumnGrid[temp_rowIndex].Count - tempLength);
                        if (length == 0)
                        {
                            length = 1;
                        }
                        temp_colIndex = colIndex + shapeStructureArray[i][1] - length;
                    }
                    else
                    {
                        temp_colIndex = colIndex + shapeStructureArray[i][1];
                    }
                }
                else
                {
                    // Steps within the same row start from the previous cell's column. A positive
                    // offset is added when the previous row is at least as long and subtracted
                    // otherwise; a negative offset is added in both cases.
                    if (shapeStructureArray[i][1] > 0)
                    {
                        if (GridManagerScript.Instance.hexRowColumnGrid[temp_rowIndex_1].Count >= GridManagerScript.Instance.hexRowColumnGrid[temp_rowIndex].Count)
                        {
                            temp_colIndex = temp_colIndex_1 + shapeStructureArray[i][1];
                        }
                        else
                        {
                            temp_colIndex = temp_colIndex_1 - shapeStructureArray[i][1];
                        }
                    }
                    else if (shapeStructureArray[i][1] < 0)
                    {
                        if (GridManagerScript.Instance.hexRowColumnGrid[temp_rowIndex_1].Count <= GridManagerScript.Instance.hexRowColumnGrid[temp_rowIndex].Count)
                        {
                            temp_colIndex = temp_colIndex_1 + shapeStructureArray[i][1];
                        }
                        else
                        {
                            temp_colIndex = temp_colIndex_1 + shapeStructureArray[i][1];
                        }
                    }
                    else
                    {
                        temp_colIndex = colIndex + shapeStructureArray[i][1];
                    }
                }
            }

            // Kept so the next offset can start from this cell and compare against this row's
            // length.
            temp_rowIndex_1 = temp_rowIndex;
            temp_colIndex_1 = temp_colIndex;
            if (temp_rowIndex >= startOfIndex && temp_rowIndex < endOfIndex && temp_colIndex >= 0 && temp_colIndex < GridManagerScript.Instance.hexRowColumnGrid[temp_rowIndex].Count)
            {
                checkIndexValue = GridManagerScript.Instance.hexRowColumnGrid[temp_rowIndex][temp_colIndex];
                // Each hexRowColumnGrid entry holds an 'i-j' string of clearanceGrid indices; any
                // non-zero clearance value blocks the cell here, while the square check only tests
                // for 1.
                string[] angleString = checkIndexValue.Split('-');
                angleValueIndexi = int.Parse(angleString[0]);
                angleValueIndexj = int.Parse(angleString[1]);

                if (GridManagerScript.Instance.clearanceGrid[angleValueIndexi][angleValueIndexj] != 0)
                {
                    hasPlace = false;
                    break;
                }

            }

            else
            {
                hasPlace = false;
            }
        }
        return hasPlace;

    }

    /// <summary>
    /// Turns the slot's offset string into row/column pairs by token length. Two characters give
    /// two digits ('01' → 0,1). Three characters starting with '-' give a two-character row ('-10'
    /// → -1,0). Other three-character tokens give a two-character column ('0-1' → 0,-1). Anything
    /// else is read as two two-character parts ('-1-1' → -1,-1). The result is also stored in the
    /// shared field.
    /// </summary>
    private int[][] GetShapeStructureArray(int shapeIndex)
    {
        string[] str = chekingString[shapeIndex].Split(',');

        shapeStructureArray = new int[str.Length][];

        for (int i = 0; i < str.Length; i++)
        {
            shapeStructureArray[i] = new int[2];

            if (str[i].Length == 2)
            {
                shapeStructureArray[i][0] = Int32.Parse(str[i].Substring(0, 1));
                shapeStructureArray[i][1] = Int32.Parse(str[i].Substring(1, 1));
            }
            else if (str[i].Length == 3)
            {
                if (str[i].IndexOf('-') == 0)
                {
                    shapeStructureArray[i][0] = Int32.Parse(str[i].Substring(0, 2));
                    shapeStructureArray[i][1] = Int32.Parse(str[i].Substring(2, 1));
                }
                else
                {
                    shapeStructureArray[i][0] = Int32.Parse(str[i].Substring(0, 1));
                    shapeStructureArray[i][1] = Int32.Parse(str[i].Substring(1, 2));
                }
            }
            else
            {
                shapeStructureArray[i][0] = Int32.Parse(str[i].Substring(0, 2));
                shapeStructureArray[i][1] = Int32.Parse(str[i].Substring(2, 2));
            }
        }
        return shapeStructureArray;

    }

    /// <summary>
    /// GetNewShape Method For Generate New Shape 
    /// Take Free Position
    /// generate random shape index value
    /// take shape from pool manager
    /// Set newInstance Position
    /// and move it to free position from instantiate position
    /// Set Shape Scale
    /// Set Shape Rotation
    /// Set Name Of Shape
    /// getInstance from pool manager and Set Active
    /// Set New Instance name
    /// call SetPositionIndex Method to Set PositionIndex For Clean Shape Property
    /// </summary>
    public void GetNewShape()
    {
        // Fills every free slot in turn, because GetFreeShapePosition only returns -1 once all
        // three slots are claimed.
        int freeShapePosition = GetFreeShapePosition();
        while (freeShapePosition != -1)
        {
            GameObject newObjecr = GetRandomShape();
            GameObject instantiateObject = PoolManager.Instance.GetObjectFromPool(newObjecr);
            instantiateObject.transform.position = instantiatePosition.position;
            // The piece is placed at the spawn point first, then the coroutine glides it to its
            // slot over 0.5 s plus the short settle stage.
            StartCoroutine(Move(instantiateObject, instantiatePosition.position, shapePositions[freeShapePosition].position, 0.5f));
            instantiateObject.transform.SetParent(this.transform);
            instantiateObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            instantiateObject.transform.rotation = newObjecr.transform.rotation;
            instantiateObject.name = newObjecr.name;
            // The offsets come from the prefab name, so the text after '+' must be the offset
            // list; a name without '+' throws here.
            chekingString[freeShapePosition] = newObjecr.name.Split('+')[1].Trim(new Char[] { '(', ')' });
            instantiateObject.SetActive(true);
            SetSpriteForCurrentShape(instantiateObject);
            currentShapes[freeShapePosition] = instantiateObject;
            currentShapes[freeShapePosition].SendMessage("SetPositionIndex", freeShapePosition + string.Empty);

            freeShapePosition = GetFreeShapePosition();
        }
        // ReAnimateShapes sets isResetShape so that a refill after a reset skips the out-of-moves
        // check.
        if (!isResetShape)
        {
            Instance.HasMove();
        }
        // Runs on every refill, so each new batch restarts the full blink delay.
        Instance.ResetBlinkTimer();
    }

    public void SetShapeFreePosition(int index)
    {
        // Called when a piece leaves its slot; the next GetNewShape call slides the remaining
        // pieces into the gap.
        isFreePosition[index] = true;
        currentShapes[index] = null;
    }

    /// <summary>
    /// Method Have a 3 Row.IsFitToGrid Method For Check Current Has ONE(1) Or More Than ONE Free Place For Shapes
    /// </summary>
    public bool HasMove()
    {
        // The || chain stops at the first slot that fits. Only when no slot fits is a panel
        // chosen: the watch-video alert when an ad is due, a rewarded video is ready and
        // advertising is enabled, and the no-more-moves panel otherwise. The same sound plays in
        // both cases.
        if (!GridManagerScript.Instance.IsHexGrid)
        {
            if (IsFitToGrid(0) || IsFitToGrid(1) || IsFitToGrid(2))
            {
                return true;
            }
            else
            {
                if (ChartboostAdsManager.Instance.IsItsTimeToAdShow() && ChartboostAdsManager.Instance.HasRewardedVideo && GoogleAdsManager.Instance.IsEnableAdvertisement)
                {
                    UIManagerScript.Instance.IsEnableWatchVideoAlertPanel = true;
                }
                else
                {
                    UIManagerScript.Instance.IsEnableNoMoreMovesPanel = true;
                }
                AudioManager.Instance.PlayAudioClip(ConstanceAndTags.AUDIO_NO_MORE_MOVES, 1);
                return false;
            }
        }
        else
        {
            if (IsFitHexaToGrid(0) || IsFitHexaToGrid(1) || IsFitHexaToGrid(2))
            {
                return true;
            }
            else
            {
                if (ChartboostAdsManager.Instance.IsItsTimeToAdShow() && ChartboostAdsManager.Instance.HasRewardedVideo && GoogleAdsManager.Instance.IsEnableAdvertisement)
                {
                    UIManagerScript.Instance.IsEnableWatchVideoAlertPanel = true;
                }
                else
                {
                    UIManagerScript.Instance.IsEnableNoMoreMovesPanel = true;
                }
                AudioManager.Instance.PlayAudioClip(ConstanceAndTags.AUDIO_NO_MORE_MOVES, 1);
                return false;
            }
        }
    }

    /// <summary>
    /// Replaces the piece in slot 2 by trying each prefab for the current grid type from the
    /// highest index down. Each candidate is spawned through InstantiateObjectForCheckin, and the
    /// first one that fits glides from the spawn point to slot 2. If none fits, the last candidate
    /// tried stays in slot 2 at the spawn point.
    /// </summary>
    public void GetFitableShape()
    {
        if (!GridManagerScript.Instance.IsHexGrid)
        {
            for (int i = HexShapeStartIndex - 1; i >= 0; i--)
            {
                Debug.Log(i);
                InstantiateObjectForCheckin(i);
                if (IsFitToGrid(2))
                {
                    StartCoroutine(Move(currentShapes[2], instantiatePosition.position, shapePositions[2].position, 0.5f));
                    currentShapes[2].transform.SetParent(this.transform);
                    currentShapes[2].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    currentShapes[2].transform.rotation = shapes[i].transform.rotation;
                    break;
                }
            }
        }
        else
        {
            for (int i = shapes.Length - 1; i >= HexShapeStartIndex; i--)
            {
                InstantiateObjectForCheckin(i);
                if (IsFitHexaToGrid(2))
                {
                    StartCoroutine(Move(currentShapes[2], instantiatePosition.position, shapePositions[2].position, 0.5f));
                    currentShapes[2].transform.SetParent(this.transform);
                    currentShapes[2].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    currentShapes[2].transform.rotation = shapes[i].transform.rotation;
                    break;
                }
            }
        }

    }

    public void InstantiateObjectForCheckin(int index)
    {
        // The old piece is destroyed, not returned to the pool; slot 2 is then freed and claimed
        // again at once for the candidate.
        Destroy(currentShapes[2]);
        SetShapeFreePosition(2);
        GameObject instantiateObject = PoolManager.Instance.GetObjectFromPool(shapes[index]);
        instantiateObject.SetActive(true);
        instantiateObject.transform.position = instantiatePosition.position;
        instantiateObject.name = (shapes[index]).name;
        // Must be set before GetFitableShape's fit check, which reads these offsets through
        // GetShapeStructureArray.
        chekingString[2] = (shapes[index]).name.Split('+')[1].Trim(new Char[] { '(', ')' });
        currentShapes[2] = instantiateObject;
        isFreePosition[2] = false;
        instantiateObject.SendMessage("SetPositionIndex", 2 + string.Empty);
        SetSpriteForCurrentShape(currentShapes[2]);
    }
    /// <summary>
    /// ResetShapePosition method For Reset Current ShapePositions
    /// </summary>
    public void ResetShapePosition()
    {
        // Snaps pieces back to their slots at once, without the Move animation.
        for (int i = 0; i < currentShapes.Length; i++)
        {
            if (currentShapes[i] != null)
            {
                currentShapes[i].transform.position = shapePositions[i].position;
            }
        }
    }

    public void ResetBlinkTimer()
    {
        // The old coroutine is stopped first so that only one countdown is pending at a time.
        isBlink = false;
        if (blickTimerCoroutine != null)
        {
            StopCoroutine(blickTimerCoroutine);
        }
        blickTimerCoroutine = BlinckTimer(blickTime);
        StartCoroutine(blickTimerCoroutine);
    }

    public void ResetShapeManager()
    {
        // Pieces are destroyed, not returned to the pool.
        for (int i = 0; i < isFreePosition.Length; i++)
        {
            isFreePosition[i] = true;
            if (currentShapes[i] != null)
            {
                Destroy(currentShapes[i]);
            }
            currentShapes[i] = null;
        }
    }

    public void ReAnimateShapes()
    {
        // Order matters: the flag must be set before GetNewShape and cleared after it, so the
        // refill skips HasMove but still restarts the blink timer.
        isResetShape = true;
        ResetShapeManager();
        GetNewShape();
        isResetShape = false;
    }

    public int GetFreeShapeLength()
    {
        // Counts free slots; 3 means the tray is empty.
        int length = 0;
        for (int i = 0; i < isFreePosition.Length; i++)
        {
            if (isFreePosition[i])
            {
                length++;
            }
        }
        return length;
    }
    #endregion

    #region IEnumerator
    /// <summary>
    /// Moves in two stages: to a point 0.3 left of the target over time seconds, then on to the
    /// target in a third of that time. With time 0.5 the first stage takes 0.5 s and the second
    /// about 0.17 s. Vector3.Lerp clamps t, so overshooting 1 in the last frame lands exactly on
    /// each point. The null checks cover pieces destroyed mid-move.
    /// </summary>
    IEnumerator Move(GameObject gm, Vector3 from, Vector3 to, float time)
    {
        float rate = 1 / time;
        float i = 0;
        Vector3 newTo = to;
        newTo.x -= 0.3f;
        while (i < 1)
        {
            i += rate * Time.deltaTime;
            if (gm != null)
            {
                gm.transform.position = Vector3.Lerp(from, newTo, i);
            }
            yield return 0;
        }

        i = 0;
        rate = 1 / (time / 3);
        while (i < 1)
        {
            i += rate * Time.deltaTime;
            if (gm != null)
            {
                gm.transform.position = Vector3.Lerp(newTo, to, i);
            }
            yield return 0;
        }
    }

    /// <summary>
    /// After the delay, walks the slots in order. It clears the blink on each piece it visits and
    /// turns it on for the first piece that fits, then stops, so pieces after that one are not
    /// visited.
    /// </summary>
    IEnumerator BlinckTimer(float blickTime)
    {
        yield return new WaitForSeconds(blickTime);
        isBlink = true;
        for (int i = 0; i < currentShapes.Length; i++)
        {
            if (!GridManagerScript.Instance.IsHexGrid)
            {
                if (currentShapes[i] != null)
                {
                    currentShapes[i].GetComponent<InputShapScript>().IsBlink(false);
                    currentShapes[i].GetComponent<InputShapScript>().isBlinking = false;
                    if (IsFitToGrid(i))
                    {
                        currentShapes[i].GetComponent<InputShapScript>().IsBlink(true);
                        break;
                    }

                }
            }
            else
            {
                if (currentShapes[i] != null)
                {
                    currentShapes[i].GetComponent<HexaInputShapeScript>().IsBlink(false);
                    currentShapes[i].GetComponent<HexaInputShapeScript>().isBlinking = false;
                    if (IsFitHexaToGrid(i))
                    {
                        currentShapes[i].GetComponent<HexaInputShapeScript>().IsBlink(true);
                        break;
                    }
                }
            }
        }
    }
    #endregion
}
