/*
 * Exposes a Transform that serves as the real container.
 */
using UnityEngine;

public class LabelContainer : MonoBehaviour
{
    public Transform actualContainer;
}
