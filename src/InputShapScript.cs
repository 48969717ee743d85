/*
 * Drives one draggable puzzle piece built from child blocks. Dragging lifts it above the pointer
 * and enlarges it, while the children report the grid cells under them through Fited. On release
 * the piece either snaps every child into its cell or animates back to its tray slot. Placement
 * writes into GridManagerScript's clearanceGrid and fittingGrid, frees the slot in
 * ShapeManagerScript and asks the grid to check for clears. SetPositionIndex must run before
 * ResetPosition, since it sets the return target.
 */
using UnityEngine;
using System.Collections;

public class InputShapScript : MonoBehaviour {
	bool isPicked = false;
	public bool isBlinking = false;
	bool isFitted = false;
	bool isFitable = false;
	Vector3 defaultPosition;
	float increaseRatio = 0.1f;
	int shapePositionIndex=-1;
	GameObject coliidedObject;
	/// <summary>
	/// One entry per child, indexed by the child's number; each holds a "row-col" cell key, or an
	/// empty string while that child is over no cell.
	/// </summary>
	string[] childFittedKey;
	/// <summary>
	/// Vertical screen offset in pixels added to the pointer so the lifted piece sits above the
	/// finger; it animates from 0 to 250 on pickup and drops back to 0 on release.
	/// </summary>
	float shapeDistance=0;
	IEnumerator blickShape;
	void OnEnable(){
		isPicked = false;
		isFitted = false;
		// Sized to the current child count and cleared on every enable, so a reused piece starts
		// with no fitted cells.
		childFittedKey = new string[transform.childCount];
		for (int i = 0; i < transform.childCount; i++) {
			childFittedKey[i] = string.Empty;
		}
	}
	void Start () {
		blickShape = BlinkShape ();
	}
	
