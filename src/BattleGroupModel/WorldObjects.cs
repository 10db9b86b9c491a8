/*
 * Tracks the live objects of one battle (player crafts, enemy crafts, enemy missiles and player
 * projectiles) in public lists, plus the world scroll movement and the current phase and time. The
 * constructor wires each add/remove EventManager to a handler that appends to or removes from its
 * list, so objects join and leave the lists through those events. Init must run before spawning or
 * any factory use: it builds the factories, spawns up to two player ships and stores the
 * enemy-spawn and next-phase callbacks. Each frame Update records phase and time, updates copies
 * of every list, then advances the world movement blend timer. Range queries, bounds checks, mass
 * kill, EMP and decoy helpers read these lists, and weapon-fire, powerup and audio events go out
 * to registered delegates.
 */
using BattleGroupModel;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Carries a weapon's target coordinates and weapon id to listeners added with
/// AddSendWeaponFireLisetner.
/// </summary>
public delegate void SendWeaponFire(int x, int y, int weaponID);
/// <summary>
/// Raised through the PowerupActivated method to every listener added with
/// AddPowerupActivatedListener.
/// </summary>
public delegate void PowerupActivated(bool activated, IPlayerWeapon weapon, SpecialAbility ability);
public delegate void PlayAudioEvent(PlayAudioType playAudioType);

namespace BattleGroupModel
{
    /// <summary>
    /// Contains all the objects neccessary for the battle gorup game
    /// </summary>
    public class WorldObjects
    {
        /// <summary>
        /// The factories stay null until Init, so the EnemyMissileFactory and EnemyFactory
        /// properties return null before then.
        /// </summary>
        EnemyMissileFactory missileFactory;
        PlayerCraftFactory playerCraftFactory;
        PlayerProjectileFactory playerProjectileFactory;
        EnemyFactory enemyFactory;

        /// <summary>
        /// Supplies the spawn entries for the player ships and answers the transition, disabled and
        /// position queries keyed by Phase and PhaseTime.
        /// </summary>
        PlayerCraftSpawnsList playerCraftSpawns;
        /// <summary>
        /// Both callbacks may be null; SpawnEnemy and TriggerNextPhase check for that before
        /// calling them.
        /// </summary>
        SpawnEnemyDelegate spawnEnemy;
        TriggerNextPhaseDelegate nextPhase;

        /// <summary>
        /// Target of the world movement blend; WorldMovement returns null while this is null.
        /// </summary>
        iVector2 wantedWorldMovement;
        /// <summary>
        /// Start point of the blend, captured by SetWorldMovement from the movement in effect at
        /// the moment of the change.
        /// </summary>
        iVector2 lastWorldMovement;
        /// <summary>
        /// Seconds since the last SetWorldMovement; it only grows in UpdateWorldMovement, and
        /// WorldMovement stops blending once it passes 4.
        /// </summary>
        float timeSinceWorldMovementSet;
        
        /// <summary>
        /// A counter rather than a flag, so overlapping activations nest: two activations followed
        /// by one deactivation still leave the ability active.
        /// </summary>
        int submarineSurfacedActivateCount;

        /// <summary>
        /// Listeners run in the order they were added; this class only ever adds to these lists.
        /// </summary>
        List<SendWeaponFire> WeaponFireListeners = new List<SendWeaponFire>();
        List<PowerupActivated> PowerupActivatedListeners = new List<PowerupActivated>();
        List<PlayAudioEvent> PlayAudioListeners = new List<PlayAudioEvent>();

        /// <summary>
        /// While true, Send_FireWeapon passes nothing on; Network_FireWeapon sets it around its
        /// FireAtPosition calls, so a send raised during them does not reach the listeners.
        /// </summary>
        bool ignoreFireMessages = false;

        /// <summary>
        /// The list handlers registered in SetupEvents read the list properties when they are
        /// invoked, so creating the lists afterwards still works as long as nothing fires in
        /// between.
        /// </summary>
        public WorldObjects()
        {
            this.SetupEvents();

            this.PlayerCrafts = new List<IPlayerCraft>();
            this.EnemyCrafts = new List<IEnemyCraft>();
            this.PlayerProjectiles = new List<IPlayerProjectile>();
            this.EnemyMissiles = new List<EnemyMissile>();
        }

        /// <summary>
        /// The setters can swap a list; the event handlers pick up the new list because they read
        /// the property on every invoke.
        /// </summary>
        public IList<IPlayerCraft> PlayerCrafts { get; set; }
        public IList<IEnemyCraft> EnemyCrafts { get; set; }
        public List<EnemyMissile> EnemyMissiles { get; set; }
        public IList<IPlayerProjectile> PlayerProjectiles { get; set; }
        /// <summary>
        /// Null until Init stores the list it was given.
        /// </summary>
        public IList<PlayerCraftData> PlayerCraftData { get; private set; }

