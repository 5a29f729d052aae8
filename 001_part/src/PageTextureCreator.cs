using UnityEngine;

/// <summary>
/// Renders objects into textures through a camera that stays off between renders: a given object
/// (a card, a letter) into a new render texture, or an older plant book page built from plant data
/// into a sprite.
/// </summary>
public class PageTextureCreator : MonoBehaviour
{
    [SerializeField] private Camera cam;
    [SerializeField] private PlantBookPage pageTemplate_Left;
    [SerializeField] private PlantBookPage pageTemplate_Right;

    private Transform itemTransform;

    private void Awake()
    {
        cam.gameObject.SetActive(false);
    }

    /// <summary>
    /// The item transform is held upright during the next renders, so a tilted item renders flat.
    /// </summary>
    public void SetItemTransform(Transform transformToStraighten)
    {
        itemTransform = transformToStraighten;
    }

    /// <summary>
    /// Centres the camera on obj and renders it into a new texture of the given size.
    /// </summary>
    public RenderTexture CreateRenderTexture(GameObject obj, int width, int height)
    {
        RenderTexture renderTexture = new RenderTexture(width, height, 24);

        Vector3 camPos = cam.transform.position;
        camPos.x = obj.transform.position.x;
        camPos.y = obj.transform.position.y;
        cam.transform.position = camPos;

        Quaternion itemRotation = Quaternion.identity;
        if (itemTransform != null)
        {
            itemRotation = itemTransform.localRotation;
            itemTransform.localRotation = Quaternion.identity;
        }

        Render(renderTexture);

        if (itemTransform != null)
            itemTransform.localRotation = itemRotation;

        return renderTexture;
    }

    public Sprite GetPageSpriteLeft(PlantData plantData)
    {
        return GetPageSprite(pageTemplate_Left, plantData);
    }

    public Sprite GetPageSpriteRight(PlantData plantData)
    {
        return GetPageSprite(pageTemplate_Right, plantData);
    }

    private Sprite GetPageSprite(PlantBookPage template, PlantData plantData)
    {
        template.gameObject.SetActive(true);
        template.UpdateDisplay(plantData);

        RectTransform rt = template.GetComponent<RectTransform>();
        int width = Mathf.Max(1, Mathf.RoundToInt(rt.rect.width));
        int height = Mathf.Max(1, Mathf.RoundToInt(rt.rect.height));
        RenderTexture renderTexture = new RenderTexture(width, height, 24);
        Render(renderTexture);

        template.gameObject.SetActive(false);

        Texture2D texture = renderTexture.ToTexture2D();
        return Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f);
    }

    private void Render(RenderTexture renderTexture)
    {
        cam.gameObject.SetActive(true);
        cam.targetTexture = renderTexture;
        cam.Render();
        cam.targetTexture = null;
        cam.gameObject.SetActive(false);
    }
}
