namespace NormeRio.Localization
{
    /// <summary>
    /// How the inspector shows a locale field.
    /// </summary>
    public enum LocalePropertyDrawMode
    {
        DropdownAndText
    }
}