        /// <summary>
        /// Filled only by DoSpawn and cleared by Respawn; GetCraft reads it, while GetPrimaryShip
        /// and GetSecondaryShip scan the PlayerCrafts list instead.
        /// </summary>
        Dictionary<PlayerCraftPosition, IPlayerCraft> playerCraftByPosition = new Dictionary<PlayerCraftPosition, IPlayerCraft>();

        public IEnemyMissileFatory EnemyMissileFactory { get { return this.missileFactory; } }
        public IEnemyFactory EnemyFactory { get { return this.enemyFactory; } }
        /// <summary>
        /// Only the IGameObject overload of IsOutOfBounds checks this; the position/velocity
        /// overload ignores it.
        /// </summary>
        public bool IngoreOutOfBounds { get; set; }
        public bool IsProcedural { get; set; }

        public EventManager<EnemyCraft> EnemyAddedListener { get; private set; }
        public EventManager<EnemyCraft> EnemyRemovedListener { get; private set; }

        public EventManager<EnemyMissile> EnemyMissileAddedListener { get; private set; }
        public EventManager<EnemyMissile> EnemyMissileRemovedListener { get; private set; }

        public EventManager<PlayerCraft> PlayerCraftAddedListener { get; private set; }
        public EventManager<PlayerCraft> PlayerCraftRemovedListener { get; private set; }

        public EventManager<PlayerProjectile> PlayerProjectileAddedListener { get; private set; }
        public EventManager<PlayerProjectile> PlayerProjectileRemovedListener { get; private set; }

        /// <summary>
        /// WorldTime accumulates every deltaTime passed to Update; PhaseTime is recomputed from it
        /// each frame.
        /// </summary>
        public float WorldTime { get; set; }
        public int Phase { get; set; }
        public float PhaseTime { get; set; }

        /// <summary>
        /// A stopped static game world takes priority and yields the default water speed, even
        /// before Init. Otherwise the value blends linearly from lastWorldMovement to
        /// wantedWorldMovement over 4 seconds. Example: last (0,0), wanted (100,0), 1 second
        /// elapsed gives (100,0) * 0.25 + (0,0) = (25,0).
        /// </summary>
        public iVector2 WorldMovement
        {
            get
            {
                if (GameWorldView.GameWorldStatic != null && GameWorldView.GameWorldStatic.Stopped)
                {
                    return new iVector2(GameWorldView.DEFAULT_WATER_MOVEMENT_SPEED, 0); //no movement, but need some movement for Tentacles (we do this for BLT) 
                }

                if (this.wantedWorldMovement == null) return null;

                // At exactly 4 seconds the formula below already gives factor 1, the wanted value,
                // so the blend has no jump.
                if (this.timeSinceWorldMovementSet > 4f)
                {
                    return this.wantedWorldMovement;
                }

                return (this.wantedWorldMovement - this.lastWorldMovement) * (this.timeSinceWorldMovementSet / 4f) + this.lastWorldMovement;
            }
        }

        public bool MissilesRemaining
        {
            get
            {
                // Only missiles whose LifeTime is below 5 count here, unlike
                // MissilesRemainingLastPhase, which counts every missile.
                return this.EnemyMissiles.Where(x => x.LifeTime < 5f).Count() > 0;
            }
        }

        public bool MissilesRemainingLastPhase
        {
            get {
                // True while any missile exists or any Spirit enemy remains, whatever the
                // missile's LifeTime.
                return this.EnemyMissiles.Count > 0 || this.EnemyCrafts.Where(x => x.EnemyType == EnemyType.Spirit).Count() > 0; 
            }
        }

        /// <summary>
        /// Caps read by MaximumMissilesReached; a cap of 0 means no limit.
        /// </summary>
        public int MaximumMissilesOneShip { get; set; }
        public int MaximumMissilesTwoShip { get; set; }

        public bool SubmarinesSurfaceLongerActivated { get { return this.submarineSurfacedActivateCount > 0; } }



        /// <summary>
        /// The ability stays active while any activation has not yet been matched by a
        /// deactivation.
        /// </summary>
        public void SetSubmarineSurfaceActivated(bool activated)
        {
            if (activated)
            {
                this.submarineSurfacedActivateCount++;
            }
            else
            {
                this.submarineSurfacedActivateCount--;
            }
        }

