using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Tabs that show one page at a time. A newly chosen page animates in, or appears at once while
/// transitions are disabled, as during the switch into the label editor.
/// </summary>
public class SimpleTabGroup : MonoBehaviour
{
    [SerializeField] private Button[] tabButtons;
    [SerializeField] private GameObject[] tabs;
    [SerializeField] private AnimatableObject[] tabAnims;

    private UnityAction[] listeners;
    private bool transitionsEnabled = true;
    private int currentIndex = -1;

    private void OnEnable()
    {
        listeners = new UnityAction[tabButtons.Length];
        for (int i = 0; i < tabButtons.Length; i++)
        {
            int index = i;
            listeners[i] = () => SelectTab(index);
            tabButtons[i].onClick.AddListener(listeners[i]);
        }

        if (currentIndex < 0 && tabs.Length > 0)
            SelectTab(0);
    }

    private void OnDisable()
    {
        for (int i = 0; i < tabButtons.Length; i++)
            tabButtons[i].onClick.RemoveListener(listeners[i]);
    }

    public void EnableTransitions()
    {
        transitionsEnabled = true;
    }

    public void DisableTransitions()
    {
        transitionsEnabled = false;
    }

    private void SelectTab(int index)
    {
        if (index == currentIndex)
            return;

        currentIndex = index;
        for (int i = 0; i < tabs.Length; i++)
            tabs[i].SetActive(i == index);

        if (index < tabAnims.Length && tabAnims[index] != null)
        {
            if (transitionsEnabled)
                tabAnims[index].AnimateIn();
            else
                tabAnims[index].GoToEnd();
        }
    }
}
