using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

#if UNITY_WP8
using System.IO.IsolatedStorage;
#endif

namespace BattleGroupModel
{
    [Serializable]
    public class Medal
    {
        public Medal()
        {
        }

        public MedalType MedalType { get; set; }

        public bool Unlocked { get; set; }

        public void Merge(Medal other)
        {
            this.Unlocked = this.Unlocked || other.Unlocked;
        }

        public bool IsComplete(GameplayStats stats, List<ProgressionPlayerShip> ships, List<ProgressionLevel> levels)
        {
            switch (this.MedalType)
            {
                case BattleGroupModel.MedalType.RecruitAchievement:
                    return stats.MissionsComplete.Count > 0;
                case BattleGroupModel.MedalType.UNService:
                    return stats.MissionsComplete.Count >= 20 && stats.IsLevelComplete("Level5");
                case BattleGroupModel.MedalType.CautiousCommander:
                    return stats.MissionsCompleteIntact.Distinct().Count() >= 5;
                case BattleGroupModel.MedalType.AirDefenceRecruit:
                    return stats.AircraftDestroyed >= 250;
                case BattleGroupModel.MedalType.FleetTrainer:
                    return NumShipsAtLevel(2, ships) >= 5;
                case BattleGroupModel.MedalType.MissileDefenderRecruit:
                    return stats.MissilesDestroyed >= 100;
                case BattleGroupModel.MedalType.CombatVeteran:
                    return stats.MissilesFired >= 600 && stats.IsLevelComplete("Level4");
                case BattleGroupModel.MedalType.SurfaceCombatant:
                    return (stats.LandDestroyed + stats.ShipsDestroyed + stats.SubmergedDestroyed) >= 100 && stats.IsLevelComplete("Level3");
                case BattleGroupModel.MedalType.ShipFamiliarization:
                    return stats.UniqueShipsUsed() >= 3;
                case BattleGroupModel.MedalType.SubHunter:
                    return stats.SubmergedDestroyed >= 10 && stats.TorpedosDestroyed >= 50;
            }
            return false;
        }

        bool IsLevelUnlocked(string levelName, List<ProgressionLevel> levels)
        {
            foreach (ProgressionLevel level in levels)
            {
                if (level.LevelName.ToLower() != levelName)
                {
                    continue;
                }

                return level.Unlocked(levels);
            }

            return false;
        }

        int NumShipsAtLevel(int level, List<ProgressionPlayerShip> ships)
        {
            int count = 0;
            foreach (ProgressionPlayerShip ship in ships)
            {
                int currentLevel = ship.GetLevel();
                if (currentLevel >= level)
                {
                    count++;
                }
            }

            return count;
        }

        public static string GetGameCenterIdenfitier(BattleGroupModel.MedalType medalType)
        {
            switch (medalType)
            {
                case BattleGroupModel.MedalType.RecruitAchievement:
                    return "RecruitAchievement";
                case BattleGroupModel.MedalType.UNService:
                    return "ANServiceMedal";
                case BattleGroupModel.MedalType.CautiousCommander:
                    return "CautiousCommander";
                case BattleGroupModel.MedalType.AirDefenceRecruit:
                    return "AirDefender";
                case BattleGroupModel.MedalType.FleetTrainer:
                    return "FleetTrainer";
                case BattleGroupModel.MedalType.MissileDefenderRecruit:
                    return "MissileDefender";
                case BattleGroupModel.MedalType.CombatVeteran:
                    return "CombatVeteran";
                case BattleGroupModel.MedalType.SurfaceCombatant:
                    return "SurfaceCombatant";
                case BattleGroupModel.MedalType.ShipFamiliarization:
                    return "ShipFamiliarization";
                case BattleGroupModel.MedalType.SubHunter:
                    return "SubHunter";
            }

            return null;
        }
    }

    [Serializable]
    public class MedalData : IPostDeserialize
    {
        public MedalData()
        {
        }

        public MedalType MedalType { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public PlayerCraftType RewardShipUnlock { get; set; }

        public int RewardStars { get; set; }

        #region IPostDeserialize Members

        public void PostDeserialize()
        {
        }

        #endregion

    }

}