        /// <summary>
        /// The order matters: movement is set first so WorldMovement is not null, the projectile
        /// factory exists before the craft factory that takes it, and playerCraftSpawns is stored
        /// before SpawnPlayerCrafts reads it.
        /// </summary>
        public void Init(PlayerCraftSpawnsList playerCraftSpawns, List<EnemyCraftData> enemyData, List<PlayerCraftData> playerCraftData, List<PlayerWeaponData> playerWeaponData, SpawnEnemyDelegate spawnEnemy, TriggerNextPhaseDelegate nextPhase, iVector2 initialWorldMovement)
        {
            this.wantedWorldMovement = initialWorldMovement;
            this.lastWorldMovement = initialWorldMovement;

            this.missileFactory = new EnemyMissileFactory();
            this.playerProjectileFactory = new PlayerProjectileFactory();
            this.playerCraftFactory = new PlayerCraftFactory(this.playerProjectileFactory, playerCraftData, playerWeaponData);
            this.playerCraftSpawns = playerCraftSpawns;

            this.SpawnPlayerCrafts();

            this.enemyFactory = new EnemyFactory(enemyData);

            this.spawnEnemy = spawnEnemy;
            this.nextPhase = nextPhase;

            this.PlayerCraftData = playerCraftData;
        }

        /// <summary>
        /// Kills every craft held in the position map, then empties the map before spawning again.
        /// </summary>
        public void Respawn()
        {
            foreach (KeyValuePair<PlayerCraftPosition, IPlayerCraft> kvp in this.playerCraftByPosition)
            {
                kvp.Value.Kill();
            }

            // Needed because DoSpawn uses Dictionary.Add, which throws ArgumentException for a
            // position that is already mapped.
            this.playerCraftByPosition.Clear();
            this.SpawnPlayerCrafts();
        }

        /// <summary>
        /// Creates the eight managers and registers one handler on each that keeps the matching
        /// public list in step.
        /// </summary>
        private void SetupEvents()
        {
            this.EnemyAddedListener = new EventManager<EnemyCraft>();
            this.EnemyRemovedListener = new EventManager<EnemyCraft>();

            this.EnemyMissileAddedListener = new EventManager<EnemyMissile>();
            this.EnemyMissileRemovedListener = new EventManager<EnemyMissile>();

            this.PlayerCraftAddedListener = new EventManager<PlayerCraft>();
            this.PlayerCraftRemovedListener = new EventManager<PlayerCraft>();

            this.PlayerProjectileAddedListener = new EventManager<PlayerProjectile>();
            this.PlayerProjectileRemovedListener = new EventManager<PlayerProjectile>();

            // GameObjectKilled invokes the Removed managers, so a killed object leaves its list
            // through these handlers.
            this.EnemyAddedListener.Add(delegate(EnemyCraft x) { this.EnemyCrafts.Add(x); });
            this.EnemyRemovedListener.Add(delegate(EnemyCraft x) { this.EnemyCrafts.Remove(x); });

            this.EnemyMissileAddedListener.Add(delegate(EnemyMissile x) { this.EnemyMissiles.Add(x); });
            this.EnemyMissileRemovedListener.Add(delegate(EnemyMissile x) { this.EnemyMissiles.Remove(x); });

            this.PlayerCraftAddedListener.Add(delegate(PlayerCraft x) { this.PlayerCrafts.Add(x); });
            this.PlayerCraftRemovedListener.Add(delegate(PlayerCraft x) { this.PlayerCrafts.Remove(x); });

            this.PlayerProjectileAddedListener.Add(delegate(PlayerProjectile x) { this.PlayerProjectiles.Add(x); });
            this.PlayerProjectileRemovedListener.Add(delegate(PlayerProjectile x) { this.PlayerProjectiles.Remove(x); });
        }

        /// <summary>
        /// Phase and times are set before any object updates, so those updates see this frame's
        /// PhaseTime. Example: WorldTime 10 plus delta 0.5 gives 10.5; with phaseStartTime 8,
        /// PhaseTime is 2.5.
        /// </summary>
        public void Update(float deltaTime, float phaseStartTime, int phase)
        {
            this.Phase = phase;
            this.WorldTime += deltaTime;
            this.PhaseTime = this.WorldTime - phaseStartTime;

            // Update all missiles
            List<EnemyMissile> missiles = new List<EnemyMissile>(this.EnemyMissiles); //need another list here since we might delete objects from the list in update
            foreach (EnemyMissile e in missiles)
            {
                if (e == null) continue;

                e.Update(deltaTime);
            }

            // Update all crafts
            List<IPlayerCraft> playerCrafts = new List<IPlayerCraft>(this.PlayerCrafts);
            foreach (IPlayerCraft p in playerCrafts)
            {
                // Other IPlayerCraft implementations in the list are left out of the per-frame
                // update.
                if (p is PlayerCraft == false) continue;

                (p as PlayerCraft).Update(deltaTime);
            }

            // Copied for the same reason as the missiles: an update may remove crafts from the
            // live list.
            List<IEnemyCraft> enemyCrafts = new List<IEnemyCraft>(this.EnemyCrafts);
            foreach (IEnemyCraft e in enemyCrafts)
            {
                if (e as EnemyCraft == null) continue;
                (e as EnemyCraft).Update(deltaTime);
            }

            //and all their projectile too!
            List<IPlayerProjectile> playerProjectiles = new List<IPlayerProjectile>(this.PlayerProjectiles);
            foreach (IPlayerProjectile p in playerProjectiles)
            {
                if (!(p is PlayerProjectile)) continue;

                (p as PlayerProjectile).Update(deltaTime);
            }

            // The blend timer moves last, so object updates in this frame read WorldMovement at
            // the previous frame's time.
            this.UpdateWorldMovement(deltaTime);
        }

