using UnityEngine;

/// <summary>
/// On the Player. Holds the player's blood and takes every hit on the player, from monsters, their
/// bullets and the bosses' skills. A hit may be dodged, and then a miss is shown; otherwise the
/// armour takes its share, the rest comes off the blood, and blood is shown on the screen. The
/// miss or blood shows on the side the hit came from. At no blood left the game is over.
/// </summary>
[System.Serializable]
public class PlayerDamage : MonoBehaviour
{
	// A hit coming from more than this many degrees left or right of where the player faces
	// shows on that side of the screen; any other hit shows in the middle.
	private static float SIDE_ANGLE = 30f;

	private float mMaxBlood;
	private float mCurrentBlood;

	private Transform mTransform;

	public virtual void Awake()
	{
		mTransform = transform;
		// Life grade 1 gives 100 and each grade adds 10, as the armour screen shows it.
		mMaxBlood = 100 + 10 * (GameState.sPlayerLifeCurrentGrade - 1);
		mCurrentBlood = mMaxBlood;
	}

	public virtual float GetPlayerCurrentBlood()
	{
		return mCurrentBlood;
	}

	public virtual float GetPlayerMaxBlood()
	{
		return mMaxBlood;
	}

	/// <summary>
	/// Also fills the blood up to the new max, so LevelInit uses it to start each level with full
	/// blood.
	/// </summary>
	public virtual void SetPlayerMaxBlood(float maxBlood)
	{
		mMaxBlood = maxBlood;
		mCurrentBlood = maxBlood;
	}

	/// <summary>
	/// A hit by a monster or its bullet, landing at position in the world.
	/// </summary>
	public virtual void ApplyDamage(float damage, Monster monster, string monsterName, Vector3 position)
	{
		ApplyDamage(damage, position - mTransform.position);
	}

	/// <summary>
	/// direction points from the player toward where the hit comes from; the player's own forward
	/// is a hit from straight ahead. Once the level is won or lost no hit counts.
	/// </summary>
	public virtual void ApplyDamage(float damage, Vector3 direction)
	{
		if (GameState.sGameIsOver)
		{
			return;
		}
		
		// 0 to 360 degrees, measured clockwise from where the player faces: up to 180 the hit
		// comes from the right, above 180 from the left.
		float angle = CommonFunctions.GetAngle2D(new Vector2(mTransform.forward.x, mTransform.forward.z), new Vector2(direction.x, direction.z));
		bool fromRight = angle > SIDE_ANGLE && angle <= 180;
		bool fromLeft = angle > 180 && angle < 360 - SIDE_ANGLE;
		
		// Dodged: nothing comes off the blood.
		if (Random.Range(0f, 1f) < CommonFunctions.CalcDodgeChance(GameState.sPlayerDodgeLevel))
		{
			if (fromLeft)
				GameState.sMissContainer.ShowMissOnLeft();
			else if (fromRight)
				GameState.sMissContainer.ShowMissOnRight();
			else
				GameState.sMissContainer.ShowMiss(GetMiddlePosition());
			return;
		}
		
		// The armour takes its share of the damage first.
		damage = damage * (1 - CommonFunctions.CalcArmorEffect(GameState.sPlayerLifeCurrentGrade));
		mCurrentBlood -= damage;
		
		CommonFunctions.SetNewDamegeTime();
		GameState.SetIsUnderAttack();
		
		if (fromLeft)
			GameState.sScreenBloodsScript.ShowBloodOnLeft();
		else if (fromRight)
			GameState.sScreenBloodsScript.ShowBloodOnRight();
		else
			GameState.sScreenBloodsScript.ShowBlood(GetMiddlePosition());
		
		if (mCurrentBlood <= 0)
		{
			mCurrentBlood = 0;
			// The game over screen is drawn by the OnGUI controller, which is off during play.
			GameState.sOnGUIController.SetActiveRecursively(true);
			GameState.sGameOverShower.SetCanDrawGameOver();
		}
	}

	/// <summary>
	/// A random point in the middle of the screen, between the ranges ScreenBloods and
	/// MissContainer use for the left and right sides, on the UI plane.
	/// </summary>
	private Vector3 GetMiddlePosition()
	{
		float x = Random.Range(0.3f, 0.7f);
		float y = Random.Range(0.0f, 1.0f);
		Vector3 position = GameState.sUICamera.ViewportToWorldPoint(new Vector3(x, y, 0));
		position.z = 0;
		return position;
	}
}
