/*
 * Holds one shared, lazily created set of player settings and tuning values, loading the sound
 * setting from PlayerPrefs on first access. Callers reach it through instance, register a label
 * with SetFlashText so SetFlashNum can show a count, and call CanAffordAnyUnlock() to ask whether the saved
 * FlashNum balance can pay for something still locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerData
{
	public GameMode CurrentMode;

	public int Level;

	public int ExtraBalls;

	public int BestScore;

	public int ThrowPoint = 130;

	public int Attempts;

	public int BonusThrowForce = 14;

	public float MinThrowAngle = 70;

	public float BonusMaxAngle = 85;

	public float SpinRate = 4.8f;

	public float SpinFactor = 0.8f;

	public float SpawnRange = 40;

	public const int BallLimit = 50;

	public const float SpeedStep = 5f;

	public const float MaxAngle = 90f;

	public int SoundState = 1;

	public const int MaxLives = 3;

	public int ReplayCount;

	public bool BaseBallCount;

	public bool IsTestBuild;

	public bool IsMuted;

	private static PlayerData sharedInstance;

	private PlayerData()
	{
		// On first run the default of 1, sound on, is written back so later reads find a stored
		// value.
		if (!PlayerPrefs.HasKey("SoundState"))
		{
			PlayerPrefs.SetInt("SoundState", 1);
			SoundState = 1;
		}
		else
		{
			SoundState = PlayerPrefs.GetInt("SoundState");
		}
		GameModeProgress progress = GameModeProgress.instance;
	}

	public Text flashNumText { get; private set; }

	public void SetFlashText(Text text)
	{
		flashNumText = text;
	}

	public void SetFlashNum(int num)
	{
		// The Unity object check skips the update when no label was registered or the label has
		// been destroyed.
		if (flashNumText)
		{
			flashNumText.text = num.ToString();
		}
	}

	private string BallKey(int index)
	{
		return "ball" + index;
	}

	public bool CanAffordAnyUnlock()
	{
		int ownedBalls = 0;
		int flashNum = PlayerPrefs.GetInt("FlashNum");
		for (int i = 0; i < 100; i++)
		{
			string key = BallKey(i);
			if (PlayerPrefs.HasKey(key))
			{
				ownedBalls++;
			}
		}
		// Fewer than 100 of the keys ball0 to ball99 saved means some skin is unowned, and 200 is
		// the balance tested for it; for example, 97 keys and FlashNum 250 returns true.
		if (ownedBalls < 100 && flashNum >= 200)
		{
			return true;
		}
		// Otherwise each mode 0 to 4 that is not fully upgraded is compared with its remaining
		// upgrade cost at its current level.
		for (int j = 0; j < 5; j++)
		{
			GameMode gameMode = (GameMode)j;
			int level = GameModeProgress.instance.GetLevel(gameMode);
			if (GameModeProgress.instance.IsFullyUpgraded(gameMode))
			{
				continue;
			}
			int upgradeCost = GameModeProgress.instance.GetRemainingUpgradeScore(gameMode, level);
			if (flashNum >= upgradeCost)
			{
				return true;
			}
		}
		return false;
	}

	public static PlayerData instance
	{
		get
		{
			if (sharedInstance == null)
			{
				sharedInstance = new PlayerData();
				// Test builds overwrite the saved FlashNum balance with 500000, once, when the
				// instance is first created.
				if (sharedInstance.IsTestBuild)
				{
					PlayerPrefs.SetInt("FlashNum", 500000);
				}
			}
			return sharedInstance;
		}
	}

	public void PlayBackgroundMusic(AudioSource audioSource)
	{
		// Music only starts when sound is on; an already playing source is left alone when it is
		// off.
		if (SoundState > 0)
		{
			audioSource.loop = true;
			audioSource.Play();
		}
	}
}
