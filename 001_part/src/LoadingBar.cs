/*
 * Sets an image's fill fraction from load progress, starting empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingBar : MonoBehaviour
{
    public Image img_Bar;

    void Awake()
    {
        OnUpdate(0);
    }

    public void OnUpdate(float progress)
    {
        img_Bar.fillAmount = progress;
    }
}
