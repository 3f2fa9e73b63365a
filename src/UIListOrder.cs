/*
 * Places list items in a single row or column by writing each transform's local position one cell
 * size apart, keeping its z.
 */
using System.Collections.Generic;
using UnityEngine;



public class UIListOrder
{
	public UIGrid.Arrangement arrangement;
	public float cellWidth = 200.0f;
	public float cellHeight = 200.0f;
	public bool hideInactive = true;



	/// <summary>
	/// Overwrites the stored arrangement and cell size, so later layouts reuse them.
	/// </summary>
	public void Reposition(List<UIObjectListItem> items, float cWidth, float cHeight, UIGrid.Arrangement arrange, bool isReverse)
	{			
		arrangement = arrange;
		cellWidth = cWidth;
		cellHeight = cHeight;
		
		Reposition(items, isReverse);
	}
	
	
	
	/// <summary>
	/// x counts placed items and y stays 0, so items form one row (horizontal) or one
	/// column (vertical). With cellWidth 200, the third horizontal item lands at (400, 0, z).
	/// </summary>
	private void Reposition (List<UIObjectListItem> items, bool isReverse)
	{
		int x = 0;
		int y = 0;
		
		if(false == isReverse)
		{		
			for(int i = 0 ; i < items.Count ; ++i)
			{
				Transform tr = items[i].transform;
			
				// An inactive item is skipped without advancing x, so the visible items close up
				// with no gaps.
				if (NGUITools.GetActive(tr.gameObject) == false && hideInactive)
				{
					continue;
				}
				
				float z = tr.localPosition.z;
				tr.localPosition = (arrangement == UIGrid.Arrangement.Horizontal) ? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
				++x;
			}
		}
		else
		{		
			// Reversed order puts the last item at the origin; with three items, vertical
			// arrangement and cellHeight 200, item 0 lands at (0, -400, z).
			for(int i = items.Count - 1 ; i >= 0 ; --i)
			{
				Transform tr = items[i].transform;
			
				if (NGUITools.GetActive(tr.gameObject) == false && hideInactive)
				{
					continue;
				}
				
				float z = tr.localPosition.z;
				tr.localPosition = (arrangement == UIGrid.Arrangement.Horizontal) ? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
				++x;
			}
		}
	}
}
