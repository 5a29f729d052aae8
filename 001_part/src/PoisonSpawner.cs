/*
 * Spawns 20 poison particles at Start at random positions in a 30 by 15 rectangle centred on the
 * world origin, each parented to this object.
 */
using UnityEngine;

public class PoisonSpawner : MonoBehaviour
{
    [SerializeField]
    private PoisonParticle poisonParticlePrefab;

    private float width = 30f;
    private float height = 15f;

    // Start is called before the first frame update
    void Start()
    {
        Spawn(20);
    }

    private void Spawn(int particles)
    {
        // Example: 30 by 15 gives x in [-15, 15] and y in [-7.5, 7.5] as world positions.
        Vector2 halfSize = new Vector2(width * 0.5f, height * 0.5f);

        for (int i = 0; i < particles; i++)
        {
            Vector2 pos = new Vector2(Random.Range(-halfSize.x, halfSize.x), Random.Range(-halfSize.y, halfSize.y));
            PoisonParticle spawnedParticle = Instantiate(poisonParticlePrefab, pos, Quaternion.identity, transform);
        }
    }
}
