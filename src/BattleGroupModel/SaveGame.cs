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
    public class SaveGame
    {
        private List<PlayerCraftData> playerCraftData;
        private GameplayConstants gameplayConstants;
        private List<MedalData> medalData;

        public SaveGame()
        {
            this.Stats = new GameplayStats();
            this.Medals = new List<Medal>();
        }

        public List<ProgressionLevel> Levels { get; set; }

        public List<ProgressionPlayerShip> Ships { get; set; }

        public GameplayStats Stats { get; set; }

        public List<Medal> Medals { get; set; }

        public string Name { get; set; }

        public int NumStars { get; private set; }

        public float GetPercentComplete()
        {
            int total = 0;
            float denominator = 1900.0f;

            foreach (ProgressionLevel level in this.Levels)
            {
                if (level.LevelName.ToLower().Contains("survival"))
                {
                    continue;
                }
                total += level.HighestPercentage;
            }

            return total / denominator;
        }

        public void Merge(SaveGame other)
        {
            // Defensive code, not meant to happen, so needs to be best guess of best way of handling this case.

            // Level stats, where neither has a level completed is fine, will always take best of each.
            foreach (ProgressionLevel level in this.Levels)
            {
                ProgressionLevel otherLevel = other.GetLevel(level.LevelName);

                if (otherLevel == null)
                {
                    continue;
                }

                level.Merge(otherLevel);
            }

            // Ship stats, awarding XP based on highest amount of XP shows best knowledge of what player has achieved.
            foreach (ProgressionPlayerShip ship in this.Ships)
            {
                ProgressionPlayerShip otherShip = other.GetShip(ship.PlayerCraftType);

                if (otherShip == null)
                {
                    continue;
                }

                ship.Merge(otherShip);
            }

            this.Stats.Merge(other.Stats);

            // Medal awards, take best result where played has unlocked a medal unlocked in the save.
            foreach (Medal medal in this.Medals)
            {
                Medal otherMedal = other.GetMedal(medal.MedalType);

                if (otherMedal == null)
                {
                    continue;
                }

                medal.Merge(otherMedal);
            }
        }

        Medal GetMedal(MedalType medalType)
        {
            foreach (Medal medal in this.Medals)
            {
                if (medal.MedalType == medalType)
                {
                    return medal;
                }
            }

            return null;
        }

        #region public methods

        public void CreateNewSaveGame(string name, List<PlayerCraftData> playerCraftData, GameplayConstants gameplayConstants, List<MedalData> medalData)
        {
            this.Name = name;
            this.NumStars = 0;
            this.playerCraftData = playerCraftData;
            this.gameplayConstants = gameplayConstants;
            this.medalData = medalData;
            AddLevels();
            AddShips();
            AddMedals();
            this.Stats = new GameplayStats();
        }

        public void SetData(List<PlayerCraftData> playerCraftData, GameplayConstants gameplayConstants, List<MedalData> medalData)
        {
            this.playerCraftData = playerCraftData;
            this.gameplayConstants = gameplayConstants;
            this.medalData = medalData;
        }

        void AddMedals()
        {
            this.Medals = new List<Medal>();

            List<MedalType> medalTypes = Enum.GetValues(typeof(MedalType)).Cast<MedalType>().ToList();
            foreach (MedalType medalType in medalTypes)
            {
                this.Medals.Add(new Medal() { MedalType = medalType });
            }
        }

        void AddShips()
        {
            this.Ships = new List<ProgressionPlayerShip>();
            this.Ships.Add(new ProgressionPlayerShip() { PlayerCraftType = PlayerCraftType.Cyclone, Unlocked = true, Purchased = true });
            this.Ships.Add(new ProgressionPlayerShip() { PlayerCraftType = PlayerCraftType.Armidale });
            this.Ships.Add(new ProgressionPlayerShip() { PlayerCraftType = PlayerCraftType.Brandenburg });
            this.Ships.Add(new ProgressionPlayerShip() { PlayerCraftType = PlayerCraftType.Huchuan });
            this.Ships.Add(new ProgressionPlayerShip() { PlayerCraftType = PlayerCraftType.Invincible });
            this.Ships.Add(new ProgressionPlayerShip() { PlayerCraftType = PlayerCraftType.Iowa });
            this.Ships.Add(new ProgressionPlayerShip() { PlayerCraftType = PlayerCraftType.OliverHazardPerry });
            this.Ships.Add(new ProgressionPlayerShip() { PlayerCraftType = PlayerCraftType.Ticonderoga });
        }

        void AddLevels()
        {
            ProgressionLevel previousLevel = null;
            this.Levels = new List<ProgressionLevel>();
            for (int i = 1; i <= 10; i++)
            {
                string name = "Level" + i.ToString();
                ProgressionLevel level = new ProgressionLevel(name, previousLevel);

                this.Levels.Add(level);

                if (i == 10)
                {
                    break;
                }

                previousLevel = new ProgressionLevel(name + "Patrol", level);
                this.Levels.Add(previousLevel);
            }

            AddSurvivalLevels();
        }

        /// <summary>
        /// This will add the survival levels if missing from the save game - required for versions 1.4 - 1.6 since they are not in those savegames.
        /// </summary>
        public void AddSurvivalLevels()
        {
            string survivalLevel1Name = "SurvivalLevel1";
            if (this.Levels.Count(x => x.LevelName == survivalLevel1Name) == 0)
            {
                ProgressionLevel survivalLevel1 = new ProgressionLevel(survivalLevel1Name, null);
                this.Levels.Add(survivalLevel1);
            }

            string survivalLevel2Name = "SurvivalLevel2";
            if (this.Levels.Count(x => x.LevelName == survivalLevel2Name) == 0)
            {
                ProgressionLevel survivalLevel2 = new ProgressionLevel(survivalLevel2Name, null);
                this.Levels.Add(survivalLevel2);
            }
        }

        void CheckForShipUnlocked(string levelName)
        {
            foreach (ProgressionPlayerShip ship in this.Ships)
            {
                IPlayerCraftData craftData = this.GetDataForShip(ship.PlayerCraftType);

                if (craftData == null)
                {
                    continue;
                }

                if (craftData.UnlockAtLevel.ToLower() == levelName.ToLower())
                {
                    ship.UnlockShip();
                }
            }
        }

        public IPlayerCraftData GetDataForShip(PlayerCraftType type)
        {
            foreach (PlayerCraftData craftData in this.playerCraftData)
            {
                if (craftData.PlayerCraftType == type)
                {
                    return craftData;
                }
            }

            return null;
        }

        public MedalData GetMedalData(MedalType medalType)
        {
            if (this.medalData == null)
            {
                return null;
            }
            return this.medalData.Where(x => x.MedalType == medalType).FirstOrDefault();
        }

        float GetModifierForLevel(string levelName)
        {
            switch (levelName)
            {
                case "Level1":
                case "Level1Patrol":
                    return 1f;
                case "Level2":
                case "Level2Patrol":
                    return 1.5f;
                case "Level3":
                case "Level3Patrol":
                    return 2.0f;
                case "Level4":
                case "Level4Patrol":
                    return 2.5f;
                case "Level5":
                case "Level5Patrol":
                    return 3.0f;
                case "Level6":
                case "Level6Patrol":
                    return 3.5f;
                case "Level7":
                case "Level7Patrol":
                    return 4.0f;
                case "Level8":
                case "Level8Patrol":
                    return 4.5f;
                case "Level9":
                case "Level9Patrol":
                    return 5.0f;
                case "Level10":
                case "Level10Patrol":
                    return 5.5f;

                default:
                    return 1.0f;
            }

        }

        public bool IsLevelComplete(string levelName)
        {
            ProgressionLevel level = GetLevel(levelName);

            if (level == null)
            {
                return false;
            }

            return level.Complete;
        }

        public ProgressionLevel GetLevel(string levelName)
        {
            foreach (ProgressionLevel level in this.Levels)
            {
                if (level.LevelName.ToLower() == levelName.ToLower())
                {
                    return level;
                }
            }

            return null;
        }

        public ProgressionPlayerShip GetShip(PlayerCraftType craftType)
        {
            if (this.Ships == null || craftType == PlayerCraftType.None)
            {
                return null;
            }

            foreach (ProgressionPlayerShip ship in this.Ships)
            {
                if (craftType == ship.PlayerCraftType)
                {
                    return ship;
                }
            }

            return null;
        }

        #endregion
    }
}
