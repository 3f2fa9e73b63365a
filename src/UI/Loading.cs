/*
 * Sets the loading label to localized text 20 when the screen wakes.
 */
using UnityEngine;

namespace UI {
	public class Loading : UIBase {
		UILabel _loading;

		protected override void Awake() {
			base.Awake();
			// 로딩 텍스트
			_loading = transform.Find("Label").GetComponent<UILabel>();
			_loading.text = Singleton<StringTable>.Instance[20];
		}

		protected override Target GetCurTarget() {
			return Target.Loading;
		}
	}
}
