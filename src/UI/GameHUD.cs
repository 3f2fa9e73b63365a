/*
 * Keeps a local copy of the skill gold reported by Player.onPlayerGetSkillGold, capped at
 * MAX_SKILL_GOLD_STORAGE, and shows it as the gauge's fill. The skill button does nothing until
 * the copy reaches the cap; then it empties the gauge and raises _OnSkill. _OnResetGauge also
 * empties it. Handlers are attached in Awake and detached in OnDestroy.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// In-game HUD: a skill gauge filled by the player's skill gold, and a skill button that raises
    /// _OnSkill and empties the gauge when it is full.
    /// </summary>
    public class GameHUD : UIBase
    {
        /// <summary>
        /// Starting with an empty lambda lets OnSkill invoke it with no null check.
        /// </summary>
        public static System.Action _OnSkill = () => { };

        UISprite _gauge = null;
        int _skillGold = 0;

        protected override Target GetCurTarget()
        {
            return Target.GameHUD;
        }

        protected override void Awake()
        {
            base.Awake();

            // Both children must exist under these names, or Awake throws.
            _gauge = transform.Find("Sprite_Gauge").GetComponent<UISprite>();
            EventDelegate.Add(transform.Find("Button_Skill").GetComponent<UIButton>().onClick, OnSkill);

            Player.onPlayerGetSkillGold += OnSkillGold;
            Manager.UserInterface._OnResetGauge += ResetGauge;
        }

        protected override void OnDestroy()
        {
            Player.onPlayerGetSkillGold -= OnSkillGold;
            Manager.UserInterface._OnResetGauge -= ResetGauge;
            base.OnDestroy();
        }

        private void OnSkillGold(int skillGoldCount)
        {
            // With a cap of 10, a report of 14 stores 10 and fills 1.0, and 5 fills 0.5. The float
            // cast keeps the division from truncating to 0.
            _skillGold = System.Math.Min(skillGoldCount, Player.MAX_SKILL_GOLD_STORAGE);
            _gauge.fillAmount = (float)_skillGold / Player.MAX_SKILL_GOLD_STORAGE;
        }

        private void OnSkill()
        {
            if (_skillGold < Player.MAX_SKILL_GOLD_STORAGE)
            {
                return;
            }
            // Only this local copy is zeroed; a later gold report from Player replaces it.
            ResetGauge();
            _OnSkill();
        }

        private void ResetGauge()
        {
            OnSkillGold(0);
        }
    }
}
