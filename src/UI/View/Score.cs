/*
 * View entity that copies the player's distance and collected gold into its ScoreText layout. It
 * subscribes to the player's static events in Start and unsubscribes in Destroy, so no handler
 * outlives the view.
 */
using UnityEngine;

namespace UI.View
{
    public class Score : ViewEntity
    {
        private ScoreText _text = null;

        private RootGameObject _target = null;

        protected override void Awake()
        {
            base.Awake();

            _text = this.GetLayout<ScoreText>("ScoreText");
        }

        protected override void Start()
        {
            base.Start();

            Player.onChangedDistance += SetDistance;
            Player.onPlayerGetGold += SetCoinCount;
        }

        protected override void Destroy()
        {
            Player.onChangedDistance -= SetDistance;
            Player.onPlayerGetGold -= SetCoinCount;
            _text = null;
            _target = null;

            base.Destroy();
        }

        private void SetDistance(float preDist, float curDist)
        {
            _text.SetDistance(curDist);
        }

        /// <summary>
        /// The coin type is ignored; the label shows the gold value exactly as the event passes it.
        /// </summary>
        private void SetCoinCount(Coin.COIN_TYPE coinType, int gold)
        {
            _text.SetCoinCount(gold);
        }
    }
}
