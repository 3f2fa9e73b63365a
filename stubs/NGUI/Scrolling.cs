// Stand-in for NGUI's panels and scrolling helpers (UIPanel, UIScrollView, UIDragScrollView, UIGrid, UICenterOnChild, UIDragObject): values kept, nothing drawn or dragged.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public int depth;
	public Vector4 baseClipRegion;
}

/// <summary>
/// Holds its settings; with nothing drawn there are no bounds to recalculate.
/// </summary>
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical }
	public enum DragEffect { None, Momentum, MomentumAndSpring }
	public delegate void OnDragNotification();

	public Movement movement;
	public DragEffect dragEffect;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;
	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
	}

	public void ResetPosition()
	{
	}

	public void UpdateScrollbars(bool recalculateBounds)
	{
	}
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
}

/// <summary>
/// Nothing springs into place, so centring reports its end at once.
/// </summary>
public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnFinished();

	public float springStrength = 8f;
	public OnFinished onFinished;

	public void CenterOn(Transform target)
	{
		if (onFinished != null) onFinished();
	}

	public void Recenter()
	{
	}
}

public class UIDragObject : MonoBehaviour
{
	public enum DragEffect { None, Momentum, MomentumAndSpring }

	public Transform target;
	public DragEffect dragEffect;
	public float momentumAmount = 35f;
}
