// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture) and assets (UIAtlas, UIFont): values kept, nothing drawn.
using UnityEngine;

/// <summary>
/// A rectangle of width x height centred on its transform, with a colour.
/// </summary>
public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	/// <summary>
	/// Bottom-left, top-left, top-right, bottom-right, in world space.
	/// </summary>
	public Vector3[] worldCorners
	{
		get
		{
			float x = width * 0.5f;
			float y = height * 0.5f;
			return new Vector3[] {
				transform.TransformPoint(new Vector3(-x, -y, 0f)),
				transform.TransformPoint(new Vector3(-x, y, 0f)),
				transform.TransformPoint(new Vector3(x, y, 0f)),
				transform.TransformPoint(new Vector3(x, -y, 0f)) };
		}
	}
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	public string text = "";
	public UIFont bitmapFont;
	public Font trueTypeFont;
	public Effect effectStyle;
	public Color effectColor;
	public Vector2 effectDistance;
	public NGUIText.Alignment alignment;
	public int maxLineCount;
}

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right }
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
	public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
	public Material material;
	public Shader shader;
	public Texture mainTexture;
}

/// <summary>
/// A sprite sheet, known by name only.
/// </summary>
public class UIAtlas : Object
{
}

public class UIFont : Object
{
}
