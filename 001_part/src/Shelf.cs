/*
 * Lines items up from left to right, sorted by world x, and stands each one on the shelf's bottom
 * line; pendants instead hang down from the top. When the items, with their gaps, are too wide for
 * the space between the buffers, their spacing is scaled evenly. Otherwise each item keeps its x,
 * nudged only to avoid overlaps and the buffers. The buffers can be resized for a while and then
 * reset, and each change reshuffles. A candle on the shelf forces darkness to 0.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Auto levels items on the shelf to form a neat, consistent line
/// </summary>
public class Shelf : StorageArea
{
    [SerializeField] private float leftBuffer = 20f;
    [SerializeField] private float rightBuffer = 20f;
    [SerializeField] private float bottomBuffer = 40f;
    [SerializeField] private float topBuffer = 20f;

    /// <summary>
    /// Gap added after every item when widths are summed and neighbours are spaced.
    /// </summary>
    private float itemGap = 0.5f;

    /// <summary>
    /// Start copies the inspector buffer values here, so the Reset methods return to them.
    /// </summary>
    private float originalLeftBuffer;
    private float originalRightBuffer;

    /// <summary>
    /// Local y of the line that items stand on, raised bottomBuffer above the rect's bottom edge.
    /// </summary>
    public float bottom
    {
        get
        {
            return this.rectTransform.rect.min.y + this.bottomBuffer;
        }
    }

    public float top
    {
        get
        {
            return this.rectTransform.rect.max.y - this.topBuffer;
        }
    }

    private float darkness;

    private void Start()
    {
        originalLeftBuffer = leftBuffer;
        originalRightBuffer = rightBuffer;
    }

    protected virtual float GetYPos(Item item)
    {
        float yPos;

        if (item.itemData.itemType == ItemType.Pendant)
        {
            yPos = (top - GetStringLength(item.visualsUpdater.height) - (0.5f * item.visualsUpdater.height));
        }
        else
        {
            yPos = (bottom - item.visualsUpdater.footYPos);
        }

        return yPos;
    }

    /// <summary>
    /// Example: rect height 400, topBuffer 20, bottomBuffer 40, item height 100 gives 400 - 20 - 60
    /// - 50 - 80 = 190.
    /// </summary>
    public float GetStringLength(float itemHeight)
    {
        return rectTransform.rect.height - topBuffer - bottomBuffer * 1.5f - 50f - (itemHeight * 0.8f);
    }

    /// <summary>
    /// An unchanged value returns early, so no reshuffle is started.
    /// </summary>
    public void ResizeLeftBuffer(float newBuffer)
    {
        if (leftBuffer == newBuffer)
            return;

        this.leftBuffer = newBuffer;
        ReshufflePositions(false);
    }

    public void ResizeRightBuffer(float newBuffer)
    {
        if (rightBuffer == newBuffer)
            return;

        this.rightBuffer = newBuffer;
        ReshufflePositions(false);
    }

    public void ResetLeftBuffer()
    {
        ResizeLeftBuffer(originalLeftBuffer);
    }

    public void ResetRightBuffer()
    {
        ResizeRightBuffer(originalRightBuffer);
    }

    public override void ReshufflePositions(bool instant)
    {
        ReshufflePositions(null, instant);
    }

    public override void ReshufflePositions(Item itemThatWasJustAdded, bool instant)
    {
        // The order is rebuilt from world x on every reshuffle, so it follows where the items now
        // sit.
        items = items.OrderBy(o => o.transform.position.x).ToList();

        float totalItemSize = 0f;

        for (int i = 0; i < items.Count; i++)
        {
            totalItemSize += items[i].visualsUpdater.width + itemGap;
        }

        float rectMaxSpaceAbleToBeFilled = rectTransform.rect.width - leftBuffer - rightBuffer;

        // Overflow case: the first and last items keep their full width at the two buffers, and
        // the centre spacing between them is scaled. Example: width 500, buffers 20, three slots
        // of 200. Space becomes 460 - 100 - 100 = 260 and the total 600 - 200 = 400, so scale is
        // 0.65, the offset is 55 and each slot is 130. The centres land at 120, 250 and 380, so
        // the last item's right edge meets the buffer at 480.
        if (totalItemSize > rectMaxSpaceAbleToBeFilled)
        {
            float shelfRectPosOffset = 0f;

            float itemToLeftWidth = items[0].visualsUpdater.width + itemGap;
            float itemToRightWidth = 0f;
            if (items.Count > 1)
            {
                itemToRightWidth = items[items.Count - 1].visualsUpdater.width + itemGap;
            }
            rectMaxSpaceAbleToBeFilled -= itemToLeftWidth * 0.5f;
            rectMaxSpaceAbleToBeFilled -= itemToRightWidth * 0.5f;
            totalItemSize -= itemToLeftWidth * 0.5f;
            totalItemSize -= itemToRightWidth * 0.5f;

            float scale = rectMaxSpaceAbleToBeFilled / (totalItemSize);

            //Left align
            float offset = leftBuffer + (itemToLeftWidth * 0.5f) - ((items[0].visualsUpdater.width + itemGap) * scale * 0.5f);

            for (int i = 0; i < items.Count; i++)
            {
                float itemToRightSpace = (items[i].visualsUpdater.width + itemGap) * scale;

                Vector3 pos = items[i].transform.localPosition;
                pos.y = GetYPos(items[i]);
                pos.x = rectTransform.rect.min.x + offset + shelfRectPosOffset + (itemToRightSpace * 0.5f);
                items[i].transform.rotation = Quaternion.identity;

                items[i].itemMover.MoveLocal(pos, items[i] == itemThatWasJustAdded, instant, GetMovementType(instant, items[i] == itemThatWasJustAdded));

                shelfRectPosOffset += itemToRightSpace;
            }

            return;
        }

        // No overflow: each item is pushed right of the previous item's destination, plus the gap,
        // and kept off the left buffer.
        float shelfRectPosOffset2 = 0f;

        for (int i = 0; i < items.Count; i++)
        {
            Vector3 pos = items[i].transform.localPosition;
            pos.y = GetYPos(items[i]);

            if (i > 0)
            {
                // The previous item's destination is used, not its current position, so the
                // spacing holds while items are still moving.
                float x = ((items[i - 1].itemMover.destinationPos.x) + (items[i - 1].visualsUpdater.width * 0.5f) + (items[i].visualsUpdater.width * 0.5f) + itemGap);
                if (pos.x < x)
                    pos.x = x;
            }
            pos.x = Mathf.Clamp(pos.x, rectTransform.rect.min.x + leftBuffer + (items[i].visualsUpdater.width * 0.5f), rectTransform.rect.max.x - rightBuffer + (items[i].visualsUpdater.width * 0.5f));

            // rightSpace is the width, gaps included, of this item and every item after it. If
            // placing it here would push that run past the right buffer, it is moved left just
            // enough. Example: limit 480, rightSpace 200, left edge 300: since 500 > 480, the left
            // edge becomes 280.
            float rightSpace = totalItemSize - shelfRectPosOffset2;
            float xPos = pos.x - (items[i].visualsUpdater.width * 0.5f);
            if (rightSpace + xPos > rectTransform.rect.max.x - rightBuffer)
            {
                pos.x = rectTransform.rect.max.x - rightBuffer - rightSpace + (items[i].visualsUpdater.width * 0.5f);
            }

            items[i].transform.rotation = Quaternion.identity;

            items[i].itemMover.MoveLocal(pos, items[i] == itemThatWasJustAdded, instant, GetMovementType(instant, items[i] == itemThatWasJustAdded));

            shelfRectPosOffset2 += items[i].visualsUpdater.width + itemGap;
        }
    }

    private MovementType GetMovementType(bool instant, bool isItemThatWasJustAdded)
    {
        if (instant)
        {
            return MovementType.NoSound;
        }
        else
        {
            return isItemThatWasJustAdded ? MovementType.Standard : MovementType.Reshuffle;
        }
    }

    public override StorageType GetStorageType()
    {
        return StorageType.Shelf;
    }

    /// <summary>
    /// Any candle on the shelf overrides the requested value with 0. Items are notified only when
    /// the stored value changes.
    /// </summary>
    public void SetDark(float newDarkness)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].itemData.itemType == ItemType.Candle)
            {
                newDarkness = 0f;
                break;
            }
        }

        if (darkness != newDarkness)
        {
            for (int i = 0; i < items.Count; i++)
            {
                items[i].OnDarknessChanged(newDarkness);
            }
        }

        darkness = newDarkness;
    }

    public override float GetDarkness()
    {
        return darkness;
    }
}
