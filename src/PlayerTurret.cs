/*
 * Places and turns a turret sprite on a player craft. On start it hides itself for three craft
 * types; otherwise it picks a sprite named after the craft type and the 1-based turret index,
 * moves to the craft's weapon X offset, and parents itself under one of the craft's sprite layers.
 * Each frame, a turret on the primary ship (the first turret, or any turret on an Iowa) stores the
 * mouse world position while Fire is held and turns toward it. Other turrets turn toward their
 * weapon's forward direction, and all turning is capped at 5π radians per second.
 */
using System;
using UnityEngine;

public class PlayerTurret : MonoBehaviour {

  Vector3? _aimPos;
  tk2dSprite _sprite;

  public PlayerCraftView PlayerCraft;
  public int TurretIndex;

  void Start() {
    Init();
  }

  void Init() {
    _sprite = GetComponent<tk2dSprite>();

    if (PlayerCraft.CraftType == BattleGroupModel.PlayerCraftType.Invincible ||
        PlayerCraft.CraftType == BattleGroupModel.PlayerCraftType.Arsenal ||
        PlayerCraft.CraftType == BattleGroupModel.PlayerCraftType.Type209) {

      gameObject.SetActive(false);

    } else {
      SetupTurrets();
    }
  }

  void SetupTurrets() {
    if (PlayerCraft == null) {
      return;
    }

    // For example, a Cyclone with TurretIndex 0 looks up "Cyclone_Turret_1". A missing name
    // returns -1, and the turret is hidden instead of showing a wrong sprite.
    string spriteName = string.Format("{0}_Turret_{1}", PlayerCraft.CraftType.ToString(), TurretIndex + 1);
    int spriteId = _sprite.Collection.GetSpriteIdByName(spriteName);
    if (spriteId == -1) {
      _sprite.renderer.enabled = false;
    } else {
      _sprite.SetSprite(spriteId);
    }

    // Only the X offset comes from craft data; Y is always 0, so turrets sit on the craft's centre
    // line.
    BattleGroupModel.Vector2 offset = GetTurretOffset(TurretIndex);
    transform.position = PlayerCraft.transform.position + VectorHelpers.ToVector3Pos(offset);

    if (LandCreator.IsNightVision) {
      _sprite.renderer.material = PlayerCraft.NightVisionMaterial;
    }

    int layerIndex = GetLayer(TurretIndex);
    // Setting the parent keeps the world position just computed. Zeroing the local z afterwards
    // puts the turret at the layer's depth, so it draws with that layer.
    transform.parent = PlayerCraft.Sprites[layerIndex].transform;
    Vector3 turretOffset = transform.localPosition;
    turretOffset.z = 0;
    transform.localPosition = turretOffset;
  }

  BattleGroupModel.Vector2 GetTurretOffset(int index) {
    BattleGroupModel.PlayerCraftData craftData = LevelLoading.Instance.GetPlayerCraftData(PlayerCraft.CraftType);
    if (index == 0) {
      return new BattleGroupModel.Vector2(BattleGroupModel.PlayerCraft.GetWeaponOffset(craftData.Weapon1XOffset), 0);

    } else {
      return new BattleGroupModel.Vector2(BattleGroupModel.PlayerCraft.GetWeaponOffset(craftData.Weapon2XOffset), 0);
    }
  }

  /// <summary>
  /// The result indexes PlayerCraft.Sprites. Only Iowa tells turrets apart: turret 0 goes on layer
  /// 2 and turret 1 on layer 3.
  /// </summary>
  int GetLayer(int index) {

    switch (PlayerCraft.CraftType) {
    case BattleGroupModel.PlayerCraftType.Armidale:
      return 3;

    case BattleGroupModel.PlayerCraftType.Cyclone:
      return 2;

    case BattleGroupModel.PlayerCraftType.Huchuan:
      return 2;

    case BattleGroupModel.PlayerCraftType.Invincible:
      return 4;

    case BattleGroupModel.PlayerCraftType.Iowa:
      return index == 0 ? 2 : 3;

    case BattleGroupModel.PlayerCraftType.OliverHazardPerry:
      return 2;

    case BattleGroupModel.PlayerCraftType.Ticonderoga:
      return 2;

    default:
      return 2;
    }
  }

  void Update() {
    if (PlayerCraft.Model == null) {
      return;
    }

    // A non-Iowa second turret on the primary ship is not aimed by the mouse; it follows its
    // weapon's forward direction instead.
    bool isPrimary = PlayerCraft.Model == GameWorldView.GameWorldStatic.WorldObjects.GetPrimaryShip() &&
                     (TurretIndex == 0 || PlayerCraft.Model.PlayerCraftType == BattleGroupModel.PlayerCraftType.Iowa);

    if (isPrimary) {
      UpdateAimPos();
      UpdateForward();

    } else {
      UpdateSecondaryForward();
    }
  }

  BattleGroupModel.IPlayerWeapon GetWeapon() {
    return TurretIndex == 0 ? PlayerCraft.Model.Weapon1 : PlayerCraft.Model.Weapon2;
  }

  void UpdateSecondaryForward() {
    if (PlayerCraft.Model == null) {
      return;
    }

    BattleGroupModel.IPlayerWeapon weapon = GetWeapon();
    if (weapon == null) {
      return;
    }

    Vector3 forward = weapon.Forward.ToVector3Pos();
    forward.Normalize();

    // The turn per frame is π·deltaTime·5 radians; at deltaTime 0.02 that is about 0.31 radians
    // per frame.
    Vector3 rotate = Vector3.RotateTowards(transform.up, forward, Mathf.PI * RealTime.deltaTime * 5, 0);
    transform.rotation = Quaternion.LookRotation(Vector3.forward, rotate);
  }

  void UpdateAimPos() {
    if (PlayerCraft == null || PlayerCraft.Model == null) {
      return;
    }

    if (!Input.GetButton("Fire")) {
      return;
    }

    Vector3? mouse = GameInput.GetMousePositionWorld();
    if (mouse == null) {
      return;
    }

    if (PlayerCraft.Model != GameWorldView.GameWorldStatic.WorldObjects.GetPrimaryShip() ||
        (PlayerCraft.Model.PlayerCraftType == BattleGroupModel.PlayerCraftType.Ticonderoga && TurretIndex == 1)) {
      return;
    }

    // The value is kept after Fire is released, so the turret goes on facing the last aimed point.
    _aimPos = mouse;
  }

  void UpdateForward() {
    if (_aimPos == null) {
      return;
    }

    BattleGroupModel.IPlayerWeapon weapon = GetWeapon();
    // A null weapon still lets the turret aim, but a weapon without a cursor leaves it where it
    // is.
    if (weapon != null && !weapon.HasCursor) {
      return;
    }

    Vector3 aimDirection = _aimPos.Value - transform.position;
    // Z is removed so the turn stays in the XY plane; LookRotation around Vector3.forward then
    // sets the sprite's up axis.
    aimDirection.z = 0;
    aimDirection.Normalize();

    Vector3 rotate = Vector3.RotateTowards(transform.up, aimDirection, Mathf.PI * RealTime.deltaTime * 5, 0);
    transform.rotation = Quaternion.LookRotation(Vector3.forward, rotate);
  }
}
