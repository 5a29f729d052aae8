// Stand-in for NaughtyAttributes: inspector attributes; they change nothing at run time.
using System;

namespace NaughtyAttributes
{
    /// <summary>
    /// All constructor arguments are dropped, whereas the library's attributes keep them for its
    /// editor, as in ButtonAttribute.Text.
    /// </summary>
    public enum EInfoBoxType { Normal, Warning, Error }

    public class ShowIfAttribute : Attribute { public ShowIfAttribute(string condition) { } }
    public class HideIfAttribute : Attribute { public HideIfAttribute(string condition) { } }
    public class AllowNestingAttribute : Attribute { }
    public class ButtonAttribute : Attribute { public ButtonAttribute(string text = null) { } }
    public class DropdownAttribute : Attribute { public DropdownAttribute(string valuesName) { } }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class InfoBoxAttribute : Attribute { public InfoBoxAttribute(string text, EInfoBoxType type = EInfoBoxType.Normal) { } }
}
