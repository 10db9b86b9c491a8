/*
 * Builds a fixed test scenario once, in the static constructor, and exposes it through two static
 * properties. One player craft spawns at time 0 and again at 15. Two practice targets appear at
 * time 0. Ten Fencers come in at five-second intervals, each firing a three-shot spread at player
 * position 1 and flying to a random exit.
 */
using System.Collections.Generic;

namespace BattleGroupModel
{
    public static class TestSpawns
    {
        static TestSpawns()
        {
            // player
            PlayerCraftSpawnsList = new PlayerCraftSpawnsList();
            PlayerCraftSpawns spawns = new PlayerCraftSpawns();
            spawns.Time = 0f;
            spawns.SetSpawn(PlayerCraftPosition.PlayerPosition1, new PlayerCraftSpawn(PlayerCraftType.Cyclone, new iVector2(100, 320)));
            PlayerCraftSpawnsList.Spawns.Add(spawns);

            PlayerCraftSpawns spawns2 = new PlayerCraftSpawns();
            spawns2.Time = 15f;
            spawns2.SetSpawn(PlayerCraftPosition.PlayerPosition1, new PlayerCraftSpawn(PlayerCraftType.Cyclone, new iVector2(300, 520)));
            PlayerCraftSpawnsList.Spawns.Add(spawns2);

            // Called only after both player spawn entries are in the list.
            PlayerCraftSpawnsList.UpdateCache();


            // enemy
            EnemySpawns = new EnemySpawns();
            EnemySpawns.EnemyEvents.Add(
                new EnemySpawn()
                {
                    EnemyType = EnemyType.PracticeTarget,
                    StartPosition = new iVector2(500, 700),
                    Time = 0f
                }
            );
            EnemySpawns.EnemyEvents.Add(
                new EnemySpawn()
                {
                    EnemyType = EnemyType.PracticeTarget,
                    StartPosition = new iVector2(200, 300),
                    Time = 0f
                }
            );

            // Fencer i enters at time 10 + 5i, so the ten run from 10 to 55. The random start and
            // exit x values are drawn once, when the static constructor runs.
            for (int i = 0; i < 10; i++)
            {
                // Both x values come from RandomNumber in the 500 to 800 range, with start at y
                // 700 and exit at y -100.
                int exitX = RandomNumber.GetRandomNumber(500, 800);
                int startX = RandomNumber.GetRandomNumber(500, 800);
                EnemySpawns.EnemyEvents.Add(
                    new EnemySpawn()
                    {
                        EnemyType = EnemyType.Fencer,
                        StartPosition = new iVector2(startX, 700),

                        Target = new PlayerCraftTarget()
                        {
                            PlayerCraftPosition = PlayerCraftPosition.PlayerPosition1,
                            FireSpread = new List<FireSpread>()
                            {
                                new FireSpread()
                                {
                                    // The three spreads aim at -3, 0 and 3 degrees, with each
                                    // shot's left and right bounds equal.
                                    LeftDegrees = -3.0f,
                                    RightDegrees = -3.0f
                                },
                                new FireSpread()
                                {
                                    LeftDegrees = 0.0f,
                                    RightDegrees = 0.0f
                                },
                                new FireSpread()
                                {
                                    LeftDegrees = 3.0f,
                                    RightDegrees = 3.0f
                                }
                            }
                        },

                        Time = 10 + i * 5,

                        Waypoints = new List<Waypoint>()
                        {
                            new Waypoint()
                            {
                                Position = new iVector2(exitX, -100)
                            }
                        }
                    }
                );
            }
        }

        public static PlayerCraftSpawnsList PlayerCraftSpawnsList { get; set; }

        public static EnemySpawns EnemySpawns { get; set; }
    }
}
