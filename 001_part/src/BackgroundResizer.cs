/*
 * Stretches the background and several map and bio panels vertically, so a layout built at 1920
 * wide fills screens taller than 16:9. It runs again whenever the screen size changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundResizer : MonoBehaviour
{
    private RectTransform rt;
    private float ratio;
    private float extraHeight;
    private Vector3 pos;

    public RectTransform mapEvent;
    public RectTransform mapEvent2;
    public LayoutElement mapEvent3;
    public RectTransform bioContainer;
    
    public RectTransform[] animatedPlants;

    private void Awake() 
    { 
        rt = GetComponent<RectTransform>();
        resolution = new Vector2(Screen.width, Screen.height);
    }

    private void Start()
    {
        Resize();
    }

    private void Update()
    {
        // Checked each frame against the last size seen, so Resize runs only after a resolution
        // change. Awake seeds this value so that Start's call covers the first size.
        if (resolution.x != Screen.width || resolution.y != Screen.height)
        {
            Resize();
            resolution.x = Screen.width;
            resolution.y = Screen.height;
        }
    }

    private float minHeight = 1536;
    private float minHeightBio = 1080;
    private void Resize()
    {
        ratio = 1920f / Screen.width;
        // Screen height is scaled to 1920-wide units, reduced by 1080, halved and floored at 0. At
        // 1920x1200 this gives 60, so this rect becomes 1596 tall and shifts up 60, and
        // bioContainer and the plants get 1080 + 120 = 1200. At 16:9 or wider, nothing grows.
        extraHeight = Mathf.Max(0, 0.5f * ((Screen.height * ratio) - 1080));
        rt.sizeDelta = new Vector2(rt.rect.width, minHeight + extraHeight);
        pos = rt.anchoredPosition;
        pos.y = extraHeight;
        rt.anchoredPosition = pos;
        
        bioContainer.sizeDelta = new Vector2(bioContainer.rect.width, minHeightBio + extraHeight * 2);
        pos = bioContainer.anchoredPosition;
        pos.y = extraHeight;
        bioContainer.anchoredPosition = pos;
        
        pos = mapEvent.anchoredPosition;
        pos.y = extraHeight;
        mapEvent.anchoredPosition = pos;
        mapEvent2.sizeDelta = new Vector2(mapEvent2.rect.width, 600f + extraHeight);
        mapEvent3.minHeight = 600f + extraHeight;

        for (int i = 0; i < animatedPlants.Length; i++)
        {
            animatedPlants[i].sizeDelta =
                new Vector2(animatedPlants[i].rect.width, 1080 + (extraHeight * 2));
        }
    }

    Vector2 resolution;


}
