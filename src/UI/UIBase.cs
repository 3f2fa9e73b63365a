using UnityEngine;

namespace UI {
	public abstract class UIBase : MonoBehaviour{
	
		#region 属性与公开函数

		/// <summary>
		/// 获取面板数量
		/// </summary>
		public int GetPanelCount(){
			// Before Awake has built the array, the count is zero.
			if(_panelData == null){
				return 0;
			}
			return _panelData.Length;
		}

		/// <summary>
		/// 界面进入方法
		/// 当UI界面跳转对象进入该界面时调用;
		/// </summary>
		/// <param name="o">界面数据对象</param>
		public virtual void Enter(System.Object o){
			Show();
		}
		/// <summary>
		/// 界面退出方法
		/// 当UI界面跳转对象退出该页面时调用;
		/// </summary>
		public virtual void Exit(){
			// Depths are restored while the screen is still active, before it is hidden.
			ResetPanel();
			Hide();
		}

		#endregion

		private UIBase.Data[] _panelData;

		/// <summary>
		/// 获取当前目标
		/// </summary>
		protected abstract Target GetCurTarget();

		#region 继承重载方法

		/// <summary>
		/// 界面初始化加载时会被调用;
		/// </summary>
		protected virtual void Awake(){
			// Only panels active at Awake are found, since GetComponentsInChildren skips inactive
			// children by default. Their depths at this moment are what Exit restores.
			UIPanel[] panels = GetComponentsInChildren<UIPanel>();
			_panelData = new UIBase.Data[panels.Length];
			for(int i = 0;i < panels.Length;i++){
				UIPanel panel = panels[i];
				_panelData[i] = new UIBase.Data(panel,panel.depth);
			}
		}
		/// <summary>
		/// 界面订阅和绑定函数;
		/// </summary>
		protected virtual void Start(){}
		/// <summary>
		/// 关闭当前界面;
		/// </summary>
		protected void Close(){
			// Closing goes through the manager with this screen's target instead of calling Exit
			// here.
			Singleton<UIManager>.Instance.CloseUI(GetCurTarget());
		}
		/// <summary>
		/// 界面更新处理方法;
		/// </summary>
		protected virtual void Update(){}
		/// <summary>
		/// 界面释放方法;
		/// </summary>
		protected virtual void OnDestroy(){}

		#endregion

		#region 私有属性与方法

		/// <summary>
		/// 界面显示方法
		/// </summary>
		private void Show(){
			gameObject.SetActive(true);
		}

		/// <summary>
		/// 界面隐藏方法
		/// </summary>
		private void Hide(){
			gameObject.SetActive(false);
		}

		/// <summary>
		/// 重置所有面板的深度
		/// </summary>
		private void ResetPanel(){
			// Relies on Awake having filled _panelData first.
			foreach(var data in _panelData){
				data._panel.depth = data._depth;
			}
		}

		private class Data{
			public UIPanel _panel;
			public int _depth;
			public Data(UIPanel panel,int depth){
				_panel = panel;
				_depth = depth;
			}
		}

		#endregion
	}
}
