/*
 * Hides the tutorial object on start and shows it on each click.
 */
using UnityEngine;

public class HelpButton : ButtonClickHandler
{
    [SerializeField] private GameObject tutorial;

    private void Start()
    {
        tutorial.SetActive(false); 
    }

    protected override void OnClick()
    {
        tutorial.SetActive(true);
    }
}