        /// <summary>
        /// Updates and interpolates the world speed
        /// </summary>
        /// <param name="deltaTime"></param>
        void UpdateWorldMovement(float deltaTime)
        {
            // Only the timer advances here; the blended value itself is computed on each read of
            // WorldMovement.
            this.timeSinceWorldMovementSet += deltaTime;
        }

        // BATTLEGROUP
        void SpawnPlayerCrafts()
        {
            // 1. gets the positions
            Vector2 primaryPosition = ShipPosition.GetPosition(ShipPositionType.MiddleLeft, true);
            // Both ships use the MiddleLeft slot; the boolean argument selects the primary or the
            // secondary variant.
            Vector2 secondaryPosition = ShipPosition.GetPosition(ShipPositionType.MiddleLeft, false);
            // Only the first spawn entry is used, giving PlayerPosition1 to the primary ship and
            // PlayerPosition2 to the secondary, each with its own unlocked abilities.
            this.DoSpawn(this.playerCraftSpawns.Spawns[0].PlayerPosition1, PlayerCraftPosition.PlayerPosition1, primaryPosition, this.playerCraftSpawns.PrimaryShipAbility1Unlocked,  this.playerCraftSpawns.PrimaryShipAbility2Unlocked);
            this.DoSpawn(this.playerCraftSpawns.Spawns[0].PlayerPosition2, PlayerCraftPosition.PlayerPosition2, secondaryPosition, this.playerCraftSpawns.SecondaryShipAbility1Unlocked, this.playerCraftSpawns.SecondaryShipAbility2Unlocked);
        }

        void DoSpawn(PlayerCraftSpawn spawn, PlayerCraftPosition craftPos, Vector2 position, bool ability1Unlocked, bool ability2Unlocked)
        {
            // A missing spawn or PlayerCraftType.None leaves that position empty, so GetCraft returns
            // null for it.
            if (spawn == null || spawn.CraftType == PlayerCraftType.None) return;
            
            // The factory receives this world, so the craft it builds can reach the shared lists
            // and events.
            IPlayerCraft craft = this.playerCraftFactory.CreateObject(this, spawn, craftPos, position, ability1Unlocked, ability2Unlocked);
            // Throws for a position already in the map; Respawn clears the map first for that
            // reason.
            this.playerCraftByPosition.Add(craftPos, craft);
        }

        /// <summary>
        /// Dead crafts are skipped, and the distance test is left to each craft's IsWithinRange.
        /// </summary>
        public List<IPlayerCraft> GetPlayerCraftsNear(Vector2 position, float range)
        {
            List<IPlayerCraft> crafts = new List<IPlayerCraft>();

            foreach (IPlayerCraft c in this.PlayerCrafts)
            {
                if (c.IsDead)
                {
                    continue;
                }
                if (!c.IsWithinRange(position, range))
                {
                    continue;
                }
                crafts.Add(c);
            }

            return crafts;
        }

        /// <summary>
        /// Crafts are added before missiles, so the returned list keeps that order.
        /// </summary>
        public List<IEnemy> GetEnemiesNear(Vector2 position, float range)
        {
            List<IEnemy> enemies = new List<IEnemy>();
            GetEnemyCraftNear(position, range, enemies);
            GetEnemyMissilesNear(position, range, enemies);
            return enemies;
        }

        public List<IEnemy> GetEnemyCraftNear(Vector2 position, float range)
        {
            List<IEnemy> enemies = new List<IEnemy>();
            GetEnemyCraftNear(position, range, enemies);
            return enemies;
        }

        public List<IEnemy> GetEnemyMissilesNear(Vector2 position, float range)
        {
            List<IEnemy> missiles = new List<IEnemy>();
            GetEnemyMissilesNear(position, range, missiles);
            return missiles;
        }

