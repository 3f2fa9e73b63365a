/*
 * Layout wrapping the Label_Gold widget; SetGold writes the amount as plain integer text, so 1500
 * shows as 1500.
 */
using UnityEngine;
using UI.Message;

namespace UI.View
{
    public class UserStateInfoLayout : UILayout
    {
        private UIObjectLabel _gold = null;

        protected override void Awake()
        {
            base.Awake();

            _gold = GetWidget<UIObjectLabel>("Label_Gold");
        }

        protected override void OnDestroy()
        {
            _gold = null;

            base.OnDestroy();
        }

        public void SetGold(int gold)
        {
            _gold.Text = gold.ToString();
        }
    }
}
