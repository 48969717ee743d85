using UnityEngine;

// Execute code in edit mode as well
[ExecuteInEditMode]
public class SpriteOutline : MonoBehaviour
{
	public Color color = Color.white;

	// The renderer we have attached to.
	SpriteRenderer spriteRenderer;

	void OnEnable()
	{
		// Grab our sprite rendered.
		spriteRenderer = GetComponent<SpriteRenderer>();
		UpdateOutline(true);
	}

	void OnDisable()
	{
		// Switches the outline off so that a disabled component leaves the sprite without one.
		UpdateOutline(false);
	}

	void Update()
	{
		// Always update the outline, 
		// this way we don't need to call this function every time we change our color.
		// This is useful for fading the outline in and out.
		UpdateOutline(true);
	}

	/// <summary>
	/// The current block is read first so that other properties already set on this renderer
	/// survive; only _Outline and _OutlineColor are overwritten.
	/// </summary>
	void UpdateOutline(bool outline)
	{
		// Create a property block for our sprite.
		MaterialPropertyBlock mpb = new MaterialPropertyBlock();

		// Get the current value of the material properties in the renderer.
		spriteRenderer.GetPropertyBlock(mpb);

		// Set the properties.
		mpb.SetFloat("_Outline", outline ? 1f : 0);
		mpb.SetColor("_OutlineColor", color);

		// Apply the properties back to the renderer.
		spriteRenderer.SetPropertyBlock(mpb);
	}
}
