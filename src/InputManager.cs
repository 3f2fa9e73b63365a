using UnityEngine;

/// <summary>
/// Turns mouse button 0 and the device tilt into the game's press, swipe and tilt events.
/// </summary>
public class InputManager : MonoBehaviour
{
	public delegate void EventDrag(Define.DRAG_TYPE type, float dragLength);
	public delegate void EventMouseDown(Vector2 pos);
	public delegate void EventGyroInputX(float x);

	public static EventDrag onDrag;
	public static EventMouseDown onMouseDown;
	public static EventGyroInputX onGyroInputX;

	Vector2 downPos;

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			downPos = Input.mousePosition;

			if (onMouseDown != null)
				onMouseDown(downPos);
		}

		if (Input.GetMouseButtonUp(0))
		{
			Vector2 dragVec = (Vector2)Input.mousePosition - downPos;
			Define.DRAG_TYPE dragType = Define.DRAG_TYPE.NONE;

			// The longer axis decides the direction; screen y grows upward.
			if (Mathf.Abs(dragVec.x) > Mathf.Abs(dragVec.y))
				dragType = dragVec.x > 0f ? Define.DRAG_TYPE.LEFT_RIGHT : Define.DRAG_TYPE.RIGHT_LEFT;
			else if (dragVec.y != 0f)
				dragType = dragVec.y > 0f ? Define.DRAG_TYPE.DOWN_UP : Define.DRAG_TYPE.UP_DOWN;

			if (onDrag != null)
				onDrag(dragType, dragVec.magnitude);
		}

		if (onGyroInputX != null)
			onGyroInputX(Input.acceleration.x);
	}
}
