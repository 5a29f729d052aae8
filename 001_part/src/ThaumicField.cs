/*
 * Drives a VFX graph and a simpler image version of the same field together, covering play, stop,
 * rotation and intensity. Awake gives the image its own copy of its material, so changing the
 * alpha affects only this field. An intensity of 1 maps to an image alpha of 0.3. A non-zero
 * rotationSpeed spins the transform in degrees per second and passes the image's z angle to the
 * VFX.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.VFX;

public class ThaumicField : MonoBehaviour
{
    [SerializeField] private VisualEffect vfx;
    [SerializeField] private Image image_SimplifiedThaumicField;
    [SerializeField] private AlphaBasedOnMovementSpeed alphaBasedOnMovementSpeed;
    [SerializeField] private float rotationSpeed;

    private void Awake()
    {
        image_SimplifiedThaumicField.material = Instantiate(image_SimplifiedThaumicField.material);
    }

    public void Play()
    {
        vfx.Play();
        alphaBasedOnMovementSpeed.Play();
    }

    public void Stop()
    {
        vfx.Stop();
        alphaBasedOnMovementSpeed.Stop();
    }

    public void SetRotation(float zRotation)
    {
        vfx.SetFloat("RotationOffset", zRotation);


        Vector3 rotation = image_SimplifiedThaumicField.transform.eulerAngles;
        rotation.z = zRotation;
        image_SimplifiedThaumicField.transform.eulerAngles = rotation;
    }

    public void SetIntensity(float intensity)
    {
        vfx.SetFloat("Intensity", intensity);


        Color col = image_SimplifiedThaumicField.material.GetColor("_Color");
        col.a = intensity * 0.3f;
        image_SimplifiedThaumicField.material.SetColor("_Color", col);
    }

    private void Update()
    {
        if (rotationSpeed == 0)
            return;

        transform.Rotate(0, 0, rotationSpeed * Time.deltaTime);
        vfx.SetFloat("RotationOffset", image_SimplifiedThaumicField.transform.eulerAngles.z);
    }
}
