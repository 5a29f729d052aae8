/*
 * Moves a falling droplet under constant downward acceleration each frame. It raycasts along each
 * frame's step so that fast drops cannot pass through the liquid layer. On a hit it spawns a smoke
 * puff and removes itself, and it also removes itself once it falls below y = -300.
 */
using UnityEngine;

public class Droplet : MonoBehaviour {

    float gravity = 0.0981f;
    public LayerMask liquidColliderLayer;
    public GameObject smokePuffPrefab;
    Vector3 newPos;
    float speed;
    float maxSpeed = 3;

    void Update () {
        // Speed is in world units per frame and becomes more negative each frame; negative means
        // downward.
        speed -= gravity * Time.deltaTime;
        if (speed > maxSpeed) speed = maxSpeed;
        newPos = transform.position;
        newPos.y += speed;

        // Ray length equals this frame's step, so a hit is detected before the droplet moves past
        // the collider.
        RaycastHit2D hitinfo = Physics2D.Raycast (transform.position, Vector2.down, Mathf.Abs (newPos.y - transform.position.y), liquidColliderLayer);
        if (hitinfo.collider != null) {
            OnDropletHit (hitinfo.collider.gameObject, hitinfo.point);
        } else {
            // Moves only when nothing was hit; on a hit the droplet is destroyed without moving to
            // the collider.
            transform.position = newPos;
            if (transform.position.y <= -300) {
                Destroy (gameObject);
            }
        }
    }

    void OnDropletHit (GameObject hitObj, Vector2 pos) {
        Instantiate (smokePuffPrefab, pos, Quaternion.identity);

        Item item = hitObj.GetComponentInParent<Item> ();
        if (item != null) {
            Debug.Log ("Hit item: " + item.name);
        }

        Destroy (gameObject);
    }
}
