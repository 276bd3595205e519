using UnityEngine;

/// <summary>
/// The player's saved shark. Save keeps the stat levels and the scores; Load reads them back and
/// derives the level, the free points and every stat from them.
/// </summary>
public class UserShark : UserBase 
{
	// UserBase.instance and UserShark.instance are one object.
	public static new UserShark instance { get { return UserBase.instance as UserShark; } }

	// Every 100 points eaten over all runs raise the level by one, and each level earns 3 points.
	const float scorePerLevel = 100;
	const int statPointPerLevel = 3;

	const float baseHp = 100;
	const float hpPerLevel = 10;
	const float baseStamina = 10;
	const float staminaPerLevel = 1;
	const float baseSpeed = 1500;
	const float speedPerLevel = 100;
	const float baseDex = 2000;
	const float dexPerLevel = 100;
	const float baseAttackPower = 10;
	const float attackPowerPerLevel = 2;
	const float baseMass = 1.5f;
	const float massPerLevel = 0.1f;
	// Depths are negative y.
	const float baseMinDepth = -10;
	const float minDepthPerLevel = -2;
	const float baseMaxDepth = -100;
	const float maxDepthPerLevel = -20;

	public int level;
	public int statPoint;

	public int lv_hp;
	public int lv_stamina;
	public int lv_speed;
	public int lv_dex;
	public int lv_attackPower;

	public float hp;
	public float stamina;
	public float speed;
	public float dex;
	public float attackPower;
	public float mass;
	public float minDepth;
	public float maxDepth;

	public float currentScore;
	public float bestScore;
	public float totalScore;

	void Start () 
	{
		Load();
	}

	public void Save()
	{
		PlayerPrefs.SetInt( "lv_hp", lv_hp);
		PlayerPrefs.SetInt( "lv_stamina", lv_stamina);
		PlayerPrefs.SetInt( "lv_speed", lv_speed);
		PlayerPrefs.SetInt( "lv_dex", lv_dex);
		PlayerPrefs.SetInt( "lv_attackPower", lv_attackPower);
		PlayerPrefs.SetFloat( "bestScore", bestScore);
		PlayerPrefs.SetFloat( "totalScore", totalScore);
	}

	public void Load()
	{
		lv_hp = PlayerPrefs.GetInt( "lv_hp");
		lv_stamina = PlayerPrefs.GetInt( "lv_stamina");
		lv_speed = PlayerPrefs.GetInt( "lv_speed");
		lv_dex = PlayerPrefs.GetInt( "lv_dex");
		lv_attackPower = PlayerPrefs.GetInt( "lv_attackPower");
		bestScore = PlayerPrefs.GetFloat( "bestScore");
		totalScore = PlayerPrefs.GetFloat( "totalScore");

		level = 1 + (int)( totalScore / scorePerLevel);
		// The points the level has earned, less those already spent on stat levels.
		statPoint = level * statPointPerLevel - ( lv_hp + lv_stamina + lv_speed + lv_dex + lv_attackPower);

		hp = baseHp + lv_hp * hpPerLevel;
		stamina = baseStamina + lv_stamina * staminaPerLevel;
		speed = baseSpeed + lv_speed * speedPerLevel;
		dex = baseDex + lv_dex * dexPerLevel;
		attackPower = baseAttackPower + lv_attackPower * attackPowerPerLevel;

		mass = baseMass + ( level - 1) * massPerLevel;
		minDepth = baseMinDepth + ( level - 1) * minDepthPerLevel;
		maxDepth = baseMaxDepth + ( level - 1) * maxDepthPerLevel;
	}
}
