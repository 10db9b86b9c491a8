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
    public class ProgressionLevel
    {
        public ProgressionLevel()
        {
        }

        public ProgressionLevel(string name, ProgressionLevel prerequisite)
        {
            this.LevelName = name;
            this.Prequisites = new List<string>();
            if (prerequisite != null)
            {
                this.Prequisites.Add(prerequisite.LevelName);
            }
        }

        public int HighestPercentage { get; private set; }

        public bool Complete { get; private set; }

        public string LevelName { get; private set; }

        public List<string> Prequisites { get; set; }

        public int HighestStars()
        {
            if (!Complete)
            {
                return 0;
            }

            if (HighestPercentage >= 70)
            {
                return 3;
            }
            else if (HighestPercentage >= 40)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }

        public void Merge(ProgressionLevel otherLevel)
        {
            this.HighestPercentage = Math.Max(this.HighestPercentage, otherLevel.HighestPercentage);
            this.Complete = this.Complete || otherLevel.Complete;
        }

        public void LevelComplete(int percentage)
        {
            this.HighestPercentage = Math.Max(percentage, this.HighestPercentage);
            this.Complete = true;
        }

        public bool Unlocked(List<ProgressionLevel> levels)
        {
            if (this.Prequisites.Count == 0)
            {
                return true;
            }
            else if (this.Prequisites.Count == 1)
            {
                return GetLevel(this.Prequisites[0], levels).Complete;
            }

            int starsCollected = 0;
            int starsNeeded = 3;

            foreach (string levelname in this.Prequisites)
            {
                ProgressionLevel prequisite = GetLevel(levelname, levels);
                starsCollected += prequisite.HighestStars();
            }

            return starsCollected >= starsNeeded;

        }

        ProgressionLevel GetLevel(string name, List<ProgressionLevel> levels)
        {
            foreach (ProgressionLevel level in levels)
            {
                if (name == level.LevelName)
                {
                    return level;
                }
            }

            return null;
        }
    }
}