        /// <summary>
        /// A missile matches when its distance is at most range plus its DamageRadius. Example:
        /// range 100, radius 20, distance 115 gives 115 ≤ 120, so it is included.
        /// </summary>
        void GetEnemyMissilesNear(Vector2 position, float range, List<IEnemy> list)
        {
            foreach (EnemyMissile e in this.EnemyMissiles)
            {
                float dist = (e.Position - position).Magnitude();
                if (dist > range + e.DamageRadius)
                {
                    continue;
                }
                list.Add(e);
            }
        }

        void GetEnemyCraftNear(Vector2 position, float range, List<IEnemy> list)
        {
            foreach (IEnemyCraft e in this.EnemyCrafts)
            {
                EnemyCraft enemyCraft = (EnemyCraft)e;
                // The boss launchers never appear in these results, whatever their distance.
                if (enemyCraft.EnemyType == EnemyType.EnemyBossMissileLauncher || enemyCraft.EnemyType == EnemyType.EnemyBossTorpedoLauncher)
                {
                    continue;
                }
                Vector2 measuredPosition = enemyCraft.Position;
                //Here is a special plane offset hack
                if (enemyCraft.EnemyType == EnemyType.TyphoonClass || enemyCraft.EnemyType == EnemyType.TyphoonSingle)
                {
                    // Typhoon types are measured 200 units to the right of their position.
                    // Example: a Typhoon at (0,0) tested from (200,0) gives distance 0.
                    measuredPosition += new Vector2(200, 0);
                }
                float dist = (measuredPosition - position).Magnitude();
                if (dist > range + enemyCraft.DamageRadius)
                {
                    continue;
                }
                list.Add(enemyCraft);
            }
        }

        /// <summary>
        /// Gets the length of time for the transition back to the player craft position
        /// </summary>
        /// <returns></returns>
        public float GetTransitionTime()
        {
            // Delegated to the spawn list with the current Phase and PhaseTime.
            return this.playerCraftSpawns.GetTransitionTime(this.Phase, this.PhaseTime);
        }

        /// <summary>
        /// Gets the position with the interpolation towards the original position, or null if
        /// the craft is not in that phase yet
        /// </summary>
        /// <param name="playerCraftPosition"></param>
        /// <param name="normalizedTime"></param>
        /// <returns></returns>
        public Vector2? GetTransition(PlayerCraftPosition playerCraftPosition, ref float normalizedTime)
        {
            // The lookup goes through the position map, so a position that was never spawned
            // yields null, as does a dead or disabled craft.
            IPlayerCraft craft = this.GetCraft(playerCraftPosition);
            if (craft == null || craft.IsDead || craft.Disabled)
            {
                return null;
            }

            return this.playerCraftSpawns.GetTransition(this.Phase, this.PhaseTime, playerCraftPosition, ref normalizedTime);
        }

        /// <summary>
        /// Gets the position of the player craft, or default position
        /// </summary>
        /// <param name="playerCraftPosition"></param>
        /// <returns></returns>
        public Vector2? GetPosition(PlayerCraftPosition playerCraftPosition)
        {
            // PlayerPosition2 uses the secondary ship while it is alive and otherwise falls back
            // to the primary. Every other position gets the primary's position, and the result is
            // null when no matching ship is alive.
            IPlayerCraft primaryShip = GetPrimaryShip();
            IPlayerCraft secondaryShip = GetSecondaryShip();

            if (playerCraftPosition == PlayerCraftPosition.PlayerPosition2)
            {
                if (secondaryShip != null && !secondaryShip.IsDead) return secondaryShip.Position;
            }

            if (primaryShip != null && !primaryShip.IsDead) return primaryShip.Position;

            return null;
        }

        /// <summary>
        /// Returns true if the player craft is disabled, and needs to be waited on
        /// </summary>
        /// <param name="playerCraftPosition"></param>
        /// <returns></returns>
        public bool IsDisabled(PlayerCraftPosition playerCraftPosition)
        {
            // Decided by the spawn schedule for the current phase and time, not by the craft's own
            // state.
            return this.playerCraftSpawns.IsDisabled(this.Phase, this.PhaseTime, playerCraftPosition);
        }

        /// <summary>
        /// Returns null for a position DoSpawn skipped or that has not been spawned since the last
        /// Respawn.
        /// </summary>
        IPlayerCraft GetCraft(PlayerCraftPosition playerCraftPosition)
        {
            if (!this.playerCraftByPosition.ContainsKey(playerCraftPosition)) return null;

            return this.playerCraftByPosition[playerCraftPosition];
        }

        /// <summary>
        /// Returns the position of the first craft in PlayerCrafts at FriendPosition1, or null when
        /// there is none.
        /// </summary>
        Vector2? GetFriendPosition()
        {
            foreach (IPlayerCraft craft in this.PlayerCrafts)
            {
                if (craft.PlayerCraftPosition != PlayerCraftPosition.FriendPosition1) continue;

                return craft.Position;
            }

            return null;
        }

