/// <summary>
/// One lazily made instance of T, stored before Init runs; Destroy forgets it so the next Instance
/// makes a new one.
/// </summary>
public class Singleton<T> where T : Singleton<T>, new()
{
	private static T _instance = null;

	public static T Instance
	{
		get
		{
			if (null == _instance)
			{
				_instance = new T();
				_instance.Init();
			}
			return _instance;
		}
	}

	protected virtual void Init()
	{
	}

	public virtual void Destroy()
	{
		_instance = null;
	}
}
