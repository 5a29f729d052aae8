using UnityEngine;

/// <summary>
/// One button of the explore map selector; clicking switches exploring to its map.
/// </summary>
public class ChangeMapButton : ButtonClickHandler
{
    [SerializeField] private GameObject activeHighlight;

    private Map map;
    private MapSelector mapSelector;

    public void Init(Map _map, MapSelector _mapSelector)
    {
        map = _map;
        mapSelector = _mapSelector;
        SetMapInactive();
    }

    public void SetAsActiveMap()
    {
        activeHighlight.SetActive(true);
    }

    public void SetMapInactive()
    {
        activeHighlight.SetActive(false);
    }

    protected override void OnClick()
    {
        mapSelector.SelectMap(map);
    }
}