        /// <summary>
        /// Always asks the spawn list for phase 0 at time 0, that is, the starting layout.
        /// </summary>
        public Vector2? GetOriginalPosition(PlayerCraftPosition playerCraftPosition)
        {
            return this.playerCraftSpawns.GetPosition(0, 0, playerCraftPosition);
        }

        /// <summary>
        /// An explicit waypoint Position wins; otherwise the waypoint's craft position is resolved
        /// through the live ships, with the same fallback as GetPosition.
        /// </summary>
        public Vector2? GetPosition(Waypoint currentWaypoint)
        {
            if (currentWaypoint == null)
            {
                return null;
            }

            //if position is not null override the playercraftposition
            if (currentWaypoint.Position != null)
            {
                return (Vector2)currentWaypoint.Position;
            }

            if (currentWaypoint.PlayerCraftPosition == PlayerCraftPosition.None)
            {
                return null;
            }

            return this.GetPosition(currentWaypoint.PlayerCraftPosition);
        }

        /// <summary>
        /// Sends the object to the Removed manager for its type, whose handler drops it from the
        /// matching list; other types are ignored.
        /// </summary>
        public void GameObjectKilled(IGameObject gameObject)
        {
            switch (gameObject.GameObjectType)
            {
                case GameObjectType.Enemy: this.EnemyRemovedListener.Invoke(gameObject as EnemyCraft); break;
                case GameObjectType.EnemyMissile: this.EnemyMissileRemovedListener.Invoke(gameObject as EnemyMissile); break;
                case GameObjectType.PlayerCraft: this.PlayerCraftRemovedListener.Invoke(gameObject as PlayerCraft); break;
                case GameObjectType.PlayerProjectile: this.PlayerProjectileRemovedListener.Invoke(gameObject as PlayerProjectile); break;
            }
        }

        /// <summary>
        /// Only MovingObject instances are tested; every other object counts as in bounds.
        /// </summary>
        public bool IsOutOfBounds(IGameObject gameObject)
        {
            if (this.IngoreOutOfBounds)
            {
                return false;
            }

            var movingObject = gameObject as MovingObject;
            if (movingObject != null)
            {
                return IsOutOfBounds(movingObject.Position, movingObject.Velocity, movingObject.BoundSize);
            }

            return false;
        }

        /// <summary>
        /// Returns false while WorldMovement is null. The bounds are the 960x640 view plus a 300
        /// margin, so half-sizes 630 and 470. An object is out only when past an edge and still
        /// moving outward. Example: x = -700 with velocity.X = -5 is out, while velocity.X = +5 is
        /// not, so it can return.
        /// </summary>
        public bool IsOutOfBounds(Vector2 position, Vector2 velocity, float boundSize)
        {
            if (this.WorldMovement == null)
            {
                return false;
            }

            Vector2 viewSize = new Vector2(960, 640);
            Vector2 renderSize = viewSize + new Vector2(300, 300);

            Vector2 renderOffset = renderSize * 0.5f;

            if (position.X < -renderOffset.X && velocity.X < 0) return true;
            if (position.Y < -renderOffset.Y && velocity.Y < 0) return true;
            if (position.X > renderOffset.X && velocity.X > 0) return true;
            if (position.Y > renderOffset.Y && velocity.Y > 0) return true;

            return false;
        }

        /// <summary>
        /// Uses the bare 960x640 view with no margin and no velocity, and ignores
        /// IngoreOutOfBounds: out beyond ±480 horizontally or ±320 vertically, and a point exactly
        /// on an edge counts as on screen.
        /// </summary>
        public bool IsOffScreen(IGameObject gameObject)
        {
            Vector2 viewSize = new Vector2(960, 640);
            Vector2 renderSize = viewSize;
            Vector2 renderOffset = renderSize * 0.5f;
            Vector2 position = gameObject.Position;
            return position.X < -renderOffset.X || position.Y < -renderOffset.Y || position.X > renderOffset.X || position.Y > renderOffset.Y;
        }

        public bool IsValidPlayerFireLoction(Vector2 position, IPlayerWeaponData weaponData, IPlayerCraft launcher)
        {
            return true;
        }

        public bool MaximumMissilesReached
        {
            get
            {
                // Exactly two player crafts selects the two-ship cap; any other count uses the
                // one-ship cap. Example: two ships, cap 6, six missiles gives true; a cap of 0
                // always gives false.
                int max = (PlayerCrafts.Count() == 2) ? this.MaximumMissilesTwoShip : this.MaximumMissilesOneShip;
                return max != 0 && EnemyMissiles.Count() >= max;
            }
        }

