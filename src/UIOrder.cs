/*
 * Places list-box items in a single row or column of fixed-size cells, then asks the nearest
 * scroll view above to refresh its scroll bars.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIOrder : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;

    public void Reposition(List<UIObjectListBox.UIItemData> items, bool isReverse)
    {
        // y never changes, so every item lands in one line. Horizontal cell i goes to (cellWidth *
        // i, 0), vertical cell i to (0, -cellHeight * i), giving 0, -200 and -400 for three items
        // at the default height.
        int x = 0;
        int y = 0;

        if (!isReverse)
        {
            for (int i = 0; i < items.Count; ++i)
            {
                Transform item = items[i].Object.transform;
                // When hideInactive is on, inactive items are skipped without advancing x, so they
                // leave no gap.
                if (!NGUITools.GetActive(item.gameObject) && hideInactive) continue;

                // The local z is kept, so existing depth ordering is not disturbed.
                float depth = item.localPosition.z;
                item.localPosition = (arrangement == Arrangement.Horizontal) ?
                        new Vector3(cellWidth * x, -cellHeight * y, depth) : new Vector3(cellWidth * y, -cellHeight * x, depth);
                ++x;
            }
        }
        else
        {
            // Reverse walks from the last item, so that item takes the first cell.
            for (int i = items.Count - 1; i >= 0; --i)
            {
                Transform item = items[i].Object.transform;
                if (!NGUITools.GetActive(item.gameObject) && hideInactive) continue;

                float depth = item.localPosition.z;
                item.localPosition = (arrangement == Arrangement.Horizontal) ?
                        new Vector3(cellWidth * x, -cellHeight * y, depth) : new Vector3(cellWidth * y, -cellHeight * x, depth);
                ++x;
            }
        }

        // Notify the drag panel to recalculate its bounds
        UIScrollView drag = NGUITools.FindInParents<UIScrollView>(this.gameObject);
        if (drag != null) drag.UpdateScrollbars(true);
    }
}
