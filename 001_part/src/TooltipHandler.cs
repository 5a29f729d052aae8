/*
 * Listens on static actions, so any component can show or hide tooltips by TooltipData without a
 * reference to this handler. Each TooltipData gets one Tooltip instance from the prefab, created
 * on the first show and reused afterwards. activeTooltips holds one entry per show request, and a
 * tooltip hides only when none of its entries remain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TooltipHandler : MonoBehaviour
{
    public static Action<List<TooltipData>> onTooltipsRequested;
    public static Action<List<TooltipData>> onTooltipsDone;

    public static Action<TooltipData> onTooltipRequested;
    public static Action<TooltipData> onTooltipDone;

    [SerializeField] private Tooltip prefab_Tooltip;

    private List<TooltipData> activeTooltips = new List<TooltipData>();
    private Dictionary<TooltipData, Tooltip> tooltips = new Dictionary<TooltipData, Tooltip>();


    private void OnEnable()
    {
        onTooltipsRequested += ShowTooltips;
        onTooltipsDone += HideTooltips;

        onTooltipRequested += ShowTooltip;
        onTooltipDone += HideTooltip;
    }

    private void OnDisable()
    {
        onTooltipsRequested -= ShowTooltips;
        onTooltipsDone -= HideTooltips;

        onTooltipRequested -= ShowTooltip;
        onTooltipDone -= HideTooltip;
    }

    private void ShowTooltip(TooltipData tooltipData)
    {
        // A single-use tooltip that the save already records as seen is skipped entirely,
        // narration included.
        if (tooltipData.isSingleUse && PlayerData.currentSave.HasSeenTooltip(tooltipData)) return;

        if(!tooltips.ContainsKey(tooltipData))
        {
            Tooltip newTooltip = GameObject.Instantiate(prefab_Tooltip, transform);
            tooltips.Add(tooltipData, newTooltip);
        }

        if(tooltipData.alsoShowAsNarration)
        {
            NarrationHandler.AddNarration(tooltipData.gamepadOrMouseString.Get());
        }

        // An entry is added per request, so the same data can be listed several times. For
        // example, two hovers give two entries, and the first hide leaves the tooltip shown.
        activeTooltips.Add(tooltipData);
        tooltips[tooltipData].Show(tooltipData);
    }

    private void HideTooltip(TooltipData tooltipData)
    {
        if(activeTooltips.Contains(tooltipData))
        {
            // List.Remove drops only one occurrence, so the check below hides the tooltip only
            // after its last request is released.
            activeTooltips.Remove(tooltipData);

            if(!activeTooltips.Contains(tooltipData))
            {
                if(tooltips.ContainsKey(tooltipData))
                {
                    tooltips[tooltipData].Hide();
                }
            }
        }
    }

    private void ShowTooltips(List<TooltipData> tooltipData)
    {
        for(int i = 0; i < tooltipData.Count; i++)
        {
            ShowTooltip(tooltipData[i]);
        }
    }

    private void HideTooltips(List<TooltipData> tooltipData)
    {
        for(int i = 0; i < tooltipData.Count; i++)
        {
            HideTooltip(tooltipData[i]);
        }
    }
}
