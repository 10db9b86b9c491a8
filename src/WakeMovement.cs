/*
 * Animates one wake strip attached to a player craft. Start places it ahead of or behind the craft
 * along local y, using the craft's bounds and per-type modifiers, or deactivates it when wakes are
 * disabled or quality is lowest. Each Update eases the material alpha toward 0.25 while the craft
 * is moving and toward 0 when it is dead, submerged or nearly stopped. It then scrolls the texture
 * by a speed built from the world scroll speed plus the craft's own forward motion. Without a
 * model or game world it holds alpha at 0.25 and scrolls at the default water speed.
 * WaterEnginesCreator also reads the static modifier tables.
 */
using UnityEngine;

public class WakeMovement : MonoBehaviour
{
	public float Speed;
	public PlayerCraftView parent;
	public bool IsFront;

	private float alpha;
	private float currentVelocity;
	private float textureOffset;
	/// <summary>
	/// Previous Update's world position, used to measure this frame's displacement. Start seeds it
	/// so the first delta is measured from the spawn point.
	/// </summary>
	private Vector3 lastFramePos;

	private BattleGroupModel.PlayerCraftType _type;

	private void Start()
	{
		renderer.sortingLayerID = 36;
		lastFramePos = transform.position;
		// && binds tighter than ||, so the lowest quality setting deactivates the wake even when
		// the parent has no model.
		if (parent.Model != null && parent.Model.DisableWake || QualityHelper.IsLowestQuality())
		{
			gameObject.SetActive(false);
			return;
		}

		var type = parent.CraftType;
		_type = type;
		var craftData = LevelLoading.Instance.GetPlayerCraftData(type);
		if (null == craftData)
		{
			return;
		}
		var bounds = craftData.Bounds;
		var localPosition = transform.localPosition;
		// Example: bounds.X of 100 on an Iowa puts a front wake at y = 100 * 0.3 = 30 and a back
		// wake at y = -100 * 0.5 = -50.
		localPosition.y = IsFront
			? bounds.X*GetWakeFrontModifier(parent.CraftType)
			: -bounds.X*GetWakeBackModifier(parent.CraftType);
		transform.localPosition = localPosition;
		// The Type209 back wake starts hidden, and the renderer test in Update keeps it hidden.
		if (!IsFront && type == BattleGroupModel.PlayerCraftType.Type209)
		{
			renderer.enabled = false;
		}
		// In a preview without a model or world the wake is shown at once at 0.25; in game it
		// starts invisible and Update fades it in.
		if (parent.Model == null || GameWorldView.GameWorldStatic == null)
		{
			SetAlpha(0.25f);
		}
		else
		{
			SetAlpha(0);
		}

	}

	/// <summary>
	/// Fixed extra distance added after the bounds-scaled front offset, used only when placing
	/// particle wakes; unlisted types get 70.
	/// </summary>
	public static float GetWakeFrontAlnenixModifier(BattleGroupModel.PlayerCraftType craftType)
	{
		switch (craftType)
		{
			case BattleGroupModel.PlayerCraftType.Iowa:
				return 75f;
			case BattleGroupModel.PlayerCraftType.Ticonderoga:
				return 80f;
			case BattleGroupModel.PlayerCraftType.OliverHazardPerry:
				return 80f;
			case BattleGroupModel.PlayerCraftType.Invincible:
				return 120f;
		}
		return 70f;
	}

	/// <summary>
	/// Fraction of bounds.X used for the front offset; unlisted types get 0.2.
	/// </summary>
	public static float GetWakeFrontModifier(BattleGroupModel.PlayerCraftType craftType)
	{
		switch (craftType)
		{
			case BattleGroupModel.PlayerCraftType.Cyclone:
				return 0.1f;
			case BattleGroupModel.PlayerCraftType.Type209:
				return 0.1f;
			case BattleGroupModel.PlayerCraftType.Ticonderoga:
				return 0.16f;
			case BattleGroupModel.PlayerCraftType.Arsenal:
				return 0.2f;
			case BattleGroupModel.PlayerCraftType.Iowa:
				return 0.3f;
			case BattleGroupModel.PlayerCraftType.Armidale:
				return 0.1f;
			case BattleGroupModel.PlayerCraftType.Huchuan:
				return 0.1f;
			case BattleGroupModel.PlayerCraftType.OliverHazardPerry:
				return 0.25f;
			case BattleGroupModel.PlayerCraftType.Invincible:
				return 0.12f;
		}
		return 0.2f;
	}