        public EnemyCraftData GetData(EnemyType type)
        {
            return this.enemyFactory.GetData(type);
        }

        /// <summary>
        /// Every enemy craft and missile takes 1 damage. With killAll false, only those brought to
        /// 0 hit points are killed, so tougher ones survive damaged. Buildings are always killed,
        /// whatever killAll is.
        /// </summary>
        public void KillAllEnemiesAndEnemyMissiles(bool killAll)
        {
            List<IEnemyCraft> enemyCrafts = new List<IEnemyCraft>(this.EnemyCrafts); //killing will trigger event wanting to remove object from List that we iterate, so copy
            foreach (IEnemyCraft enemyCraft in enemyCrafts)
            {
                enemyCraft.Damage(1, null);
                if (killAll || enemyCraft.HitPoints <= 0)
                {
                    enemyCraft.Kill();
                }
            }

            List<EnemyMissile> missiles = new List<EnemyMissile>(this.EnemyMissiles);
            foreach (EnemyMissile enemyMissile in missiles)
            {
                enemyMissile.Damage(1, null);
                if (killAll || enemyMissile.HitPoints <= 0)
                {
                    enemyMissile.Kill();
                }
            }

            // Buildings are found through Unity's scene search rather than the tracked lists.
            List<Building> buildings = new List<Building>(GameObject.FindObjectsOfType<Building>());
            foreach (Building b in buildings)
            {
                b.Kill();
            }
        }

        /// <summary>
        /// Returns the total number of enemy crafts and missiles present when the call starts,
        /// since each one is hit exactly once.
        /// </summary>
        public int EMPEnemyMissiles()
        {
            int numEMPDthings = 0;
            List<IEnemyCraft> enemyCrafts = new List<IEnemyCraft>(this.EnemyCrafts); //killing will trigger event wanting to remove object from List that we iterate, so copy
            foreach (IEnemyCraft enemyCraft in enemyCrafts)
            {
                enemyCraft.HitByEMP();
                numEMPDthings++;
            }

            List<EnemyMissile> missiles = new List<EnemyMissile>(this.EnemyMissiles);
            foreach (EnemyMissile enemyMissile in missiles)
            {
                enemyMissile.HitByEMP();
                numEMPDthings++;
            }

            return numEMPDthings;

        }

        /// <summary>
        /// The weapon id is checked against both slots of every craft, so each matching slot fires
        /// at the same point.
        /// </summary>
        public void Network_FireWeapon(int x, int y, int weaponID)
        {
            this.ignoreFireMessages = true;
            foreach (IPlayerCraft craft in this.PlayerCrafts)
            {
                if (craft.Weapon1.WeaponID == weaponID)
                {
                    craft.Weapon1.FireAtPosition(new Vector2(x, y));
                }
                if (craft.Weapon2.WeaponID == weaponID)
                {
                    craft.Weapon2.FireAtPosition(new Vector2(x, y));
                }
            }

            this.ignoreFireMessages = false;
        }

        public void Send_FireWeapon(int x, int y, int weaponID)
        {
            if (this.ignoreFireMessages) return;

            foreach (SendWeaponFire del in this.WeaponFireListeners)
            {
                del.Invoke(x, y, weaponID);
            }
        }

        public void AddSendWeaponFireLisetner(SendWeaponFire listener)
        {
            this.WeaponFireListeners.Add(listener);
        }

        public void AddPowerupActivatedListener(PowerupActivated listener)
        {
            this.PowerupActivatedListeners.Add(listener);
        }

        public void AddPlayAudioListener(PlayAudioEvent listener)
        {
            this.PlayAudioListeners.Add(listener);
        }

        /// <summary>
        /// Scans the PlayerCrafts list rather than the position map and may return a dead craft;
        /// callers such as GetPosition check IsDead themselves.
        /// </summary>
        public IPlayerCraft GetPrimaryShip()
        {
            if (this.PlayerCrafts.Count == 0) return null;

            foreach (IPlayerCraft o in PlayerCrafts)
            {
                if (o.PlayerCraftPosition == PlayerCraftPosition.PlayerPosition1)
                {
                    return o;
                }
            }
            return null;
        }

        public IPlayerCraft GetSecondaryShip()
        {
            if (this.PlayerCrafts.Count == 0) return null;

            foreach (IPlayerCraft o in this.PlayerCrafts)
            {
                if (o.PlayerCraftPosition == PlayerCraftPosition.PlayerPosition2)
                {
                    return o;
                }
            }

            return null;
        }

        public void SetWorldMovement(iVector2 movement)
        {
            // The current movement (the new one when there is none) becomes the blend start
            // point, and resetting the timer starts a new 4-second interpolation from it.
            this.lastWorldMovement = this.WorldMovement ?? movement;
            this.wantedWorldMovement = movement;
            this.timeSinceWorldMovementSet = 0;
        }

