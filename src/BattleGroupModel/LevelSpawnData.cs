/*
 * Defines the level spawn model loaded from XML: groups of procedural levels, each level's timed
 * spawns and phases, enemy paths, formations, help texts, land spawns and ship movements.
 * LevelSpawnData holds what is read. PostSerialize then flattens every group's levels into one
 * Levels list. ProceduralEnemySpawnsData pairs one level with the shared paths and named
 * formations to score it. It turns each spawn entry or unit count into an enemy type and a count,
 * and sums point values from LevelLoading. ShipPosition maps a named slot on a fixed 3x3 grid to
 * coordinates, shifting support ships below the flagship.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BattleGroupModel
{
    /// <summary>
    /// stored in xml
    /// </summary>
    [Serializable]
    public class LevelSpawnData
    {
        /// <summary>
        /// The three lists start empty so PostSerialize and list lookups work on a fresh instance;
        /// Formations and NamedFormations stay null until set.
        /// </summary>
        public LevelSpawnData() {
            Paths = new List<EnemyPath>();
            Levels = new List<ProceduralLevelInfo>();
            LevelGroups = new List<ProceduralLevelGroup>();
        }

        // built
        public List<ProceduralLevelInfo> Levels { get; set; }

        // serialized
        public ProceduralFormations Formations { get; set; }

        public NamedFormations NamedFormations { get; set; }

        public List<EnemyPath> Paths { get; set; }

        public List<ProceduralLevelGroup> LevelGroups { get; set; }

        /// <summary>
        /// Rebuilds Levels from scratch by concatenating each group's Levels in group order, so it
        /// must run after LevelGroups is filled; every group's Levels list must be non-null. With
        /// no groups, Levels becomes empty.
        /// </summary>
        public void PostSerialize()
        {
            Levels = LevelGroups.SelectMany(g => g.Levels).ToList();
        }
    }

    /// <summary>
    /// Scoring needs LevelInfo, NamedFormations and NamedFormations.Formations all set before
    /// GetCount or GetMaxPointsForLevel is called.
    /// </summary>
    [Serializable]
    public class ProceduralEnemySpawnsData
    {
        public ProceduralEnemySpawnsData() {
            Paths = new List<EnemyPath>();
        }

        // serialized
        public List<EnemyPath> Paths { get; set; }

        public ProceduralFormations Formations { get; set; }

        public NamedFormations NamedFormations { get; set; }

        public ProceduralLevelInfo LevelInfo { get; set; }

        /// <summary>
        /// A nonzero Count wins; otherwise the count is derived from the level group's constant at
        /// this level's normalized index. Formation names are matched exactly against
        /// NamedFormation.Name.
        /// </summary>
        internal int GetCount(UnitCount unitCount)
        {
            if (unitCount.Count != 0)
            {
                string formationName = unitCount.FormationName;
                // An empty or null name falls back to the formation called "Default".
                if (string.IsNullOrEmpty(formationName)) formationName = "Default";
                NamedFormation formation = NamedFormations.Formations.FirstOrDefault(f => f.Name == formationName);
                if (formation != null)
                {
                    // Integer division by the formation's position count, e.g. Count 12 with a
                    // 4-position formation gives 3, and Count 10 gives 2.
                    return unitCount.Count / formation.Positions.Count;
                }
                else
                {
                    UnityEngine.Debug.LogError(string.Format("No Formation found for: {0}", unitCount.FormationName));
                }
                // When no formation matches, the raw Count is returned undivided after the error
                // is logged.
                return unitCount.Count;
            }
            else
            {
                // Relative counts need a level group for their base value; without one the unit
                // count contributes nothing.
                if (LevelInfo.LevelGroup == null)
                    return 0;
                // The interpolated float is truncated, e.g. min 10, max 30, index 0.5 gives 20.
                int baseCount = (int)LevelInfo.LevelGroup.GetLevelConstant(LevelInfo.NormalizedLevelIndex);
                if (unitCount.RelativeCountPercent != 0)
                {
                    // The percent is a fraction and this branch skips the formation division, e.g.
                    // base 20 with 0.25 gives (int)25.0 = 25, and -0.5 gives 10.
                    return (int)(baseCount * (1 + unitCount.RelativeCountPercent));
                }
                else
                {
                    // As in the absolute branch, an empty FormationName means "Default".
                    int count = baseCount + unitCount.RelativeCount;
                    string formationName = string.IsNullOrEmpty(unitCount.FormationName) ? "Default" : unitCount.FormationName;
                    NamedFormation formation = NamedFormations.Formations.FirstOrDefault(f => f.Name == formationName);
                    if (formation != null)
                    {
                        // e.g. base 20 plus RelativeCount 4 is 24, and a 3-position formation
                        // gives 8. If no formation matches, 24 is returned.
                        count /= formation.Positions.Count;
                    }
                    if (formation == null)
                    {
                        UnityEngine.Debug.LogError(string.Format("No Formation found for: {0}", formationName));
                    }
                    return count;
                }
            }
        }

        /// <summary>
        /// Sums point values over two independent sources, the timed spawn entries and the phase
        /// unit counts. Either list may be null and is then skipped.
        /// </summary>
        public int GetMaxPointsForLevel()
        {
            int points = 0;

            // time based
            if (this.LevelInfo.SpawnInfos != null)
            {
                foreach (var spawnInfo in this.LevelInfo.SpawnInfos)
                {
                    // Entries flagged this way add no points, and their formation is not looked
                    // up.
                    if (spawnInfo.DontCountTowardsScore)
                        continue;

                    // An entry without its own enemy type borrows it from the first path whose Tag
                    // equals MatchingTags as a whole string.
                    EnemyType? enemyType = spawnInfo.EnemyType;
                    if (!enemyType.HasValue)
                    {
                        EnemyPath path = Paths.FirstOrDefault(p => p.Tag == spawnInfo.MatchingTags);
                        if (path != null)
                            enemyType = path.EnemyType;
                    }

                    // Each timed spawn counts once per position in its formation, or once if the
                    // formation is not found.
                    int formationCount = 1;
                    string formationName = spawnInfo.FormationName;
                    if (string.IsNullOrEmpty(formationName)) formationName = "Default";
                    NamedFormation formation = NamedFormations.Formations.FirstOrDefault(f => f.Name == formationName);
                    if (formation != null)
                    {
                        formationCount = formation.Positions.Count;
                    }
                    if (formation == null)
                    {
                        UnityEngine.Debug.LogError(string.Format("No Formation found for: {0}", formationName));
                    }

                    // If neither the entry nor a matching path gives an enemy type, the entry adds
                    // no points. The formation lookup above has still run and may have logged.
                    if (!enemyType.HasValue)
                        continue;

                    EnemyCraftData craftData = LevelLoading.Instance.GetEnemyCraftData(enemyType.Value);
                    points += craftData.PointValue * formationCount;
                }
            }

            // phase based
            if (this.LevelInfo.Phases != null)
            {
                foreach (var phase in this.LevelInfo.Phases)
                {
                    if (phase.UnitCounts == null || phase.UnitCounts.Count == 0)
                        continue;

                    foreach (UnitCount unitCount in phase.UnitCounts)
                    {
                        // Phase units score PointValue times whatever GetCount returns for that
                        // unit count.
                        int count = GetCount(unitCount);


                        EnemyCraftData craftData = LevelLoading.Instance.GetEnemyCraftData(unitCount.EnemyType);
                        points += craftData.PointValue * count;
                    }
                }
            }

            return points;
        }
    }

    /// <summary>
    /// a path composed of points
    /// </summary>
    [Serializable]
    public class EnemyPath : List<PathPoint>
    {
        /// <summary>
        /// The path is itself the ordered list of PathPoint steps; the properties below describe
        /// the whole path.
        /// </summary>
        public EnemyPath()
        {

        }

        /// <summary>
        /// GetMaxPointsForLevel compares this against a spawn entry's MatchingTags with exact
        /// string equality.
        /// </summary>
        public string Tag { get; set; }

        public int? MaxFire { get; set; }

        public bool AlwaysMiss { get; set; }

        /// <summary>
        /// Used as the enemy type for a spawn entry that leaves its own EnemyType null.
        /// </summary>
        public BattleGroupModel.EnemyType EnemyType { get; set; }

        public bool CanFlipX { get; set; }

        public bool CanFlipY { get; set; }

        public float Difficulty { get; set; }

        public float ShowLeadTime { get; set; }

        public bool HideMissileLeadTarget { get; set; }

        public bool IgnoreOutOfBounds { get; set; }

        public EnemyPathPosition EnemyPathPosition { get; set; }
    }

    [Serializable]
    public class PathPoint
    {
        public PathPoint()
        {

        }

        /// <summary>
        /// the point to go to
        /// </summary>
        public iVector2 Position { get; set; }

        /// <summary>
        /// whether to fire the weapon
        /// </summary>
        public bool FireWeapon { get; set; }

        /// <summary>
        /// max time to wait, randomized
        /// </summary>
        public float RandomTimeToWaitMax { get; set; }
        
        /// <summary>
        /// min time to wait, randomized
        /// </summary>
        public float RandomTimeToWaitMin { get; set; }

        public EnemyPathPosition EnemyPathPosition { get; set; }
    }

    /// <summary>
    /// group of levels with common level change
    /// allows for lets say a boss to be introduced in the middle of a manual group
    /// and for the levels to continue on progressively instead of resetting
    /// </summary>
    [Serializable]
    public class ProceduralLevelGroup
    {
        public ProceduralLevelGroup() {

        }

        public List<ProceduralLevelInfo> Levels { get; set; }

        public float LevelMinimumConstant { get; set; }

        public float LevelMaximumConstant { get; set; }

        public float LevelMinimumTimeConstant { get; set; }

        public float LevelMaxmimTimeConstant { get; set; }

        /// <summary>
        /// Linear interpolation between the minimum and maximum constants. It is not clamped, e.g.
        /// min 10 and max 30 give 15 at 0.25, 30 at 1 and 40 at 1.5.
        /// </summary>
        public float GetLevelConstant(float normalizedValue)
        {
            return LevelMinimumConstant + (normalizedValue * (LevelMaximumConstant - LevelMinimumConstant));
        }
        
        /// <summary>
        /// Same interpolation over the time constants, e.g. min 2 and max 6 at 0.5 give 4.
        /// </summary>
        public float GetLevelTimeConstant(float normalizedValue)
        {
            return LevelMinimumTimeConstant + (normalizedValue * (LevelMaxmimTimeConstant - LevelMinimumTimeConstant));
        }
    }

    [Serializable]
    public class ProceduralLevelInfo
    {
        /// <summary>
        /// Both flip chances default to 80 and SpawnInfos starts empty; Phases and the other lists
        /// stay null unless set.
        /// </summary>
        public ProceduralLevelInfo() {
            YAxisFlipChance = 80;
            XAxisFlipChance = 80;
            SpawnInfos = new List<ProceduralLevelSpawnInfo>();
        }

        public List<ProceduralLevelSpawnInfo> SpawnInfos { get; set; }

        public List<ProceduralPhaseInfo> Phases { get; set; }

        public List<ProceduralHelpText> HelpTexts {get;set;}

        public List<SpecificLandSpawn> SpecificLandSpawns { get; set; }

        public List<ProceduralLandSpawn> ProceduralLandSpawns { get; set; }

        public List<ShipMovement> ShipMovements { get; set; }

        public float YAxisFlipChance { get; set; }

        public float XAxisFlipChance { get; set; }

        public string LevelDescription { get; set; }

        /// <summary>
        /// ex: stay 70% above the clouds
        /// </summary>
        public string LevelExtraText { get; set; }

        public float? MissileShowLeadTime { get; set; }

        /// <summary>
        /// GetCount reads this for relative unit counts and returns 0 while it is null.
        /// </summary>
        public ProceduralLevelGroup LevelGroup { get; set; }

        /// <summary>
        /// Fed to the group's GetLevelConstant as the interpolation factor.
        /// </summary>
        public float NormalizedLevelIndex { get; set; }

        public float[] PhaseLengthsApprox { get; set; }

        public List<WorldMovement> WorldMovements { get; set; }

        public TileSet TileSet { get; set; }

        public bool IsNightVision { get; set; }

        public bool DontSpawnInitialLand { get; set; }

        public bool DontSpawnLand { get; set; }

        public bool DontSpawnClouds { get; set; }

        public float? DistanceBeforeFirstLand { get; set; }
    }

    [Serializable]
    public class ProceduralHelpText
    {
        public ProceduralHelpText()
        {
        }

        public int Phase { get; set; }

        public float Time { get; set; }

        public string Text { get; set; }

        public string AudioFile { get; set; }

        public string MobileAudioFile { get; set; }

        public string RightText { get; set; }

        public bool? ShowLeftFace { get; set; }

        public bool ShowRightFace { get; set; }

        public bool ShowBombTutorial { get; set; }

        public bool ShowHyperTimeTutorial { get; set; }

        // read only

        public string RealAudioFile 
        {
            // The mobile audio file wins whenever it is non-empty; otherwise AudioFile is returned
            // as is, even if null.
            get 
            {
                if (!string.IsNullOrEmpty(this.MobileAudioFile))
                    return this.MobileAudioFile;
                else
                    return this.AudioFile;
            }
        }
    }

    [Serializable]
    public class ProceduralPhaseInfo
    {
        public ProceduralPhaseInfo()
        {
        }

        public int StartPhase { get; set; }

        public float StartTime { get; set; }

        public float? RelativeTimeMultiplier { get; set; }

        public List<UnitCount> UnitCounts { get; set; }

        public float Difficulty { get; set; }

        public float TimeSeconds { get; set; }

        public bool DisableLeadTargets { get; set; }

        public string StoryOverlay { get; set; }

        public bool BlockPlayerShooting { get; set; }

        public bool EnemiesAttackAirliner { get; set; }

        public bool DontProgressUntilBuildingsDestroyed { get; set; }

        public List<CutsceneEntry> CutSceneEntries { get; set; }

        public bool WaitForMissilesBeforeProceeding { get; set; }

        public bool ShowSecondaryHelp { get; set; }

        public TileSet? ShowWeather { get; set; }

        public float HideWeatherAfter { get; set; }

        public bool HideWeatherNow { get; set; }
    }

    [Serializable]
    public class UnitCount
    {
        public UnitCount()
        {
        }

        /// <summary>
        /// Precedence in GetCount is a nonzero Count first, then a nonzero RelativeCountPercent,
        /// then RelativeCount added to the level constant.
        /// </summary>
        public int Count { get; set; }

        public int RelativeCount { get; set; }

        public float RelativeCountPercent { get; set; }

        public EnemyType EnemyType { get; set; }

        public string FormationName { get; set; }

        public bool? ForceFlippedX { get; set; }

        public bool? ForceFlippedY { get; set; }
    }

    /// <summary>
    /// A spawninfo in procedural speak
    /// </summary>
    [Serializable]
    public class ProceduralLevelSpawnInfo
    {
        public ProceduralLevelSpawnInfo()
        {
        }

        public int Phase { get; set; }

        public float Time { get; set; }

        // FORMATION

        public string FormationName { get; set; }

        public int NumWingmenToSpawn { get; set; }

        public int WingmenDistanceApart { get; set; }

        public int TimesToRepeat { get; set; }

        public float TimeBetweenRepeats { get; set; }

        public string MatchingTags { get; set; }

        public float? YAxisFlipChance { get; set; }

        public float? XAxisFlipChance { get; set; }

        public bool? ForceFlippedX { get; set; }

        public bool? ForceFlippedY { get; set; }

        public EnemyType? EnemyType { get; set; }

        public float Difficulty { get; set; }

        /// <summary>
        /// not supported
        /// </summary>
        public bool LoopPhase { get; set; }

        public float LoopPhaseToTime { get; set; }

        public bool RunPhaseOut { get; set; }

        public bool ShowBossBar { get; set; }

        /// <summary>
        /// GetMaxPointsForLevel skips spawn entries with this set.
        /// </summary>
        public bool DontCountTowardsScore { get; set; }

        public override string ToString()
        {
            return string.Format("P:{0} T:{1} Wingmen:{2} Repeat:{3} Between:{4} Tags:{5} EnemyType:{6} Diff:{7}", Phase, Time, NumWingmenToSpawn, TimesToRepeat, TimeBetweenRepeats, MatchingTags, EnemyType, Difficulty);
        }
    }

    [Serializable]
    public class SpecificLandSpawn
    {
        public SpecificLandSpawn()
        {
        }

        public int Phase { get; set; }

        public float Time { get; set; }

        public string Name { get; set; }
    }

    [Serializable]
    public class ProceduralLandSpawn
    {
        public ProceduralLandSpawn()
        {
        }

        public int Phase { get; set; }

        public float Time { get; set; }

        public Placement Placement { get; set; }

        public TileSet TileSet { get; set; }

        public float SpawnEveryMinimumSeconds { get; set; }

        public float SpawnEveryMaximumSeconds { get; set; }

        public float SpawnForSeconds { get; set; }
    }

    [Serializable]
    public class ShipMovement
    {
        public ShipMovement()
        {
        }

        public int Phase { get; set; }

        public float Time { get; set; }

        public ShipPosition FlagshipPosition { get; set; }

        public ShipPosition SupportPosition { get; set; }

        public float MovementSpeed { get; set; }

        public bool IsCameraPan { get; set; }
    }

    [Serializable]
    public class ShipPosition
    {
        public bool IsFlagship;

        public ShipPosition()
        {
        }

        public iVector2 Position { get; set; }

        public ShipPositionType? PredefinedPosition { get; set; }

        /// <summary>
        /// An explicit Position wins over PredefinedPosition. The predefined slot uses IsFlagship
        /// for its vertical offset. With neither set the result is null.
        /// </summary>
        internal Vector2? GetPosition()
        {
            if (this.Position != null)
                return (Vector2)this.Position;
            
            if (this.PredefinedPosition.HasValue)
                return GetPosition(this.PredefinedPosition.Value, this.IsFlagship);

            return null;
        }

        /// <summary>
        /// Support ships sit 100 units below the slot, e.g. a TopLeft support ship lands at (-230,
        /// 100).
        /// </summary>
        public static Vector2 GetPosition(ShipPositionType position, bool isFlagship)
        {
            Vector2 ret = GetPosition(position);
            if (!isFlagship)
            {
                ret += new Vector2(0, -100);
            }
            return ret;
        }

        /// <summary>
        /// Columns are at x -230, 0 and 230; rows are at y 200, 0 and -100.
        /// </summary>
        public static Vector2 GetPosition(ShipPositionType position)
        {
            int rightX = 230;
            int leftX = -230;
            int topRowY = 200;
            int bottomRowDepth = 100;

            switch (position)
            {
                case ShipPositionType.TopLeft:
                    return (new Vector2(leftX, topRowY));
                case ShipPositionType.TopMiddle:
                    return (new Vector2(0, topRowY));
                case ShipPositionType.TopRight:
                    return (new Vector2(rightX, topRowY));

                case ShipPositionType.MiddleLeft:
                    return (new Vector2(leftX, 0));
                case ShipPositionType.MiddleMiddle:
                    return (new Vector2(0, 0));
                case ShipPositionType.MiddleRight:
                    return (new Vector2(rightX, 0));

                case ShipPositionType.BottomLeft:
                    return (new Vector2(leftX, -bottomRowDepth));
                case ShipPositionType.BottomMiddle:
                    return (new Vector2(0, -bottomRowDepth));
                case ShipPositionType.BottomRight:
                    return (new Vector2(rightX, -bottomRowDepth));
            }

            // Any value outside the nine slots maps to (-250, 0).
            return new Vector2(-250, 0); // hide
        }
    }
}
