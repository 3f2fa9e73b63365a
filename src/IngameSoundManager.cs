/*
 * Plays in-game sound effects in response to static player and game events. Start subscribes each
 * handler and OnDestroy removes the same set, so the static events keep no reference to a
 * destroyed component. Starting a game plays a laugh effect and then the in-game background track.
 */
using UnityEngine;

public class IngameSoundManager : MonoBehaviour {

    bool isT;
    // Use this for initialization
    void Start() {
        Player.onStartJump += OnStartJump;
        Player.onStartInvincible += OnStartInvincible;
        Player.onDie += OnDie;
        Player.onStartRoll += OnStartRoll;
        Player.onChangedDistance += OnChangedDistance;

        Player.onPlayerGetGold += OnGetGold;

        GameController.onStartGame += OnStartGame;
    }

    private void OnDestroy() {
        Player.onStartJump -= OnStartJump;
        Player.onStartInvincible -= OnStartInvincible;
        Player.onDie -= OnDie;
        Player.onStartRoll -= OnStartRoll;
        Player.onChangedDistance -= OnChangedDistance;

        Player.onPlayerGetGold -= OnGetGold;

        GameController.onStartGame -= OnStartGame;
    }

    void OnStartJump() {
        Sound.Manager.Play( Sound.Effect.Player_Jump );
    }

    void OnDie( Player.DIE_TYPE dieType, int dieCount, int goldSum, int distance ) {
        Sound.Manager.Play( Sound.Effect.Player_Hit );
    }

    void OnStartInvincible() {
        Sound.Manager.Play( Sound.Effect.Player_Invinsible );
    }

    void OnStartGame() {
        Sound.Manager.Play( Sound.Effect.Corki_Laugh );

        Sound.Manager.Play( Sound.Name.IngameBG );
    }

    void OnStartRoll() {
        Sound.Manager.Play( Sound.Effect.Player_Roll );
    }

    /// <summary>
    /// Subscribed along with the others, but does nothing when the distance changes.
    /// </summary>
    void OnChangedDistance( float preDist, float curDist ) {
    }

    /// <summary>
    /// Only GOLD and CHEST pickups make a sound. Any other coin type is silent, and coinNum is not
    /// used.
    /// </summary>
    void OnGetGold( Coin.COIN_TYPE coinType, int coinNum ) {
        if ( coinType == Coin.COIN_TYPE.GOLD ) {
            Sound.Manager.Play( Sound.Effect.Coin );
        } else if ( coinType == Coin.COIN_TYPE.CHEST ) {
            Sound.Manager.Play( Sound.Effect.Chest );
        }
    }}