        /// <summary>
        /// Returns null when Init received no spawn callback.
        /// </summary>
        public IEnemy SpawnEnemy(EnemySpawn spawn)
        {
            if (this.spawnEnemy == null)
            {
                return null;
            }
            return this.spawnEnemy(spawn);
        }

        public void TriggerNextPhase()
        {
            if (this.nextPhase == null)
            {
                return;
            }
            this.nextPhase();
        }

        /// <summary>
        /// Returns the number of enemies that still need to die before the level phase moves on. 
        /// this will never count, EnemyMissileSpawner, Mines, because they stick around for the end phases
        /// Dumb! but ok for this level.
        /// </summary>
        public int GetNumRealEnemiesRemaining()
        {
            // Crafts without data, with IgnoreForEndOfPhase set, or of the Spirit type are not
            // counted.
            if (this.EnemyCrafts == null) return 0;

            int count = 0;
            foreach (IEnemyCraft enemy in this.EnemyCrafts)
            {
                EnemyCraft craft = (EnemyCraft)enemy;
                if (craft == null || craft.EnemyData == null) continue; //what, no data?
                EnemyCraftData data = (EnemyCraftData)craft.EnemyData;
                if (data.IgnoreForEndOfPhase) continue; //end of level stuff like mines

                //if its a spirit do not count it, we want to kill it, but we don't need them to beat the level.
                if (craft.EnemyType == EnemyType.Spirit) continue;

                count++;
            }
            return count;
        }

        /// <summary>
        /// Forces every current missile out without dealing damage, unlike
        /// KillAllEnemiesAndEnemyMissiles.
        /// </summary>
        public void DestroyAllMissilesInFlight()
        {
            List<EnemyMissile> missiles = new List<EnemyMissile>(this.EnemyMissiles);
            foreach (EnemyMissile e in missiles)
            {
                if (e == null) continue;

                e.ForceKillAndDoNoDamage();
            }
        }

        public void PowerupActivated(bool activated, IPlayerWeapon weapon, SpecialAbility ability)
        {
            foreach (PowerupActivated del in this.PowerupActivatedListeners)
            {
                del.Invoke(activated, weapon, ability);
            }
        }
        /// <summary>
        /// Counts every missile plus crafts other than spawners and boss launchers. Example: 25
        /// crafts including one spawner and 6 missiles gives 24 + 6 = 30, which meets MaxEnemies.
        /// </summary>
        public int NumEnemies
        {
            get {
                int numEnemies = 0;
                foreach (IEnemyCraft enemyCraft in this.EnemyCrafts)
                {
                    EnemyCraft craft = enemyCraft as EnemyCraft;
                    if (craft == null || craft.EnemyType == EnemyType.EnemyCraftSpawner || craft.EnemyType == EnemyType.EnemyBossMissileLauncher || craft.EnemyType == EnemyType.EnemyBossTorpedoLauncher) continue;
                    numEnemies += 1;
                }

                return this.EnemyMissiles.Count + numEnemies;
            }
        }

        /// <summary>
        /// Counts only the Type209 enemy crafts in the live list.
        /// </summary>
        public int NumSubs
        {
            get { return this.EnemyCrafts.Where(x => x.EnemyType == EnemyType.Type209).Count(); }
        }

        public int MaxEnemies { get { return 30; } }
        public bool IsMaxEnemiesReached { get { return NumEnemies >= MaxEnemies; } }

        public void PlayAudio(PlayAudioType playAudioType)
        {
            foreach (PlayAudioEvent del in this.PlayAudioListeners)
            {
                del.Invoke(playAudioType);
            }
        }

        public Vector2 DecoyPosition { get; private set; } 
        public bool IsDecoyActivated { get { return this._decoyActivated; } }

        bool _decoyActivated;
        /// <summary>
        /// Retargets only the missiles present at this call; missiles added later are not touched
        /// here.
        /// </summary>
        public void DecoyActivated(Vector2 position)
        {
            this._decoyActivated = true;
            DecoyPosition = position;
            foreach (EnemyMissile e in this.EnemyMissiles)
            {
                e.UpdateTarget(position);
                e.TargettingDecoy = true;
            }
        }

        /// <summary>
        /// Restores the targets of the current missiles; DecoyPosition keeps its last value.
        /// </summary>
        public void DecoyDeactivated()
        {
            this._decoyActivated = false;
            foreach (EnemyMissile e in this.EnemyMissiles)
            {
                e.ResetTarget();
                e.TargettingDecoy = false;
            }
        }

        internal void AttackAirliner(bool attack)
        {
        }
    }
}
