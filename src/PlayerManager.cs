/*
 * Wraps one GameData instance, made in Init. Reads pass straight through, and most setters write
 * the value and then call SaveData at once. AddGold and SavePlayerData call no SaveData here, so
 * SaveAll covers them. The language lives apart in PlayerPrefs. Every AddGold raises _OnCurGold
 * with the new total.
 */
using UnityEngine;

/// <summary>
/// The player's saved values, kept and saved through GameData, and the language, kept in
/// PlayerPrefs; _OnCurGold is raised with the new total on every gold change.
/// </summary>
public class PlayerManager : Singleton<PlayerManager>
{
	public enum Language
	{
		NONE,
		English,
		Korean,
	}

	const string LANGUAGE_KEY = "Language";

	private GameData _data;

	public event System.Action<int> _OnCurGold;

	/// <summary>
	/// English until another language is saved.
	/// </summary>
	public Language _CurLanguage
	{
		// The language is stored as an int; any stored number is cast back without a check.
		get { return (Language)PlayerPrefs.GetInt(LANGUAGE_KEY, (int)Language.English); }
		set { PlayerPrefs.SetInt(LANGUAGE_KEY, (int)value); }
	}

	protected override void Init()
	{
		base.Init();
		// _data exists only after Init, so every member but _CurLanguage throws if used before it.
		_data = new GameData();
	}

	public void AddGold(int gold)
	{
		// No SaveData call follows here.
		_data.AddGold(gold);
		// The null check covers the case where nothing has subscribed.
		if (null != _OnCurGold)
			_OnCurGold(_data._Gold);
	}

	public int GetGold()
	{
		return _data._Gold;
	}

	public int GetStatInvincibleSpeed()
	{
		return _data.GetStatInvincibleSpeed();
	}

	public int GetStatInvincibleTime()
	{
		return _data.GetStatInvincibleTime();
	}

	public int GetStatCoin()
	{
		return _data.GetStatCoin();
	}

	public void SaveStatSpeed(int speed)
	{
		_data.SetStatSpeed(speed);
		_data.SaveData();
	}

	public void SaveStatInvincibleTime(int time)
	{
		_data.SetStatInvincibleTime(time);
		_data.SaveData();
	}

	public void SaveStatCoin(int coin)
	{
		_data.SetStatCoin(coin);
		_data.SaveData();
	}

	public int GetMaxDist()
	{
		return _data.GetMaxDist();
	}

	public void SavePlayerData(int dieCount, int distance, int score)
	{
		_data.SavePlayerData(dieCount, distance, score);
	}

	public bool GetTalk()
	{
		return _data.GetTalk();
	}

	public void SaveTalk(bool enable)
	{
		_data.SetTalk(enable);
		_data.SaveData();
	}

	public bool IsRecommended()
	{
		return _data.IsRecommended();
	}

	public void SetRecommed(bool enable)
	{
		_data.SetRecommended(enable);
		_data.SaveData();
	}

	public bool IsInvited()
	{
		return _data.IsInvited();
	}

	public void SetInvited(bool enable)
	{
		_data.SetInvited(enable);
		_data.SaveData();
	}

	public int GetSelectCharID()
	{
		return _data._SelectCharacterID;
	}

	public void SaveAll()
	{
		_data.SaveData();
	}
}
