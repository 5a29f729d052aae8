/*
 * Keeps at most one IUIArea active: activating a new area first deactivates the current one, and
 * activating the current area again does nothing.
 */
using UnityEngine;

public class ActiveUIManager
{
    private static IUIArea activeUIArea;

    public static void ActivateUIArea(IUIArea uIArea)
    {
        if (uIArea == activeUIArea)
            return;
        DeactivateCurrentUIArea();
        uIArea.OnActivateUIArea();
        activeUIArea = uIArea;
    }

    public static void DeactivateCurrentUIArea()
    {
        if(activeUIArea != null)
        {
            activeUIArea.OnDeactivateUIArea();
            activeUIArea = null;
        }
    }
}
