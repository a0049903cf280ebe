/*
 * Moves a character to the right by walkSpeed every physics step while pulling it toward whichever
 * side, floor or ceiling, gravity currently points to. FixedUpdate casts three rays from points
 * spread across the body toward that side. The nearest hit becomes collisionDistance, which caps
 * the next step's fall so the character stops flush with the ground. Update reads space or a left
 * click and starts Flip only while collisionDistance is zero, queuing presses made in the air.
 * Flip reverses the gravity side and later mirrors the sprite vertically.
 */
using UnityEngine;
using System.Collections;

public class TemMoveScript : MonoBehaviour {
    public float leftRayX, rightRayX, midRayX, gravity;

    private float moveDistance, collisionDistance;
    private bool normalGravity = true;

    public LayerMask groundMask;
    public float walkSpeed;
    private RaycastHit2D checkRayRight, checkRayLeft, checkRayMid;
    private float rightDis, midDis, leftDis;
    public bool gradualSpeedChange;
    public float speedChangeValue;
    private bool changeGravity;
    public bool isDead;
    float flipDistance;
    /// <summary>
    /// Counts presses made while airborne; Update drains them one per frame once grounded.
    /// </summary>
    int flipQueue;
    private AudioSource audioSource;
    public AudioClip jumpSound;

    public GameObject interactObj;

	// Use this for initialization
    void Start() {
        audioSource = GetComponent<AudioSource>();
    }

	// Update is called once per frame
    void Update() {
        if((Input.GetKeyDown(KeyCode.Space) || (Input.GetMouseButtonDown(0)))) {
            // Zero means touching ground, which is reached exactly because the fall step is
            // clamped to collisionDistance and distances snap to halves.
            if(collisionDistance == 0f) {
                if(transform.position.x >= 0 && Time.timeScale == 1 && !isDead) {
                    StartCoroutine(Flip());
                }
            }else {
                if(transform.position.x >= 0 && Time.timeScale == 1 && !isDead) {
                    flipQueue++;
                }
            }
        }

        // Flip resets collisionDistance to MaxValue, so at most one queued flip starts before the
        // next physics step measures zero again.
        if(collisionDistance == 0f) {
            if(transform.position.x >= 0 && Time.timeScale == 1 && !isDead && flipQueue > 0) {
                StartCoroutine(Flip());
                flipQueue--;
            }
        }
    }

    void FixedUpdate() {
        // Horizontal motion runs even when dead, so a dead character keeps sliding while walkSpeed
        // decays further down.
        transform.position = new Vector3(transform.position.x + walkSpeed, transform.position.y, transform.position.z);

        if(!isDead) {
            if(gradualSpeedChange) {
                // The increment grows with level time, so speed-up accelerates: at 10 seconds with
                // speedChangeValue 1, each step adds 0.001.
                walkSpeed = walkSpeed + Time.timeSinceLevelLoad * speedChangeValue / 10000;
            }
            if(normalGravity) {
                // Uses moveDistance from the previous step, so the body moves first and the rays
                // below re-measure from its new position.
                transform.position = new Vector3(transform.position.x, transform.position.y - moveDistance, transform.position.z);
            } else if(!normalGravity) {
                transform.position = new Vector3(transform.position.x, transform.position.y + moveDistance, transform.position.z);
            }//移动

            if(normalGravity) {
                // Each ray starts half a unit from the centre toward the ground side and reaches
                // at most 100 units.
                checkRayRight = Physics2D.Raycast(new Vector2(transform.position.x + rightRayX, transform.position.y - 0.5f), Vector2.down, 100f, groundMask);
                Debug.DrawRay(new Vector3(transform.position.x + rightRayX, transform.position.y - 0.5f, transform.position.z), Vector3.down, Color.green);
                checkRayLeft = Physics2D.Raycast(new Vector2(transform.position.x + leftRayX, transform.position.y - 0.5f), Vector2.down, 100f, groundMask);
                Debug.DrawRay(new Vector3(transform.position.x + leftRayX, transform.position.y - 0.5f, transform.position.z), Vector3.down, Color.green);
                checkRayMid = Physics2D.Raycast(new Vector2(transform.position.x + midRayX, transform.position.y - 0.5f), Vector2.down, 100f, groundMask);
                Debug.DrawRay(new Vector3(transform.position.x + midRayX, transform.position.y - 0.5f, transform.position.z), Vector3.down, Color.green);
            } else if(!normalGravity) {
                checkRayRight = Physics2D.Raycast(new Vector2(transform.position.x + rightRayX, transform.position.y + 0.5f), Vector2.up, 100f, groundMask);
                Debug.DrawRay(new Vector3(transform.position.x + rightRayX, transform.position.y + 0.5f, transform.position.z), Vector3.up, Color.green);
                checkRayLeft = Physics2D.Raycast(new Vector2(transform.position.x + leftRayX, transform.position.y + 0.5f), Vector2.up, 100f, groundMask);
                Debug.DrawRay(new Vector3(transform.position.x + leftRayX, transform.position.y + 0.5f, transform.position.z), Vector3.up, Color.green);
                checkRayMid = Physics2D.Raycast(new Vector2(transform.position.x + midRayX, transform.position.y + 0.5f), Vector2.up, 100f, groundMask);
                Debug.DrawRay(new Vector3(transform.position.x + midRayX, transform.position.y + 0.5f, transform.position.z), Vector3.up, Color.green);
            }

            // Halving the rounded doubled distance snaps it to the nearest 0.5, so 1.3 becomes 1.5
            // and 0.2 becomes 0, letting small gaps count as landed.
            rightDis = checkRayRight.collider != null ? Mathf.Round(checkRayRight.distance * 2) / 2 : float.MaxValue;
            leftDis = checkRayLeft.collider != null ? Mathf.Round(checkRayLeft.distance * 2) / 2 : float.MaxValue;
            midDis = checkRayMid.collider != null ? Mathf.Round(checkRayMid.distance * 2) / 2 : float.MaxValue;
            // A ray that hits nothing reports distance 0, so a miss counts as no ground at all.
            collisionDistance = Mathf.Min(leftDis, rightDis, midDis);

            // The fall step is the lesser of gravity and the gap: gravity 0.3 with a 1.5 gap moves
            // 0.3, and a 0 gap moves nothing.
            if(gravity < collisionDistance) {
                moveDistance = gravity;
            } else {
                moveDistance = collisionDistance;
            }//下落

        }

        if(isDead) {
            // Loses 1% per physics step.
            walkSpeed *= 0.99f;
        }
    }

    IEnumerator Flip() {
        normalGravity = !normalGravity;
        // Not grounded on the new side until the next physics step measures it.
        collisionDistance = float.MaxValue;
        yield return new WaitForSeconds(0.02f);
        audioSource.PlayOneShot(jumpSound, 1f);
        // Waits until the gap measured after the delay has halved before mirroring: a gap of 4
        // waits for 2 or less, and a gap of 0 mirrors at once.
        flipDistance = collisionDistance / 2;
        while(flipDistance < collisionDistance) {//翻转
            yield return null;
        }
        // Negating y mirrors the sprite toward the new ground side; x and z scale are reset to 1.
        transform.localScale = new Vector3(1f, transform.localScale.y * -1, 1f);
    }
}
