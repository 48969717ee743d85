using UnityEngine;
using System.Collections;

/// <summary>
/// One block of a shape; reports which free grid cell it overlaps to its parent shape.
/// </summary>
public class ShapeScript : MonoBehaviour
{

    // Sprite Index For Restore Effects And Method
    public int spriteIndex = 0;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// When Shape Selected To Drag , We Check Every Sprite Has Correct Position Or Not And Set Sorted
    /// Firt Checking Has Currect Tag Or Not
    /// If True Then Select & Split Position Name For Get Correct Index Of Clearance Grid
    /// Get Grid Value And If Grid Value == 0 Then Tis Position Empty
    /// Set Sort String ShapeName*PositionName
    /// </summary>
    /// <param name="colliderInfo"> Collider Of Position</param>
    void OnTriggerEnter2D(Collider2D colliderInfo)
    {
        if (colliderInfo.CompareTag(ConstanceAndTags.TAG_BOX))
        {
            // Box colliders are named "row-col" with the clearanceGrid indices.
            string[] indexString = colliderInfo.gameObject.name.Split('-');
            int rowIndex = int.Parse(indexString[0]);
            int colIndex = int.Parse(indexString[1]);
            // Only empty cells (value 0) are reported; entering a filled cell sends nothing.
            if (GridManagerScript.Instance.clearanceGrid[rowIndex][colIndex] == 0)
            {
                string str = this.gameObject.name + "*" + colliderInfo.gameObject.name;// sorted string
                transform.parent.SendMessage("Fited", str); // send to parent shape
            }
        }

    }

    /// <summary>
    /// When Drag Position Chage , Or When Release From Any Position , We Must Set Sort String To Empty
    /// </summary>
    /// <param name="colliderInfo"> Position collider Info For Given Position Destroy</param>
    void OnTriggerExit2D(Collider2D colliderInfo)
    {
        if (colliderInfo.CompareTag(ConstanceAndTags.TAG_BOX))
        {
            // The part after '*' is empty, telling the parent this block no longer sits on a cell.
            string str = this.gameObject.name + "*";// set For Reset Position
            transform.parent.SendMessage("Fited", str);// send to parent shape

        }
    }

    /// <summary>
    /// Effect 0 shrinks and spins the block away before destroying it; effect 1 spawns a particle
    /// and destroys it 0.2 s later. Other indices do nothing.
    /// </summary>
    void DestroyEffect(int effectIndex)
    {
        if (effectIndex == 0)
        {
            StartCoroutine(ScaleTo(transform.localScale, Vector3.zero, 0.4f));
        }
        else if (effectIndex == 1)
        {
            ParticleManager.Instance.SpawnStar1Particle(gameObject.transform.position);

            Destroy(gameObject, 0.2f);
        }
    }

    IEnumerator ScaleTo(Vector3 from, Vector3 to, float time)
    {
        float i = 0;
        float rate = 1 / time;
        while (i < 1)
        {
            i += rate * Time.deltaTime;
            this.transform.localScale = Vector3.Lerp(from, to, i);
            // Turns a half turn, 180 degrees, while shrinking to zero.
            this.transform.localRotation = Quaternion.Euler(Vector3.Lerp(Vector3.zero, new Vector3(0, 0, 180), i));
            yield return 0;
        }
        Destroy(this.gameObject);
    }
}
