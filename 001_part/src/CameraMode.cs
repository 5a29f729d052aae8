/// <summary>
/// Where the shop camera looks. Normal (older) names the shop view.
/// </summary>
public enum CameraMode
{
    Shop,
    Desk,
    HeartOfTheShop,
    Normal = Shop
}
