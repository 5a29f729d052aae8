/*
 * Lays items out in a single row, or a column when vertical, and keeps the list sorted along that
 * axis. Spacing is the free length shared evenly between neighbours, capped at maxItemGap, and the
 * whole run can be centred in the drawer. Items are also pinned to the bottom or top edge on the
 * other axis. AddItemToArray decides the order and ReshufflePositions turns that order into target
 * positions. Darkness values arriving from the toggle handler are passed on to every stored item.
 */
using System.Linq;
using UnityEngine;

public class Drawer : StorageArea
{
    [SerializeField] private bool vertical;
    [SerializeField] private bool centred;
    [SerializeField] private Alignment alignment = Alignment.Centre;
    [SerializeField] private DrawerToggleHandler drawerToggleHandler;
    /// <summary>
    /// Upper limit, in the drawer's local units, on the space between two neighbouring items.
    /// </summary>
    private float maxItemGap = 20f;
    [SerializeField] private float leftBuffer = 20f;
    [SerializeField] private float rightBuffer = 20f;

    private float darkness = 1f;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable means a re-enabled drawer holds exactly one
    /// SetDark handler, and a disabled drawer gets no darkness updates.
    /// </summary>
    protected virtual void OnEnable()
    {
        if (drawerToggleHandler != null)
            drawerToggleHandler.onChangedDarkAmount += SetDark;
    }

    protected virtual void OnDisable()
    {
        if (drawerToggleHandler != null)
            drawerToggleHandler.onChangedDarkAmount -= SetDark;
    }

    /// <summary>
    /// Inserts the item before the first stored item that lies further along the axis, using world
    /// x, or y when vertical, so the list stays in ascending order. Because the test is strict, an
    /// item level with an existing one goes after it. If no stored item lies further along, the
    /// base method is used.
    /// </summary>
    protected override void AddItemToArray(Item item)
    {
        bool added = false;

        for (int i = 0; i < items.Count; i++)
        {
            if ((!vertical && item.transform.position.x < items[i].transform.position.x) ||
                (vertical && item.transform.position.y < items[i].transform.position.y))
            {
                added = true;
                items.Insert(i, item);
                break;
            }
        }

        if (!added)
        {
            base.AddItemToArray(item);
        }
    }

    public override void ReshufflePositions(bool instant)
    {
        ReshufflePositions(null, instant);
    }

    public override void ReshufflePositions(Item itemThatWasJustAdded, bool instant)
    {
        float containerSize = GetContainerSize();
        float totalItemSize = GetTotalItemSize();

        // The gap is the free space shared out, capped at maxItemGap. With one item there is no
        // gap to share, so the cap is used.
        float maxGap = items.Count > 1 ? Mathf.Min(maxItemGap, (containerSize - totalItemSize) / (items.Count - 1)) : maxItemGap;
        float initSpace = leftBuffer;

        if (centred)
        {
            // Half the leftover length is added to the start. Example: container 400, items
            // totalling 300, three items: gap = min(20, 100 / 2) = 20, used = 300 + 2 * 20 = 340,
            // so initSpace = 20 + 60 * 0.5 = 50.
            initSpace += (containerSize - (totalItemSize + ((items.Count - 1) * maxGap))) * 0.5f;
        }

        float posOffset = 0f;

        for (int o = 0; o < items.Count; o++)
        {
            Vector2 itemSize = GetItemSize(items[o]);
            float size = vertical ? itemSize.y : itemSize.x;
            posOffset += size;

            Vector2 pos = Vector2.zero;
            Vector2 min = rectTransform.rect.min;
            Vector2 max = rectTransform.rect.max;

            // This is the centre of item o: o gaps, plus the sizes of items 0..o, minus half its
            // own size. Example: two items of size 100, gap 20, initSpace 20 give 0 + 100 - 50 +
            // 20 = 70 and 20 + 200 - 50 + 20 = 190.
            float newPos = (o * maxGap) + posOffset - (size * 0.5f) + initSpace;

            if (vertical)
            {
                pos.y = min.y + newPos;

                // With Centre alignment the cross-axis coordinate is left at 0 before the offset
                // is added.
                if (alignment == Alignment.Bottom)
                {
                    pos.x = min.x + (itemSize.x * 0.5f);
                }
                else if (alignment == Alignment.Top)
                {
                    pos.x = max.x - (itemSize.x * 0.5f);
                }
            }
            else
            {
                pos.x = min.x + newPos;

                if (alignment == Alignment.Bottom)
                {
                    pos.y = min.y + (itemSize.y * 0.5f);
                }
                else if (alignment == Alignment.Top)
                {
                    pos.y = max.y - (itemSize.y * 0.5f);
                }
            }

            pos += offset;

            items[o].itemMover.MoveLocal(pos, false, instant, GetMovementType(instant, items[o] == itemThatWasJustAdded));
        }
    }

    /// <summary>
    /// Instant moves are silent. Otherwise only the item just added moves with Standard, and every
    /// other item moves with Reshuffle.
    /// </summary>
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

    private float GetContainerSize()
    {
        return (vertical ? rectTransform.rect.height : rectTransform.rect.width) - (leftBuffer + rightBuffer);
    }

    private float GetTotalItemSize()
    {
        float totalItemSize = 0f;

        for (int i = 0; i < items.Count; i++)
        {
            Vector2 itemSize = GetItemSize(items[i]);

            if (vertical)
            {
                totalItemSize += itemSize.y;
            }
            else
            {
                totalItemSize += itemSize.x;
            }
        }

        return totalItemSize;
    }

    /// <summary>
    /// Takes the axis-aligned box around the item's four world corners and converts its min and max
    /// into this drawer's local space. A rotated item is therefore measured by its full extent.
    /// </summary>
    private Vector2 GetItemSize(Item item)
    {
        Vector3[] v = new Vector3[4];
        item.visualsUpdater.rectTransform.GetWorldCorners(v);

        // Extreme starting values, so the first corner replaces them on every axis.
        Vector2 corner1 = new Vector2(int.MaxValue, int.MaxValue);
        Vector2 corner2 = new Vector2(int.MinValue, int.MinValue);
        for (int i = 0; i < 4; i++)
        {
            if (v[i].x < corner1.x)
            {
                corner1.x = v[i].x;
            }
            if (v[i].y < corner1.y)
            {
                corner1.y = v[i].y;
            }

            if (v[i].x > corner2.x)
            {
                corner2.x = v[i].x;
            }
            if (v[i].y > corner2.y)
            {
                corner2.y = v[i].y;
            }
        }

        corner1 = transform.InverseTransformPoint(corner1);
        corner2 = transform.InverseTransformPoint(corner2);

        return (corner2 - corner1);
    }

    public override StorageType GetStorageType()
    {
        return StorageType.Drawer;
    }

    /// <summary>
    /// Items are notified only when the value really changes, but the new value is always stored.
    /// </summary>
    public void SetDark(float newDarkness)
    {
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
