/*
 * Makes an object jitter around its starting spot: each frame it picks a random target near that
 * spot and eases toward it with SmoothDamp. It can also ease its z rotation toward random angles
 * and flip its x scale to face its horizontal velocity.
 */
using UnityEngine;

public class WiggleScript : MonoBehaviour {
    private Vector3 position, target;//目录-原位
    public bool faceDirection;
    public float wiggleSoftness, wiggleAmount, groundBorder;

    /// <summary>
    /// SmoothDamp velocity state carried across frames; xV also decides facing.
    /// </summary>
    private float xV, yV;

    public bool directionWiggle;
    public float dirV;

	// Use this for initialization
    void Start() {
        position = transform.position;
    }
	
	// Update is called once per frame
    void Update() {
        if(directionWiggle) {
            transform.rotation = Quaternion.Euler(0f, 0f, Mathf.SmoothDamp(transform.rotation.eulerAngles.z, Random.Range(-360, 360), ref dirV, wiggleSoftness));
        }
        // The vertical offset has a floor: with wiggleAmount 2 and groundBorder 0 it stays between
        // -1 and 2.
        target = position + new Vector3(Random.Range(-wiggleAmount, wiggleAmount), Mathf.Clamp(Random.Range(-wiggleAmount, wiggleAmount), groundBorder - wiggleAmount / 2, float.MaxValue), Random.Range(-wiggleAmount, wiggleAmount));
        transform.position = new Vector3(Mathf.SmoothDamp(transform.position.x, target.x, ref xV, wiggleSoftness),
                                         Mathf.SmoothDamp(transform.position.y, target.y, ref yV, wiggleSoftness),
                                         transform.position.z);

        if(faceDirection) {
            // The sign of the x velocity picks the facing, keeping the scale's magnitude.
            transform.localScale = new Vector3(Mathf.Sign(xV) * Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
        }
    }

    void OnDrawGizmos() {
        Gizmos.color = Color.red;
        // Draws groundBorder as a red horizontal line in the editor.
        Gizmos.DrawLine(new Vector2(-100, groundBorder), new Vector2(100, groundBorder));
    }
}
