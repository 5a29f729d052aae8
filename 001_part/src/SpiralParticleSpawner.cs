/*
 * Spawns a spiral particle whenever the object has travelled 1 / spawnRate world units on the XY
 * plane, passing that frame's movement as the direction. Example: spawnRate 2 spawns every 0.5
 * units. The counter resets to 0, so any excess distance is dropped and at most one particle
 * spawns per frame.
 */
using UnityEngine;

public class SpiralParticleSpawner : MonoBehaviour
{
    public SpiralMover spiralParticle;
    public float spawnRate = 1f;

    public float loopiness = 1f;
    public float size = 1f;

    private float distanceSinceSpawn;

    private Vector3 prevPos;

    private void Start()
    {
        distanceSinceSpawn = 0f;
        prevPos = transform.position;
    }

    private void Update()
    {
        distanceSinceSpawn += Vector2.Distance(transform.position, prevPos);

        if (distanceSinceSpawn >= (1f / spawnRate))
        {
            SpawnParticle(transform.position - prevPos);
            distanceSinceSpawn = 0f;
        }

        prevPos = transform.position;

    }

    public void SpawnParticle(Vector2 directionOfMovement, SpiralMover parentParticle = null)
    {
        SpiralMover spiralMover = Instantiate(spiralParticle, transform.position, Quaternion.identity);

        spiralMover.Init(size, loopiness, directionOfMovement, parentParticle);
    }
}