	public static float GetWakeBackModifier(BattleGroupModel.PlayerCraftType craftType)
	{
		switch (craftType)
		{
			case BattleGroupModel.PlayerCraftType.Cyclone:
				return 0.5f;
			case BattleGroupModel.PlayerCraftType.Type209:
				return 0.5f;
			case BattleGroupModel.PlayerCraftType.Ticonderoga:
				return 0.45f;
			case BattleGroupModel.PlayerCraftType.Arsenal:
				return 0.3f;
			case BattleGroupModel.PlayerCraftType.Iowa:
				return 0.5f;
			case BattleGroupModel.PlayerCraftType.Armidale:
				return 0.4f;
			case BattleGroupModel.PlayerCraftType.Huchuan:
				return 0.5f;
			case BattleGroupModel.PlayerCraftType.OliverHazardPerry:
				return 0.5f;
			case BattleGroupModel.PlayerCraftType.Invincible:
				return 0.5f;
		}
		return 0.5f;
	}

	private void Update()
	{
		if (parent.Model == null || GameWorldView.GameWorldStatic == null)
		{
			SetAlpha(0.25f);
			DoMovement(GameWorldView.DEFAULT_WATER_MOVEMENT_SPEED);
			return;
		}
		var velocity = GameWorldView.GameWorldStatic.WorldObjects.WorldMovement.X;
		var deltaPos = transform.position - lastFramePos;
		lastFramePos = transform.position;
		// The cast truncates toward zero, so a combined speed below 1 becomes 0 and triggers the
		// fade-out branch. DoMovement also takes an int.
		velocity = (int)UpdateVelocityForMovement(velocity, deltaPos);
		if (parent.Model.IsDead || velocity < 0.01f || parent.Model.Submerged)
		{
			// From 0.25 at half a unit per second this fades out in 0.5 s; the fade-in below at
			// 0.2 per second takes 1.25 s.
			alpha = Mathf.MoveTowards(alpha, 0f, Time.deltaTime/2f);
		}
		else
		{
			alpha = Mathf.MoveTowards(alpha, 0.25f, Time.deltaTime/5f);
		}
		renderer.enabled = alpha > 0f && !parent.Model.Disabled && (IsFront || _type != BattleGroupModel.PlayerCraftType.Type209);
		SetAlpha(alpha);
		// While paused the alpha still updates, but the texture stops scrolling.
		if (GameWorldView.GameWorldStatic.IsPaused)
			return;
		DoMovement(velocity);
	}

	private void SetAlpha(float alphaValue)
	{
		Color fadeColor = renderer.material.color;
		fadeColor.a = alphaValue;
		renderer.material.color = fadeColor;
	}

	private void DoMovement(int shipVelocity)
	{
		currentVelocity = shipVelocity;
		// % binds to the product only, so each frame's step is wrapped into (-1, 1) before it is
		// subtracted. Example: Speed 1, velocity 10, deltaTime 0.02 gives a step of 0.32.
		textureOffset -= Speed*currentVelocity*1.6f*Time.deltaTime%1;
		renderer.material.mainTextureOffset = new Vector2(textureOffset, 0);
	}

	private float UpdateVelocityForMovement(float shipVelocity, Vector3 deltaPos)
	{
		// With no displacement the world speed is used unchanged, and Vector3.Angle is never given
		// a zero vector.
		if (deltaPos.sqrMagnitude == 0f) return shipVelocity;
		var forwardVector = parent.transform.right;
		var angle = Vector3.Angle(forwardVector, deltaPos);
		// An angle of 0 gives 1, 90 gives 0 and 180 gives -1. Example: moving 0.5 straight forward
		// in 0.02 s adds 25 to the world speed.
		var forwardFactor = (90f - angle)/90f;
		var ownSpeed = forwardFactor*deltaPos.magnitude/Time.deltaTime;
		shipVelocity += ownSpeed;
		return shipVelocity;
	}
}
