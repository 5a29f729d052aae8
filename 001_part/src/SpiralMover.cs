using UnityEngine;

/// <summary>
/// A particle that loops around a moving centre, so it draws a spiral, shrinking away over its
/// lifetime and then removing itself. The centre drifts along a direction or follows a parent
/// particle.
/// </summary>
public class SpiralMover : MonoBehaviour
{
    [SerializeField] private float defaultLifetime = 1f;
    [SerializeField] private float radius = 0.3f;

    private float speed;
    private float lifetime;
    private float size = 1f;
    private float loopiness = 1f;
    private Vector2 direction;
    private SpiralMover parentParticle;
    private Vector3 centre;
    private float age;

    /// <summary>
    /// A trail particle: it stays where it was spawned, looping at the spawner's loopiness.
    /// </summary>
    public void Init(float _size, float _loopiness, Vector2 directionOfMovement, SpiralMover _parentParticle)
    {
        Setup(0f, defaultLifetime, _size, _loopiness, directionOfMovement, _parentParticle);
    }

    /// <summary>
    /// A burst particle: it spirals outwards along direction at the given speed.
    /// </summary>
    public void Init(float _speed, float _lifetime, float _size, Vector2 _direction)
    {
        Setup(_speed, _lifetime, _size, 1f, _direction, null);
    }

    private void Setup(float _speed, float _lifetime, float _size, float _loopiness, Vector2 _direction, SpiralMover _parentParticle)
    {
        speed = _speed;
        lifetime = Mathf.Max(0.01f, _lifetime);
        size = _size;
        loopiness = _loopiness;
        direction = _direction.sqrMagnitude > 0f ? _direction.normalized : Vector2.right;
        parentParticle = _parentParticle;
        centre = transform.position;
        age = 0f;
        transform.localScale = Vector3.one * size;
    }

    private void Update()
    {
        age += Time.deltaTime;
        if (age >= lifetime)
        {
            Destroy(gameObject);
            return;
        }

        if (parentParticle != null)
            centre = parentParticle.transform.position;
        else
            centre += (Vector3)(direction * speed * Time.deltaTime);

        float progress = age / lifetime;
        float angle = age * loopiness * Mathf.PI * 2f;
        Vector3 offset = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0f) * radius * size * (1f - progress);

        transform.position = centre + offset;
        transform.localScale = Vector3.one * size * (1f - progress);
    }
}
