/*
 * Lets the player drag a multi-cell shape from its slot onto the board and drop it there. Fited
 * receives, for each child, the grid cell under it, storing a "row-column" key and highlighting
 * the target cells once every child has one. On release, a shape with all children placed is
 * snapped into the grid, written into the grid manager's clearanceGrid and fittingGrid, and handed
 * to IsGridClearable; otherwise it animates back to its slot. Idle shapes can pulse through
 * BlinkShape, which IsBlink starts and stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HexaInputShapeScript : MonoBehaviour {
	public CheckIn checInto;
	public int[] boxMustInCommonRow;
	public bool isBlinking;
	private bool isPicked;
	private bool isFitted = false;
	
	private Vector3 defaultPosition;
	private float increaseRatio = 0.1f;
	private GameObject coliidedObject;
	private float shapeDistance;
	private string[] childFittedKey;
	/// <summary>
	/// Slot this shape occupies in ShapeManagerScript; -1 until SetPositionIndex is called.
	/// </summary>
	private int shapePositionIndex = -1;
	private bool isFitable;
	private IEnumerator blickShape;


	/// <summary>
	/// Every enable starts unpicked and unfitted, with one empty key per child, so IsAllChildFit is
	/// false until each child has reported a cell.
	/// </summary>
	void OnEnable()
	{
		isPicked = false;
		isFitted = false;
		
		childFittedKey = new string[transform.childCount];
		for (int i = 0; i < transform.childCount; i++)
			childFittedKey [i] = string.Empty;
	}

	void Start()
	{
	}

	void Update()
	{
		if (Input.GetMouseButtonUp(0) && isFitable)
		{
			isPicked = false;	
			if (Vector3.Distance(gameObject.transform.position, coliidedObject.transform.position) <= 2.0f)
			{
				isFitable = false;
				isFitted = true;
				Vector3 newPostion = coliidedObject.transform.position;
				newPostion.z = gameObject.transform.position.z;
				gameObject.transform.position = newPostion;
			}
			else
				ResetPosition();

		}

		// Once every child piece has been removed, the empty shape object destroys itself.
		if (transform.childCount == 0) {
			Destroy (gameObject);
		}
	}

	void OnMouseDrag()
	{
		// Pickup happens only on the first drag frame of an unfitted shape, and not while the
		// pause or no-more-moves panel is open.
		if (!isFitted)
		{
			if(!isPicked)
			{
				if(!UIManagerScript.Instance.IsEnablePausePanel)
				{
					if(!UIManagerScript.Instance.IsEnableNoMoreMovesPanel)
					{
						IsBlink(false);		
						isPicked = true;
						// Over 0.1 seconds the shape grows from slot scale 0.5 to full size and
						// its offset above the pointer rises to 250 pixels, so it stays visible
						// above the finger.
						StartCoroutine(IncreaseShapeDistance(0.00f, 250.0f, 0.1f));
						StartCoroutine(ScaleTo(new Vector3(0.5f,0.5f,0.5f), new Vector3(1.0f, 1.0f, 1.0f), 0.1f));
					}
				}
			}
			
			if (isPicked && !isFitted)
			{
				// Follows the pointer, shifted up by shapeDistance screen pixels, at z = -4.
				Vector3 mousePosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y + shapeDistance, 0));
				mousePosition.z = -4.0f;
				transform.position = mousePosition;
			}
		}
	}
	
	void OnMouseUp()
	{
		shapeDistance = 0f;
		isPicked = false;
		// A drop succeeds only when every child has a grid key; otherwise the shape returns to its
		// slot.
		if (IsAllChildFit() && !isFitted)
		{
			isFitted = true;
			FitShapeToGrid();
		}
		else
			ResetPosition();
	}

	void ResetPosition()
	{
		// Animates back to the slot over 0.3 seconds at scale 0.5, restarting the blink if it was
		// blinking; nothing happens while picked, fitted or under a panel.
		if (!isPicked && !isFitted)
		{
			if(!UIManagerScript.Instance.IsEnablePausePanel)
			{
				if(!UIManagerScript.Instance.IsEnableNoMoreMovesPanel)
				{
					if(isBlinking)
						IsBlink(true);
				
					StartCoroutine(ScaleTo(Vector3.one, new Vector3(0.5f, 0.5f, 0.5f), 0.3f));
					StartCoroutine(MoveTo(transform.localPosition, defaultPosition, 0.3f));
				}
			}
		}
	}

	/// <summary>
	/// Receives "childIndex*row-column". The highlight is switched off on the previous set of cells
	/// before the key changes, then back on for the new set, so moving the shape leaves no stale
	/// highlights. Example: "2*3-4" stores "3-4" for child 2.
	/// </summary>
	void Fited(string key)
	{
		if (IsAllChildFit()) {
			IsHighLight (false);
		}
		
		string[] cell = key.Split('*');
		
		int childIndex = int.Parse(cell[0]);
		childFittedKey[childIndex] = cell[1];
		
		if (IsAllChildFit()) {
			IsHighLight (true);
		}
		
	}

	/// <summary>
	/// True only when no child key is empty; with no children the loop is skipped and it returns
	/// true.
	/// </summary>
	bool IsAllChildFit()
	{
		bool isAllChildFit = true;
		
		for (int i = 0; i < childFittedKey.Length; i++)
		{
			if (childFittedKey[i] == string.Empty)
			{
				isAllChildFit = false;
				break;
			}		
		}
		
		return isAllChildFit;
	}

	void IsHighLight(bool isHighLight)
	{
		for (int i = 0; i < childFittedKey.Length; i++)
			{

			string[] cell = childFittedKey[i].Split('-');
			int row = int.Parse(cell[0]);
			int col = int.Parse(cell[1]);

			GridManagerScript.Instance.grid[row, col].SendMessage("SetHighLight", isHighLight);
		}
	}

	void FitShapeToGrid()
	{
		// Each child must be named by its index ("0", "1", ...), since it is looked up with
		// transform.Find.
		for (int i = 0; i < childFittedKey.Length; i++)
		{
			string[] cell = childFittedKey[i].Split('-');
			int row = int.Parse(cell[0]);
			int col = int.Parse(cell[1]);

			GameObject childObject = transform.Find(i+"").gameObject;
			childObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);

			// Marks the cell filled, removes its highlight and records the piece so later line
			// clears can destroy it.
			GridManagerScript.Instance.clearanceGrid[row][col] = 1;
			GridManagerScript.Instance.grid[row, col].SendMessage("SetHighLight", false);
			GridManagerScript.Instance.fittingGrid[row, col] = childObject;


			Vector3 temp = GridManagerScript.Instance.grid[row,col].transform.position;
			// z = -3 places pieces between the board at z 0 and a dragged shape at z -4.
			temp.z = -3.0f;
			childObject.transform.position = temp;

		}

		ShapeManagerScript.Instance.SetShapeFreePosition(shapePositionIndex);				
		// The slot is freed before the clearance check, which later asks the shape manager for the
		// next shape.
		GridManagerScript.Instance.IsGridClearable(gameObject.transform.childCount, transform.position);

		isBlinking = false;
		
		AudioManager.Instance.PlayAudioClip (ConstanceAndTags.AUDIO_OBJECT_PLACE);
		// Disabling the collider stops further mouse events on the placed shape.
		GetComponent<BoxCollider2D>().enabled = false;
	}

	void SetPositionIndex(string index)
	{
		// Parses the slot index and caches the local position the shape returns to.
		shapePositionIndex = int.Parse (index);
		
		
		defaultPosition = ShapeManagerScript.Instance.shapePositions[shapePositionIndex].localPosition;
	}

	void DestroyShape()
	{
		StopAllCoroutines();
		Destroy (gameObject);
	}

	public void IsBlink(bool isBlink)
	{
		// Stops every running coroutine on this shape, restores slot scale if a blink existed, and
		// starts a fresh blink only when asked; while the shape is held it only resets the
		// manager's blink timer.
		if (!isPicked)
		{	
			StopAllCoroutines();
			if (blickShape != null  && !isFitted) {
				StopCoroutine(blickShape);
				transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			}
			
			blickShape = BlinkShape();
			
			if (isBlink && !isFitted && !isPicked)
				StartCoroutine(blickShape);
		}
		else
		{
			ShapeManagerScript.Instance.ResetBlinkTimer();
		}
	}

	#region IEnumerator

	IEnumerator IncreaseShapeDistance(float from, float to, float time)
	{
		float i = 0.0f;
		float rate = 1.0f/time;
		// Progress i grows by time-scaled steps from 0 past 1; Lerp clamps, so the last frame
		// lands on the target. Example time 0.1: rate 10, about 6 frames at 60 frames per second.
		while (i < 1.0f) {
			i += rate * Time.deltaTime;
			shapeDistance = Mathf.Lerp(from, to, i);
			yield return 0;
		}
	}
	
	IEnumerator ScaleTo(Vector3 from, Vector3 to, float time)
	{
		float i = 0.0f;
		float rate = 1.0f/time;
		while (i < 1.0f) {
			i += rate * Time.deltaTime;
			transform.localScale = Vector3.Lerp(from, to, i);
			yield return 0;
		}
	}

	IEnumerator MoveTo(Vector3 from, Vector3 to, float time)
	{
		float i = 0.0f;
		float rate = 1.0f/time;
		while (i < 1.0f) {
			i += rate * Time.deltaTime;
			transform.localPosition = Vector3.Lerp(from, to, i);
			yield return 0;
		}
		
		// After the return, the shape manager is told to reset shape positions.
		ShapeManagerScript.Instance.ResetShapePosition();
	}
	
	IEnumerator BlinkShape()
	{
		isBlinking = true;
		
		Vector3 from = transform.localScale;
		Vector3 to = from;
		// Each pulse grows every axis by increaseRatio (0.1) over 0.5 seconds and shrinks back
		// over another 0.5 seconds, repeating until the shape is picked.
		to.x += increaseRatio;
		to.y += increaseRatio;
		to.z += increaseRatio;
		bool isLooping = !isFitted;
		
		while (isLooping)
		{
			if(!isFitted)
				isLooping = !isPicked;
			
			if (isLooping)
			{
				yield return StartCoroutine (ScaleTo (from, to, 0.5f));
				yield return StartCoroutine (ScaleTo (to, from, 0.5f));
			}
			
		}
		
		// Leaves slot scale 0.5 when the blink ended without a pickup, or full scale 1 when it
		// ended because the shape was picked.
		if(!isPicked)
			transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		else
			transform.localScale = new Vector3(1f, 1f, 1f);
		
	}

	#endregion
	
}