	// Update is called once per frame
	void Update () {
		// A release while isFitable snaps the piece onto coliidedObject when their centres are at
		// most 2 units apart, keeping the piece's own z; otherwise the piece returns to its slot.
		if (Input.GetMouseButtonUp (0) && isFitable) {
			isPicked = false;
			if(Vector3.Distance(gameObject.transform.position,coliidedObject.transform.position)<=2.0f)
			{
				isFitable = false;
				isFitted = true;
				Vector3 newPosition = coliidedObject.transform.position;
				newPosition.z = gameObject.transform.position.z;
				gameObject.transform.position = newPosition;
			}else{
				ResetPosition();
			}
		}

		// Once every child block is gone, the empty parent removes itself.
		if (transform.childCount == 0) {
			Destroy(gameObject);
		}
	}
	void OnMouseDrag(){
		if (!isFitted) {
				
			// Pickup happens only on the first drag frame, and never while the pause or
			// no-more-moves panel is showing. Stopping all coroutines ends any blink or return
			// tween before the lift and the grow from 0.5 to full scale begin.
			if (!isPicked && !UIManagerScript.Instance.IsEnablePausePanel && !UIManagerScript.Instance.IsEnableNoMoreMovesPanel) {
					IsBlink(false);
					isPicked = true;
					StopAllCoroutines();
					StartCoroutine (IncreaseShapeDistance (0, 250, 0.1f));
					StartCoroutine (ScaleTo (new Vector3 (0.5f, 0.5f, 0.5f), Vector3.one, 0.1f));
				}
				if (isPicked && !isFitted) {
					Vector3 mousePosition = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y + shapeDistance, 0));
					// Dragged pieces sit at z -4, in front of placed blocks at -3.
					mousePosition.z = -4.0f;
					transform.position = mousePosition;
				}
		}
	}
	void OnMouseUp(){
		shapeDistance = 0;
		isPicked = false;
		// isFitted is set before fitting, so a later release cannot place the piece twice.
		if (IsAllChildFit()&& !isFitted) {
			isFitted = true;
			FitShapeToGrid();
		} else {
			ResetPosition();
		}
	}
	void ResetPosition(){
			if (!isPicked && !isFitted && !UIManagerScript.Instance.IsEnablePausePanel && !UIManagerScript.Instance.IsEnableNoMoreMovesPanel) {
			if(isBlinking){
				IsBlink(true);
			}
			StartCoroutine(ScaleTo(new Vector3(1f,1f,1f),new Vector3(0.5f,0.5f,0.5f),0.3f));
			StartCoroutine(MoveTo(transform.localPosition,defaultPosition,0.3f));
			
			}
	}
	/// <summary>
	/// key has the form "childIndex*row-col", so "2*3-4" stores "3-4" for child 2. The highlight is
	/// dropped before the update and redrawn afterwards only when every child has a cell, because
	/// IsHighLight parses every entry.
	/// </summary>
	void Fited(string key){
		if (IsAllChildFit()) {
			IsHighLight(false);
		}
		string[] splitedKeys = key.Split ('*');
		int childIndex = int.Parse (splitedKeys [0]);
		childFittedKey [childIndex] = splitedKeys [1];
		if (IsAllChildFit()) {
			IsHighLight(true);
		}
	}
	/// <summary>
	/// A piece with no children counts as fully fitted.
	/// </summary>
	bool IsAllChildFit(){
		bool isAllChildFit = true;
			for(int i=0;i<childFittedKey.Length;i++){
				if(childFittedKey[i]==string.Empty){
					isAllChildFit = false;
					break;
				}
			}
			return isAllChildFit;

	}

	void IsHighLight(bool isHighLight){
		for(int i=0;i<childFittedKey.Length;i++){
			string[] cell = childFittedKey[i].Split('-');
			int row = int.Parse(cell[0]);
			int col = int.Parse(cell[1]);
			GridManagerScript.Instance.grid[row,col].SendMessage("SetHighLight",isHighLight);
		}

	}
	void FitShapeToGrid(){
		
		for(int i=0;i<childFittedKey.Length;i++){
			string[] cell = childFittedKey[i].Split('-');
			int row = int.Parse(cell[0]);
			int col = int.Parse(cell[1]);
			// Each child must be named by its index ("0", "1", …) so that it matches its slot in
			// childFittedKey.
			GameObject child = transform.Find(string.Empty+i).gameObject;
			child.transform.localScale = new Vector3(1.7f,1.7f,1.7f);
			// Marks the cell occupied with 1, removes its highlight, moves the enlarged block onto
			// it at z -3 and records the block in fittingGrid.
			GridManagerScript.Instance.clearanceGrid[row][col]=1;
			GridManagerScript.Instance.grid[row,col].SendMessage("SetHighLight",false);
			Vector3 position = GridManagerScript.Instance.grid[row,col].transform.position;
			position.z = -3;
			child.transform.position = position;
			GridManagerScript.Instance.fittingGrid[row,col] = child;
		}
		ShapeManagerScript.Instance.SetShapeFreePosition(shapePositionIndex);
		GridManagerScript.Instance.IsGridClearable(gameObject.transform.childCount,transform.position);
		isBlinking = false;
		AudioManager.Instance.PlayAudioClip(ConstanceAndTags.AUDIO_OBJECT_PLACE,1.0f);
		// Turning off the collider stops further mouse events on the placed piece.
		GetComponent<BoxCollider2D>().enabled = false;
	}
	/// <summary>
	/// Takes the slot number as text, e.g. "1", and caches that slot's local position as the return
	/// target.
	/// </summary>
	void SetPositionIndex(string index){
		shapePositionIndex = int.Parse(index);
		defaultPosition = ShapeManagerScript.Instance.shapePositions[shapePositionIndex].localPosition;
	}
	void DestroyShape(){
		StopAllCoroutines();
		Destroy (gameObject);
	}
	/// <summary>
	/// While the piece is picked, only ShapeManagerScript's blink timer is reset. Otherwise all
	/// coroutines stop, an unfitted piece goes back to scale 0.7, and a fresh enumerator is made so
	/// the next blink starts from that scale.
	/// </summary>
	public void IsBlink(bool isBlink){
		if (!isPicked) {
			StopAllCoroutines();
			if(blickShape!=null && !isFitted){

				StopCoroutine(blickShape);
				transform.localScale = new Vector3(0.7f,0.7f,0.7f);
			}
			blickShape = BlinkShape ();
			if (isBlink && !isFitted && !isPicked) {
			
				StartCoroutine (blickShape);
			
			} else {
				 if(!isFitted)transform.localScale = new Vector3(0.7f,0.7f,0.7f);
					
			}}else{
				ShapeManagerScript.Instance.ResetBlinkTimer();
			}
	}
	/// <summary>
	/// Each tween advances a 0–1 factor by deltaTime/time per frame, and Lerp clamps past 1, so the
	/// last frame lands on the target. With time 0.1 at 60 fps, the factor grows by about 0.17 per
	/// frame and finishes in six frames.
	/// </summary>
	IEnumerator IncreaseShapeDistance(float from,float to,float time) {
		float i = 0.0f;
		float rate = 1.0f/time;
		while (i < 1.0f) {
			i += rate * Time.deltaTime;
			shapeDistance  = Mathf.Lerp(from,to,i);
			yield return 0;
		}
	}
	IEnumerator ScaleTo(Vector3 from, Vector3 to,float time) {
		float i = 0.0f;
		float rate = 1.0f/time;
		while (i < 1.0f) {
			i += rate * Time.deltaTime;
			transform.localScale = Vector3.Lerp(from,to,i);
			yield return 0;
		}
	}
	IEnumerator MoveTo(Vector3 from, Vector3 to,float time) {
		float i = 0.0f;
		float rate = 1.0f/time;
		while (i < 1.0f) {
			i += rate * Time.deltaTime;
			transform.localPosition = Vector3.Lerp(from,to,i);
			yield return 0;
		}
		// Called once the return move has finished.
		ShapeManagerScript.Instance.ResetShapePosition();
	}
	/// <summary>
	/// Pulses the scale up by 0.1 on each axis and back, 0.7 s each way, rechecking isPicked before
	/// each pulse while unfitted. On exit it leaves scale 0.7 if the piece is not picked, or full
	/// scale if it is.
	/// </summary>
	IEnumerator BlinkShape()
	{
		isBlinking = true;
		Vector3 from = transform.localScale;
		Vector3 to = from;
		to.x+=increaseRatio;
		to.y+=increaseRatio;
		to.z+=increaseRatio;
		bool isLooping = !isFitted;
		while(isLooping)
		{
			if(!isFitted)
			{
				isLooping = !isPicked;
			}
			if(isLooping){
			yield return StartCoroutine(ScaleTo(from,to,0.7f));
			yield return StartCoroutine(ScaleTo(to,from,0.7f));
			}

		}
		if (!isPicked) {
			transform.localScale = new Vector3(0.7f,0.7f,0.7f);
		} else {
			transform.localScale = Vector3.one;
		}
	}
}
