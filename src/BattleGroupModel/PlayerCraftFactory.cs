using System.Collections.Generic;
using System.Linq;

namespace BattleGroupModel
{
    /// <summary>
    /// Creates player ships: the craft data is the one whose PlayerCraftType is the spawn's
    /// CraftType, each weapon's data the one whose WeaponType is the craft data's Weapon1/Weapon2.
    /// Announced through PlayerCraftAddedListener.
    /// </summary>
    public class PlayerCraftFactory : IPlayerCraftFactory
    {
        PlayerProjectileFactory projectileFactory;
        List<PlayerCraftData> playerCraftData;
        List<PlayerWeaponData> playerWeaponData;

        public PlayerCraftFactory(PlayerProjectileFactory projectileFactory, List<PlayerCraftData> playerCraftData, List<PlayerWeaponData> playerWeaponData)
        {
            this.projectileFactory = projectileFactory;
            this.playerCraftData = playerCraftData;
            this.playerWeaponData = playerWeaponData;
        }

        public IPlayerCraft CreateObject(WorldObjects worldObjects, IPlayerCraftSpawn playerSpawn, PlayerCraftPosition playerCraftPosition, Vector2 position, bool ability1Unlocked, bool ability2Unlocked)
        {
            PlayerCraftData data = this.playerCraftData.FirstOrDefault(x => x.PlayerCraftType == playerSpawn.CraftType);
            PlayerCraft craft = new PlayerCraft(worldObjects, playerSpawn, playerCraftPosition, position, data, this.GetWeaponData(data.Weapon1), this.GetWeaponData(data.Weapon2), this.projectileFactory, ability1Unlocked, ability2Unlocked);
            worldObjects.PlayerCraftAddedListener.Invoke(craft);
            return craft;
        }

        PlayerWeaponData GetWeaponData(WeaponType weaponType)
        {
            return this.playerWeaponData.FirstOrDefault(x => x.WeaponType == weaponType);
        }
    }
}
