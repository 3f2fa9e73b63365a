/*
 * Per-device game state: thirteen integer slots indexed by EnumValue, loaded from PlayerPrefs on
 * construction and written back by SaveData. Each key joins the device's unique identifier with
 * the enum name. Booleans are stored as 1 and 0, and the best distance and score follow the last
 * values. Only AddGold and SavePlayerData call SaveData; the other setters change memory until the
 * next save.
 */
using UnityEngine;
using UI;

public class GameData
{
	/// <summary>
	/// Order sets the array index; the load and save loops run from Gold to IsTutorialDone, so a
	/// value added after IsTutorialDone gets an array slot but is never loaded or saved.
	/// </summary>
	enum EnumValue
	{
		Gold,
		LastDist,
		MaxDist,
		LastScore,
		MaxScore,
		SelectCharID,
		StatInvincibleSpeed,
		StatInvincibleTime,
		StatCoin,
		Talk,
        IsRecommended,
        IsInvited,
        IsTutorialDone,
        MAX,
	}

	/// <summary>
	/// Prefix for every PlayerPrefs key, read once in the constructor.
	/// </summary>
	private string	_playerKey;
	private int[]	_values = null;

	public GameData ()
	{
		_values = new int[EnumToInt(EnumValue.MAX)];
		_playerKey = GetPlayerKey();
		LoadData();
	}

	public void LoadData()
	{
		for (EnumValue type = EnumValue.Gold ; type <= EnumValue.IsTutorialDone ; type++) {
			// Missing keys read as 0, so a first run starts with zero gold and every flag false.
			_values[EnumToInt(type)] = PlayerPrefs.GetInt(_playerKey + type.ToString(), 0);
		}
	}

	public void SaveData()
	{
		for (EnumValue type = EnumValue.Gold; type <= EnumValue.IsTutorialDone; type++) {
			PlayerPrefs.SetInt(_playerKey + type.ToString(), _values[EnumToInt(type)]);
		}
	}
		
	public void	AddGold(int gold)
	{
		_values[EnumToInt(EnumValue.Gold)] += gold;
		SaveData();	
	}

	public void SetLastDist(int dist)
	{
		_values[EnumToInt(EnumValue.LastDist)] = dist;

		// The best value is replaced only by a strictly larger one: with best 500, a dist of 480
		// leaves it at 500.
		if(dist > _values[EnumToInt(EnumValue.MaxDist)])
			_values[EnumToInt(EnumValue.MaxDist)] = dist;
	}

	public void SetLastScore(int score)
	{
		_values[EnumToInt(EnumValue.LastScore)] = score;

		if(score > _values[EnumToInt(EnumValue.MaxScore)])
			_values[EnumToInt(EnumValue.MaxScore)] = score;
	}

	public void SetSelectCharacterID(int id)
	{
		_values[EnumToInt(EnumValue.SelectCharID)] = id;
	}

	public void SetStatSpeed(int speed)
	{
		_values[EnumToInt(EnumValue.StatInvincibleSpeed)] = speed;
	}

	public int GetStatInvincibleSpeed()
	{
		return _values[EnumToInt(EnumValue.StatInvincibleSpeed)];
	}

	public void SetStatInvincibleTime(int time)
	{
		_values[EnumToInt(EnumValue.StatInvincibleTime)] = time;
	}

	public int GetStatInvincibleTime()
	{
		return _values[EnumToInt(EnumValue.StatInvincibleTime)];
	}

	public void SetStatCoin(int coin)
	{
		_values[EnumToInt(EnumValue.StatCoin)] = coin;
	}

	public int GetStatCoin()
	{
		return _values[EnumToInt(EnumValue.StatCoin)];
	}

	public void SetTalk(bool enable)
	{
		_values[EnumToInt(EnumValue.Talk)] = enable ? 1 : 0;
	}

	public bool GetTalk()
	{
		// Only a stored 1 reads as true; any other value reads as false.
		return _values[EnumToInt(EnumValue.Talk)] == 1 ? true : false;
	}

	public int _Gold
	{
		get { return _values[EnumToInt(EnumValue.Gold)]; }
	}

	public int GetMaxDist()
	{
		return _values[EnumToInt(EnumValue.MaxDist)];
	}

    public void SetRecommended(bool enable)
    {
        _values[EnumToInt(EnumValue.IsRecommended)] = enable ? 1 : 0;
    }

    public bool IsRecommended()
    {
        return _values[EnumToInt(EnumValue.IsRecommended)] == 1  ? true : false;
    }

    public void SetInvited(bool enable)
    {
        _values[EnumToInt(EnumValue.IsInvited)] = enable ? 1 : 0;
    }

    public bool IsInvited()
    {
        return _values[EnumToInt(EnumValue.IsInvited)] == 1 ? true : false;
    }

    public void SetTutorialDone(bool enable)
    {
        _values[EnumToInt(EnumValue.IsTutorialDone)] = enable ? 1 : 0;
    }

    public bool IsTutorialDone()
    {
        return _values[EnumToInt(EnumValue.IsTutorialDone)] == 1 ? true : false;
    }

    public int _SelectCharacterID
    {
        get { return _values[EnumToInt(EnumValue.SelectCharID)]; }
    }

    private int EnumToInt(EnumValue type) { return (int)type; }

	private string GetPlayerKey()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}

	/// <summary>
	/// Updates the last and best distance and score, then saves every slot.
	/// </summary>
	public void SavePlayerData(int dieCount, int distance, int score)
	{
		SetLastDist(distance);
		SetLastScore(score);
		SaveData();
	}
}
