/*
 * Abstract base for UI.View entities: it supplies the UI.View. namespace prefix, and its Destroy
 * calls the overridable parameterless RemoveListener before the base cleanup.
 */
using UnityEngine;
using UI.Message;

namespace UI.View
{
	public abstract class ViewEntity : EntityCommon
	{
		override protected string GetNameSpace()
		{
			return "UI.View.";
		}

		protected ViewEntity() {}

		virtual public void AddListener(RootGameObject t) {}
		virtual public void RemoveListener() {}

		override protected void Awake()
		{
			base.Awake();
		}

		override protected void Destroy()
		{
            RemoveListener();
			base.Destroy();
		}
	}
}
