/*
 * Moves a 2D rigidbody at speed 7 in a random direction from Start. On entering any trigger, it
 * replaces itself with an Antidote instance under the same parent. Update resets a velocity axis
 * to a random value in [-1, 1] whenever that axis falls to about zero, so the particle does not
 * settle into purely horizontal or vertical motion.
 */
using UnityEngine;

public class PoisonParticle : MonoBehaviour
{
    [SerializeField]
    private Antidote antidotePrefab;

    private float speed = 7f;

    private Rigidbody2D rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        Vector2 normalVelocity = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f));
        // Normalizing before scaling gives each particle a speed of 7 whatever direction was
        // drawn.
        rb.velocity = normalVelocity.normalized * speed;
    }

    // Update is called once per frame
    void Update()
    {
        if (Mathf.Approximately(rb.velocity.x, 0f))
        {
            Vector2 vel = rb.velocity;
            // Only this axis is replaced, so the overall speed is no longer 7 after the nudge.
            vel.x = Random.Range(-1f, 1f);
            rb.velocity = vel;
        }
        if (Mathf.Approximately(rb.velocity.y, 0f))
        {
            Vector2 vel = rb.velocity;
            vel.y = Random.Range(-1f, 1f);
            rb.velocity = vel;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Any trigger overlap activates the particle, whatever the other collider is.
        Activate();
    }

    private void Activate()
    {
        Instantiate(antidotePrefab, transform.position, Quaternion.identity, transform.parent);

        Destroy(gameObject);
    }
}
