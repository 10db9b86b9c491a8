using System;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

#if UNITY_WP8
using System.IO.IsolatedStorage;
#endif

namespace BattleGroupModel
{
    [Serializable]
    public class ProgressionPlayerShip
    {
        public ProgressionPlayerShip()
        {
        }

        public int CurrentXP { get; private set; }

        public bool Ability1Unlocked { get; private set; }

        public bool Ability2Unlocked { get; private set; }

        public PlayerCraftType PlayerCraftType { get; set; }

        public bool Unlocked { get; set; }

        public bool Purchased { get; set; }

        public void Merge(ProgressionPlayerShip otherShip)
        {
            this.CurrentXP = Math.Max(this.CurrentXP, otherShip.CurrentXP);
            this.Ability1Unlocked = this.Ability1Unlocked || otherShip.Ability1Unlocked;
            this.Ability2Unlocked = this.Ability2Unlocked || otherShip.Ability2Unlocked;
            this.Unlocked = this.Unlocked || otherShip.Unlocked;
            this.Purchased = this.Purchased || otherShip.Purchased;
        }

        public void AwardXP(int xp, IPlayerCraftData craftData)
        {
            this.CurrentXP += xp;
        }

        public float GetFleetXPModifier(IPlayerCraftData craftData)
        {
            SpecialAbility ability1 = craftData.SpecialAbility1;
            SpecialAbility ability2 = craftData.SpecialAbility2;

            float modifier = 1.0f;

            if ((ability1 == SpecialAbility.Citation && this.Ability1Unlocked) ||
                (ability2 == SpecialAbility.Citation && this.Ability2Unlocked))
            {
                modifier = 1.1f;
            }

            return modifier;
        }

        public bool UnlockAbility(int abilityIndex, IPlayerCraftData craftData)
        {
            if (abilityIndex >= 2)
            {
                return false;
            }

            if (abilityIndex == 0 && this.Ability1Unlocked)
            {
                return false;
            }

            if (abilityIndex == 1 && this.Ability2Unlocked)
            {
                return false;
            }

            int unlockedCount = (this.Ability1Unlocked ? 1 : 0) + (this.Ability2Unlocked ? 1 : 0);
            if (unlockedCount >= 2)
            {
                return false;
            }

            int xpRequired = (unlockedCount == 0) ? craftData.Level1XPUnlocksAt : craftData.Level2XPUnlocksAt;
            if (this.CurrentXP < xpRequired)
            {
                return false;
            }

            if (abilityIndex == 0)
            {
                this.Ability1Unlocked = true;
            }
            else
            {
                this.Ability2Unlocked = true;
            }

            return true;
        }

        public void UnlockShip()
        {
            this.Unlocked = true;
        }

        public void PurchaseShip()
        {
            this.Purchased = true;
        }

        public int GetLevel()
        {
            int level = 0;
            if (this.Ability1Unlocked)
            {
                level++;
            }
            if (this.Ability2Unlocked)
            {
                level++;
            }
            return level;
        }
    }
}
