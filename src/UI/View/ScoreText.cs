/*
 * Layout that holds one label per EnumText entry and writes the distance and coin text into them
 * when asked.
 */
using UnityEngine;

namespace UI.View
{
    public class ScoreText : UILayout
    {
        private UIObjectLabel _score = null;

        private UIObjectLabel[] _texts = null;

        enum EnumText
        {
            Dist,
            Coin,
            MAX,
        }

        protected override void Awake()
        {
            base.Awake();

			_texts = new UIObjectLabel[ConvertEnumToInt(EnumText.MAX)];

            // The bound Coin + 1 covers Dist and Coin; widget names come from the enum names,
            // giving Label_Dist and Label_Coin, so renaming an entry means renaming its widget.
            for (EnumText i = 0 ; i < EnumText.Coin + 1 ; i++) {
				_texts[ConvertEnumToInt(i)] = this.GetWidget<UIObjectLabel>("Label_" + i.ToString());
            }
        }

		protected override void OnDestroy()
		{
			_texts = null;
			base.OnDestroy();
		}

		public void SetDistance(float dist)
        {
            _texts[ConvertEnumToInt(EnumText.Dist)].Text = dist.ToString();
        }

        public void SetCoinCount(int count)
        {
            _texts[ConvertEnumToInt(EnumText.Coin)].Text = count.ToString();
        }

		private int ConvertEnumToInt(EnumText type) { return (int) type; }
    }
}
