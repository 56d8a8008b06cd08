// Components no game scene lists: each held in a scene of the test's own making, built as a scene file
// would hold it (a GameObject with its components, the inspector's values set before it wakes), and run on the engine stand-in.
using System;
using System.IO;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class ComponentTests : GameTest
{
    /// <summary>A scene object as a scene file holds it: components added and inspector values set while inactive, then woken.</summary>
    static GameObject Make(string name, Vector3 position, Action<GameObject> setUp, params Type[] components)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        go.transform.position = position;
        foreach (var t in components) go.AddComponent(t);
        setUp?.Invoke(go);
        go.SetActive(true);
        return go;
    }

    static Vector3 V(float x, float y, float z = 0) => new Vector3(x, y, z);
    static float Dist(Component c, Vector3 v) => Vector3.Distance(c.transform.position, v);
    static float Dist(GameObject g, Vector3 v) => Vector3.Distance(g.transform.position, v);

    static Camera MainCamera(Vector3 position)
    {
        var cam = new GameObject("Main Camera").AddComponent<Camera>();
        cam.tag = "MainCamera";
        cam.transform.position = position;
        return cam;
    }

    /// <summary>A steering agent with a trigger sensor child (NearSensor), as the demo scenes and the wingman prefab carry it.</summary>
    static GameObject Agent(string name, Vector3 position, string sensor, float sensorRadius, Action<GameObject> setUp, params Type[] parts)
    {
        return Make(name, position, go =>
        {
            go.AddComponent<CircleCollider2D>().radius = 0.5f;
            if (sensor != null)
            {
                var s = new GameObject(sensor);
                s.transform.SetParent(go.transform, false);
                var c = s.AddComponent<CircleCollider2D>();
                c.isTrigger = true;
                c.radius = sensorRadius;
                s.AddComponent<NearSensor>();
            }
            setUp?.Invoke(go);
        }, new[] { typeof(MovementAIRigidbody), typeof(SteeringBasics) }.Concat(parts).ToArray());
    }

    /// <summary>A prefab asset: out of the scene, copied by Instantiate and the pools.</summary>
    static GameObject Prefab(string name, Action<GameObject> setUp, params Type[] components) =>
        Prefabs.Build(name, go => { foreach (var t in components) go.AddComponent(t); setUp?.Invoke(go); });

    static T[] Live<T>(string name) where T : Component =>
        Object.FindObjectsOfType<T>().Where(c => c.gameObject.activeInHierarchy && c.gameObject.name.StartsWith(name)).ToArray();

    [Fact]
    public void StageDataIsFilledFromTheStageJsonAndFromItsAxcFile()
    {
        const string json = "{\"starRequired\":3,\"unlockLevel\":2,\"diffs\":[{\"mission\":{\"type\":1,\"value\":80},\"background\":2," +
            "\"firstReward\":{\"type\":1,\"value\":150},\"enemies\":[{\"id\":0,\"hp\":12,\"dam\":1,\"speed\":2}]," +
            "\"waves\":[{\"time\":1,\"warn\":true,\"lasers\":[\"0-1\"],\"planes\":[{\"time\":0.5,\"info\":0,\"item\":2,\"path\":\"Path1\"}]}]}]}";
        var stage = Resources.Load<StageData>("LevelData/Campaign/Campaign1");
        Assert.NotNull(stage);

        // The level update (Splash, its save folder made first) hands the stage JSON on: written as the .axc file and applied.
        Directory.CreateDirectory(GameConstants.SaveFilePath);
        stage.SaveCampaignFile(json);
        AssertStage(stage);
        string file = Path.Combine(GameConstants.SaveFilePath, "1.axc");
        Assert.True(File.Exists(file));
        Assert.DoesNotContain("Path1", File.ReadAllText(file));   // kept encoded

        // Next start: the stage asset reads its .axc file when it loads.
        Engine.Reset();
        AssertStage(Resources.Load<StageData>("LevelData/Campaign/Campaign1"));
        Assert.Empty(Engine.Exceptions);

        static void AssertStage(StageData s)
        {
            var diff = Assert.Single(s.diffs);
            var wave = Assert.Single(diff.waves);
            var plane = Assert.Single(wave.planes);
            Assert.Equal((3, 2, StageMissionType.KillPC, 80f, 2, CurrencyType.Diamond, 12f), (s.starRequired, s.unlockLevel, diff.mission.type,
                diff.mission.value, (int)diff.background, diff.firstReward.type, Assert.Single(diff.enemies).hp));
            Assert.Equal((true, "0-1", 0.5f, PowerUpType.Shield, "Path1"), (wave.warn, Assert.Single(wave.lasers), plane.time, plane.item, plane.path));
        }
    }

    [Fact]
    public void WingmanSteersTowardTheEnemy()
    {
        ToMenu(1800);
        Engine.Exceptions.Clear();
        PlayerProgress.AppliedPreItemSupport = 1;   // the support pre-item: PlayerController brings a wingman
        Engine.LoadScene("MainPlay");
        Player ai = null;
        Assert.True(Engine.RunUntil(() => (ai = Object.FindObjectsOfType<Player>().FirstOrDefault(p => p.tag == "AI")) != null, 300));
        Assert.True(ai.GetComponent<AIController>().enabled);
        // No enemy yet: it waits at its fallback point; then it makes for the spot below the nearest enemy in view.
        Assert.True(Engine.RunUntil(() => Dist(ai, V(-1.5f, -3.375f)) < 0.05f, 600));
        Func<Vector3?> aim = () => Object.FindObjectsOfType<EnemyAirplane>().Select(e => e.transform.position)
            .Where(e => e.y >= -2.5f && StageValidator.IsInCameraView(e)).OrderBy(e => (e - ai.transform.position).sqrMagnitude)
            .Select(e => (Vector3?)V(Mathf.Clamp(e.x, -2.5f, 2.5f), Mathf.Max((-4.5f + e.y) * 0.75f, -4.5f))).FirstOrDefault();
        Assert.True(Engine.RunUntil(() => aim() != null, 900));
        float before = Dist(ai, aim().Value);
        Engine.RunFrames(20);
        Assert.True(Dist(ai, aim().Value) < before - 0.3f);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SteeringUnitsSteerAsTheirNamesSay()
    {
        MainCamera(V(0, 0, -10));
        Random.InitState(5);
        // ArriveUnit comes to rest on its target, turned the way it flew.
        var arrive = Agent("Arrive", Vector3.zero, null, 0, go => go.GetComponent<ArriveUnit>().targetPosition = V(3, 2), typeof(ArriveUnit));
        // Flee (a part others call) pushes away from a pursuer inside panicDist and brakes to a stop outside it.
        var flee = Agent("Flee", V(0, 4), null, 0, null, typeof(Flee));
        // FollowPath under WallAvoidanceUnit runs the path to its end, then back.
        var walker = Agent("Walker", V(-3, -3), null, 0, go => go.GetComponent<WallAvoidanceUnit>().path =
            new LinePath(new[] { V(-3, -3), V(0, -3), V(3, -3) }),
            typeof(FollowPath), typeof(WallAvoidance), typeof(WallAvoidanceUnit));
        // Run backwards (pathDirection -1), it stops at the first point and turns back too.
        var backWalker = Agent("BackWalker", V(3, 4.5f), null, 0, go => { go.GetComponent<FollowPath>().pathDirection = -1f;
            go.GetComponent<WallAvoidanceUnit>().path = new LinePath(new[] { V(-3, 4.5f), V(0, 4.5f), V(3, 4.5f) }); },
            typeof(FollowPath), typeof(WallAvoidance), typeof(WallAvoidanceUnit));
        // Two FlockingUnits facing each other in each other's sensor draw together (cohesion) but keep apart (separation).
        var flockA = Agent("FlockA", V(-5, 1.5f), "Sensor", 4f, null, typeof(Wander2), typeof(Cohesion), typeof(Separation), typeof(VelocityMatch), typeof(FlockingUnit));
        var flockB = Agent("FlockB", V(-2, 1.5f), "Sensor", 4f, go => go.transform.rotation = Quaternion.Euler(0, 0, 180),
            typeof(Wander2), typeof(Cohesion), typeof(Separation), typeof(VelocityMatch), typeof(FlockingUnit));
        // A WanderAvoidUnit roams.
        var wanderer = Agent("Wanderer", V(4, 3), "ColAvoidSensor", 1.5f, null, typeof(Wander2), typeof(CollisionAvoidance), typeof(WanderAvoidUnit));
        Vector3 fleeFrom = V(0.5f, 4);
        var fleeing = flee.GetComponent<Flee>();
        var fleeSteer = flee.GetComponent<SteeringBasics>();
        Vector3 wanderStart = wanderer.transform.position, wanderHeading = Vector3.zero;
        float flockClosest = 3f, walkerFarthest = -3f, backWalkerFarthest = 3f;
        for (int i = 0; i < 300; i++)
        {
            fleeSteer.steer(fleeing.getSteering(fleeFrom));
            Engine.RunFrame();
            flockClosest = Mathf.Min(flockClosest, Dist(flockA, flockB.transform.position));
            walkerFarthest = Mathf.Max(walkerFarthest, walker.transform.position.x);
            backWalkerFarthest = Mathf.Min(backWalkerFarthest, backWalker.transform.position.x);
            if (i == 30) wanderHeading = wanderer.GetComponent<MovementAIRigidbody>().velocity;
        }
        Assert.True(Dist(arrive, V(3, 2)) < 0.05f);
        Assert.InRange(arrive.transform.eulerAngles.z, 28f, 40f);
        Assert.True(flee.transform.position.x < -2f);
        Assert.True(walkerFarthest > 2.9f && walker.transform.position.x < 2f);
        Assert.True(backWalkerFarthest < -2.9f && backWalker.transform.position.x > -2f);
        Assert.True(flockClosest < 2f && flockClosest > 0.4f);
        Assert.True(Dist(wanderer, wanderStart) > 1f);
        Assert.True(Vector3.Angle(wanderHeading, wanderer.GetComponent<MovementAIRigidbody>().velocity) > 5f);

        // Far from the pursuer, the fleeing agent brakes to rest.
        fleeFrom = V(50, 50);
        for (int i = 0; i < 60; i++) { fleeSteer.steer(fleeing.getSteering(fleeFrom)); Engine.RunFrame(); }
        Assert.True(flee.GetComponent<MovementAIRigidbody>().velocity.magnitude < 0.01f);

        // HideUnit runs to the far side of the obstacle the scene's ObstacleSpawner laid out, away from its pursuer.
        var rock = Make("Rock", V(100, 100), go => go.AddComponent<CircleCollider2D>());
        var obstacles = Make("ObstacleSpawner", Vector3.zero, go => { var sp = go.GetComponent<Spawner>(); sp.obj = rock.transform; sp.numberOfObjects = 1; }, typeof(Spawner));
        var pursuer = Make("Pursuer", V(-4, -1), null, typeof(MovementAIRigidbody));
        var hider = Agent("Hider", V(-2, 2), null, 0, go => go.GetComponent<HideUnit>().target = pursuer.GetComponent<MovementAIRigidbody>(),
            typeof(Hide), typeof(WallAvoidance), typeof(HideUnit));
        Engine.RunSeconds(4f);
        var hideBehind = obstacles.GetComponent<Spawner>().objs.Single();
        Vector3 behind = hider.transform.position - hideBehind.transform.position, line = hideBehind.transform.position - pursuer.transform.position;
        Assert.True(Vector3.Angle(behind, line) < 10f);
        Assert.InRange(behind.magnitude, hideBehind.radius, hideBehind.radius + 1f);
        Assert.Empty(Engine.Exceptions);
    }

    static T Mover<T>(string name, Vector3 position, float speed, Action<T> setUp = null, float angle = 0) where T : BaseMove
    {
        return Make(name, position, go =>
        {
            go.transform.rotation = Quaternion.Euler(0, 0, angle);
            var m = go.GetComponent<T>();
            m.speed = speed;
            setUp?.Invoke(m);
        }, typeof(T)).GetComponent<T>();
    }

    [Fact]
    public void MoversMoveAsTheirCodeSays()
    {
        MainCamera(V(0, 0, -10));
        var forward = Mover<MoveForward>("Forward", Vector3.zero, 2f, null, 90f);
        var backward = Mover<MoveBackward>("Backward", Vector3.zero, 4f);
        var fast = Mover<MoveFastForward>("FastForward", Vector3.zero, 3f);
        var falling = Mover<Falling>("Falling", V(0, 4), 2f);
        var boomerang = Mover<Boomerang>("Boomerang", Vector3.zero, 2f);
        var centre = new GameObject("Centre");
        var circle = Mover<MoveCircle>("Circle", V(1, 0), 90f);
        circle.transform.SetParent(centre.transform, true);
        var enemy = Make("Enemy", V(2, 3), go => go.tag = "Enemy", typeof(Airplane));
        var homing = Mover<FindTarget>("Missile", V(-2, -4), 4f, m => m.targetTag = "Enemy", -90f);
        var turret = Make("Turret", V(-1, 0), go => go.GetComponent<LookAtTarget>().targetTag = "Enemy", typeof(LookAtTarget));
        var copy = Make("Copy", Vector3.zero, go => go.GetComponent<CopyRotation>().target = turret.transform, typeof(CopyRotation));
        var floater = Mover<FloatAround>("Boss", Vector3.zero, 3f, m => { m.minPosition = V(-2, 1); m.maxPosition = V(2, 3); });

        Engine.RunSeconds(1f);
        Assert.True(Dist(forward, V(0, 2)) < 0.05f);
        Assert.True(Dist(circle, V(0, 1)) < 0.05f);
        Assert.True(Dist(falling, V(0, 2)) < 0.05f);
        Assert.Equal(270f, falling.transform.eulerAngles.z, 1);
        float fastFirstSecond = fast.transform.position.x;
        // LookAtTarget turns to the tagged target at once (speed <= 0); CopyRotation copies it.
        Assert.Equal(45f, turret.transform.eulerAngles.z, 1);
        Assert.Equal(45f, copy.transform.eulerAngles.z, 1);

        // A paused mover stays; unpaused it goes on.
        forward.Pause();
        Engine.RunSeconds(1f);
        Assert.True(Dist(forward, V(0, 2)) < 0.05f);
        // MoveBackward slows by 2 per second: 4 units out after 2 s, then back.
        Assert.InRange(backward.transform.position.x, 3.9f, 4.05f);
        // MoveFastForward speeds up to its cap.
        Assert.True(fast.transform.position.x - fastFirstSecond > fastFirstSecond + 0.5f);
        forward.UnPause();
        Engine.RunSeconds(2f);
        Assert.True(Dist(forward, V(0, 6)) < 0.1f);
        Assert.InRange(backward.transform.position.x, -0.15f, 0.1f);
        Assert.InRange(fast.transform.position.x - fastFirstSecond, 8.9f, 9.1f);
        // The boomerang swung round and comes back.
        Assert.InRange(boomerang.transform.eulerAngles.z, 165f, 175f);
        float boomerangX = boomerang.transform.position.x;
        Engine.RunSeconds(0.5f);
        Assert.True(boomerang.transform.position.x < boomerangX - 0.9f);
        // The homing missile reached the enemy (each time it comes close it counts a search and looks again).
        Assert.True(homing.findTime < -1);
        // FloatAround wanders inside its box.
        Vector3 p = floater.transform.localPosition;
        Assert.True(p != Vector3.zero && p.x >= -2f && p.x <= 2f && p.y >= 0f && p.y <= 3f);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SpawnersAndTimedSkillsSpawnWhatTheirCodeSays()
    {
        MainCamera(V(0, 0, -10));
        Random.InitState(3);
        PlayerProgress.SelectedLevel = 2;
        PlayerProgress.SelectedLevelDifficulty = 1;
        // MeteoriteSpawner (started by an event: Spawner()) sends meteorites down its path, health grown with level and difficulty.
        var meteorite = Prefab("Meteorite", go => { var a = go.GetComponent<Airplane>(); a.maxHealthPoint = 10; a.healthPointDelta = 0.1f; }, typeof(Airplane));
        var path = Make("MeteorPath", Vector3.zero, go =>
        {
            var p = go.GetComponent<DOTweenPath>();
            p.autoPlay = false; p.duration = 1f; p.easeType = Ease.Linear;
            p.wps = new System.Collections.Generic.List<Vector3> { V(-2, 0), V(2, -8) };
        }, typeof(DOTweenPath));
        var shower = Make("Shower", Vector3.zero, go =>
        {
            var m = go.GetComponent<MeteoriteSpawner>();
            m.tweenPath = path.GetComponent<DOTweenPath>(); m.meteorites = new[] { meteorite.GetComponent<Airplane>() };
            m.positionOffsets = new[] { Vector3.zero }; m.minY = m.maxY = 3f; m.minDeltaTime = m.maxDeltaTime = 0.5f;
        }, typeof(MeteoriteSpawner));
        shower.GetComponent<MeteoriteSpawner>().Spawner();
        Engine.RunFrame();
        var first = Assert.Single(Live<Airplane>("Meteorite"));
        Assert.Equal("Enemy", first.tag);
        Assert.Equal(10f * Mathf.Pow(1.1f, 2 + 5), first.maxHealthPoint, 3);
        Assert.True(Dist(first, V(-2, 3)) < 0.2f);

        // ShieldSpawner (a TimedSkill under the plane) puts the shield up in place of the plane's collider, warns near the end, then drops it.
        var plane = Make("Plane", V(0, -3), go => go.AddComponent<BoxCollider2D>());
        var shield = Make("Shield", Vector3.zero, go => { go.AddComponent<CircleCollider2D>().enabled = false; go.AddComponent<Animator>(); });
        shield.transform.SetParent(plane.transform, false);
        shield.SetActive(false);
        var shieldSkill = Make("ShieldSkill", Vector3.zero, go => go.GetComponent<ShieldSpawner>().shield = shield, typeof(ShieldSpawner));
        shieldSkill.transform.SetParent(plane.transform, false);
        shieldSkill.GetComponent<ShieldSpawner>().Activate(5f);
        // MissleSpawner fires a homing missile at the nearest enemy on each tick.
        var missile = Prefab("Missile", go => go.GetComponent<FindTarget>().speed = 4f, typeof(Bullet), typeof(FindTarget));
        var launcher = Make("Launcher", V(0, -3), go =>
        {
            var l = go.GetComponent<MissleSpawner>(); l.misslePrefab = missile.GetComponent<Bullet>(); l.timeStep = 1f; l.bulletDamage = 7f;
        }, typeof(MissleSpawner));
        var target = Make("Target", V(-1, 2), go => go.tag = "Enemy", typeof(Airplane));
        launcher.GetComponent<MissleSpawner>().Activate(2.5f);
        Engine.RunFrame();
        Assert.True(shield.activeSelf && shield.GetComponent<Animator>().GetBool("activate"));
        Assert.True(shield.GetComponent<Collider2D>().enabled && !plane.GetComponent<Collider2D>().enabled);
        var shot = Assert.Single(Live<Bullet>("Missile"));
        Assert.Equal(target.GetComponent<Airplane>(), shot.GetComponent<FindTarget>().target);
        Assert.Equal(7f, shot.bulletDamage);

        // PreBullet flies a while, then leaves a firing BulletSpawner in its place and goes back to its pool.
        var bullet = Prefab("Bullet", null, typeof(Bullet), typeof(MoveForward));
        var gun = Prefab("Gun", go => { var g = go.GetComponent<BulletSpawner>(); g.bulletPrefab = bullet.GetComponent<Bullet>(); g.bulletSpeed = 0.5f; }, typeof(BulletSpawner));
        var pre = Prefab("PreBullet", go => go.GetComponent<PreBullet>().bulletSpawnerPrefab = gun.GetComponent<BulletSpawner>(), typeof(PreBullet));
        var preShot = pre.GetComponent<PreBullet>().GetPooledInstance<PreBullet>(V(1, 1), Quaternion.identity);
        preShot.bulletDamage = 3f;
        // SelfDestroy: a pooled object goes back to its pool after its time, a plain one is destroyed.
        var spark = Prefab("Spark", go => go.GetComponent<SelfDestroy>().duration = 0.5f, typeof(SelfDestroy), typeof(ObstacleSpawner));
        var pooledSpark = spark.GetComponent<ObstacleSpawner>().GetPooledInstance<ObstacleSpawner>(Vector3.zero);
        var smoke = Make("Smoke", Vector3.zero, go => go.GetComponent<SelfDestroy>().duration = 0.5f, typeof(SelfDestroy));
        // SelfStart sets its plane firing when it starts.
        var turret = Make("Turret", V(2, 0), go =>
        {
            var g = new GameObject("TurretGun").AddComponent<BulletSpawner>();
            g.transform.SetParent(go.transform, false);
            g.bulletPrefab = bullet.GetComponent<Bullet>();
            g.airplaneType = UnitType.Enemy;
            g.bulletSpeed = 0.5f;
            go.GetComponent<EnemyAirplane>().bulletSpawners = new[] { g };
        }, typeof(EnemyAirplane), typeof(SelfStart));

        Engine.RunSeconds(1f);
        Assert.False(preShot.gameObject.activeSelf);
        var left = Assert.Single(Live<BulletSpawner>("Gun"));
        Assert.Equal(V(1, 1), left.transform.position);
        Assert.Equal(3f, left.bulletDamage);
        Assert.Contains(Live<Bullet>("Bullet"), b => b.bulletDamage == 3f);
        Assert.False(pooledSpark.gameObject.activeSelf);
        Assert.Same(pooledSpark, spark.GetComponent<ObstacleSpawner>().GetPooledInstance<ObstacleSpawner>(Vector3.zero));
        Assert.True(smoke == null);
        Assert.Equal("Enemy", turret.tag);
        Assert.Contains(Live<Bullet>("Bullet"), b => b.targetTag == "Player");

        Engine.RunSeconds(1.2f);
        Assert.Equal(3, Live<Bullet>("Missile").Length);
        // Meteorites keep coming every 0.5 s; each goes back to the pool at its path's end (1 s) and is used again.
        Assert.True(Live<Airplane>("Meteorite").Length >= 2);
        Assert.InRange(Object.FindObjectsOfType<Airplane>(true).Count(a => a.gameObject.name == "Meteorite(Clone)"), 2, 3);
        Assert.False(shield.GetComponent<Animator>().GetBool("warningEnd"));
        Engine.RunSeconds(2f);
        Assert.True(shield.GetComponent<Animator>().GetBool("warningEnd"));
        Engine.RunSeconds(2f);
        Assert.False(shield.activeSelf);
        Assert.True(plane.GetComponent<Collider2D>().enabled && !shield.GetComponent<Collider2D>().enabled);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>A receiver for ParticleCollision's "HitObject" message (nothing in the game has one).</summary>
    class HitReceiver : MonoBehaviour
    {
        public GameObject hit;
        void HitObject(GameObject other) { hit = other; }
    }

    [Fact]
    public void EffectsDoWhatTheirCodeSays()
    {
        MainCamera(V(0, 0, -10));
        // GradientEffect colours the graphic's mesh from bottomColor (lowest vertex) to topColor (highest).
        var label = Make("Title", Vector3.zero, go => { var g = go.GetComponent<GradientEffect>(); g.topColor = new Color32(255, 0, 0, 255); g.bottomColor = new Color32(0, 0, 255, 255); },
            typeof(Text), typeof(GradientEffect));
        var mesh = new VertexHelper();
        foreach (var y in new[] { 0f, 0f, 100f, 100f, 25f }) mesh.AddVert(V(0, y), new Color32(255, 255, 255, 255), Vector2.zero);
        mesh.AddTriangle(0, 1, 2); mesh.AddTriangle(2, 3, 4);
        label.GetComponent<GradientEffect>().ModifyMesh(mesh);
        var v = new UIVertex();
        mesh.PopulateUIVertex(ref v, 0); Assert.Equal(new Color32(0, 0, 255, 255), v.color);
        mesh.PopulateUIVertex(ref v, 3); Assert.Equal(new Color32(255, 0, 0, 255), v.color);
        mesh.PopulateUIVertex(ref v, 4); Assert.Equal(new Color32(63, 0, 191, 255), v.color);

        // FadeIn fades its CanvasGroup out in five steps after its delay, then hides (alpha back) or is destroyed.
        var hint = Make("Hint", Vector3.zero, go => { var f = go.GetComponent<FadeIn>(); f.delay = 0.5f; f.duration = 0.5f; }, typeof(FadeIn));
        var toast = Make("Toast", Vector3.zero, go => { var f = go.GetComponent<FadeIn>(); f.duration = 0.5f; f.destroyOnComplete = true; }, typeof(FadeIn));
        // TextureAnimated steps its material through its textures every `speed` seconds.
        var textures = new Texture[] { new Texture2D(2, 2) { name = "A" }, new Texture2D(2, 2) { name = "B" }, new Texture2D(2, 2) { name = "C" } };
        var water = Make("Water", Vector3.zero, go => { var t = go.GetComponent<TextureAnimated>(); t.textures = textures; t.speed = 0.25f; }, typeof(MeshRenderer), typeof(TextureAnimated));
        int firstTexture = Array.IndexOf(textures, water.GetComponent<Renderer>().sharedMaterial.GetTexture("_MainTex"));
        // ParallelGround goes back to where it was placed each time it is enabled.
        var ground = Make("Ground", V(0, 5), null, typeof(ParallelGround));
        ground.transform.position = V(0, -3);
        // ResetTrailRenderer clears the trail when its object is switched off.
        var trail = Make("Trail", Vector3.zero, null, typeof(ResetTrailRenderer));
        trail.GetComponent<TrailRenderer>().AddPosition(Vector3.zero);
        trail.GetComponent<TrailRenderer>().AddPosition(Vector3.up);
        // ScreenImpediment turns see-through while the player is behind it.
        var panel = Make("TopPanel", V(0, 4), go => { var c = go.AddComponent<BoxCollider2D>(); c.isTrigger = true; c.size = new Vector2(6, 2); }, typeof(ScreenImpediment));
        var player = Make("Player", V(0, 0), go => { go.tag = "Player"; go.AddComponent<CircleCollider2D>().radius = 0.3f; });
        // ParticleCollision passes each particle hit on to its target as "HitObject".
        var receiver = Make("Receiver", Vector3.zero, null, typeof(HitReceiver));
        var sparks = Make("Sparks", Vector3.zero, go => go.GetComponent<ParticleCollision>().target = receiver, typeof(ParticleSystem), typeof(ParticleCollision));

        Engine.RunSeconds(0.55f);
        Assert.Equal(0.8f, hint.GetComponent<CanvasGroup>().alpha, 3);
        Assert.Equal(textures[(firstTexture + 2) % 3], water.GetComponent<Renderer>().sharedMaterial.GetTexture("_MainTex"));
        Assert.Equal(1f, panel.GetComponent<CanvasGroup>().alpha);
        player.transform.position = V(1, 4);
        ground.SetActive(false);
        trail.SetActive(false);
        sparks.SendMessage("OnParticleCollision", player);   // as the particle system reports a hit
        Engine.RunSeconds(0.6f);
        Assert.False(hint.activeSelf);
        Assert.Equal(1f, hint.GetComponent<CanvasGroup>().alpha);
        Assert.True(toast == null);
        Assert.Equal(0.3f, panel.GetComponent<CanvasGroup>().alpha, 3);
        Assert.Same(player, receiver.GetComponent<HitReceiver>().hit);
        Assert.Equal(0, trail.GetComponent<TrailRenderer>().positionCount);
        ground.SetActive(true);
        Assert.Equal(V(0, 5), ground.transform.position);
        player.transform.position = V(0, -2);
        Engine.RunSeconds(0.1f);
        Assert.Equal(1f, panel.GetComponent<CanvasGroup>().alpha);

        // RigidbodyExtensions.AddRadialForce pushes a body within the radius away from the blast point (plus offset), one outside not at all.
        var near = Make("Crate", V(2, 0), go => go.GetComponent<Rigidbody>().useGravity = false, typeof(Rigidbody));
        var far = Make("Barrel", V(9, 0), go => go.GetComponent<Rigidbody>().useGravity = false, typeof(Rigidbody));
        near.GetComponent<Rigidbody>().AddRadialForce(50f, Vector3.zero, 5f, Vector3.zero, ForceMode.Impulse);
        far.GetComponent<Rigidbody>().AddRadialForce(50f, Vector3.zero, 5f);
        Assert.Equal(V(20, 0), near.GetComponent<Rigidbody>().velocity);
        Assert.Equal(Vector3.zero, far.GetComponent<Rigidbody>().velocity);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ParticleDemoHelpersDoWhatTheirCodeSays()
    {
        // A top-down camera over a ground tagged "plane", as the particle demo scenes have it.
        MainCamera(V(0, 10)).transform.rotation = Quaternion.Euler(90, 0, 0);
        Make("Ground", Vector3.zero, go => { go.tag = "plane"; go.AddComponent<BoxCollider>().size = V(40, 0.1f, 40); });
        var blast = Prefab("Blast", null, typeof(ParticleSystem));
        var mover = Make("Mover", V(5, 0, 5), null, typeof(PPFXClickMoveSmooth));
        Make("Spawner", Vector3.zero, go => { var s = go.GetComponent<PPFXSpawnOnClick>(); s.inst = blast; s.tagName = "plane"; }, typeof(PPFXSpawnOnClick));
        var oneShot = Make("OneShot", Vector3.zero, go => { var p = go.AddComponent<ParticleSystem>(); p.loop = false; p.duration = 0.5f; p.startLifetime = 0.5f; }, typeof(PPFXAutodestruct));
        var flare = Make("Flare", Vector3.zero, go => { var f = go.GetComponent<PPFXLightFlare>(); f.TargetLight = go.AddComponent<Light>(); f.fadeTime = 1f; }, typeof(PPFXLightFlare));
        var jitter = Make("Jitter", V(0, 1), go => { var j = go.GetComponent<PPFXRandomPosition>(); j.amplitude = j.turbulence = new Vector2(0.1f, 0.1f); j.xAxis = true; }, typeof(PPFXRandomPosition), typeof(PPFXScale));
        Func<string, GameObject> step = n => Prefab(n, go => { var p = go.AddComponent<ParticleSystem>(); p.loop = false; p.duration = 0.3f; });
        var chain = Make("Chain", V(0, 0, -3), go =>
        {
            var c = go.GetComponent<PPFXChainReaction>();
            c.objects.Add(step("StepA")); c.objects.Add(step("StepB"));
            c.cloneTime.Add(0.2f); c.cloneTime.Add(0.2f);
            c.clonePosition.Add(V(1, 0)); c.clonePosition.Add(V(2, 0));
            c.destroyLastPrefab = true;
        }, typeof(PPFXChainReaction));
        var meteor = Make("Meteor", V(3, 0, 3), go =>
        {
            var m = go.GetComponent<PPFXMeteor>(); m.spawnPosOffset = V(0, 8); m.speed = 20f; m.destroyOnHit = true; m.detonationPrefab = blast;
            var trail = new GameObject("Trail").AddComponent<ParticleSystem>();
            trail.transform.SetParent(go.transform, false);
        }, typeof(PPFXMeteor));
        var meteorTrail = meteor.GetComponentInChildren<ParticleSystem>();

        InputFeed.Touch(Screen.width / 2f, Screen.height / 2f);   // a click on the middle of the ground
        Engine.RunFrame();
        Assert.InRange(meteor.transform.position.y, 7.5f, 8f);   // set off 8 above its place, coming down
        Assert.Equal(20f, meteorTrail.emissionRate);   // emission scaled by speed / 10
        var spawned = GameObject.Find("_Container").transform;
        Assert.Equal(1, spawned.childCount);
        Assert.True(spawned.GetChild(0).position.magnitude < 0.01f);
        Engine.RunSeconds(0.3f);
        Assert.Single(chain.GetComponentsInChildren<ParticleSystem>(), p => p.gameObject.name == "StepA(Clone)" && p.transform.position == V(1, 0, -3));
        Engine.RunSeconds(0.2f);
        Assert.Equal(0.5f, flare.GetComponent<Light>().intensity, 1);
        Assert.True(meteor == null);   // arrived within 2 units of its target and destroyed itself, leaving a detonation
        Assert.Contains(Object.FindObjectsOfType<ParticleSystem>(), p => p.gameObject.name == "Blast(Clone)" && p.transform.position.y > 1.9f && p.transform.position.y < 2.5f);
        Assert.True(Dist(mover, Vector3.zero) <= 2f);
        Assert.NotEqual(0f, jitter.transform.position.x);
        Assert.Equal(1f, jitter.transform.position.y, 4);
        Engine.RunSeconds(0.25f);
        Assert.True(oneShot != null);   // a one-shot system lasts its duration + lifetime (1 s)
        var b = Assert.Single(chain.GetComponentsInChildren<ParticleSystem>());
        Assert.Equal("StepB(Clone)", b.gameObject.name);   // the last step replaced the first
        Engine.RunSeconds(0.5f);
        Assert.True(chain == null);
        Assert.True(oneShot == null);
        Assert.Equal(0f, flare.GetComponent<Light>().intensity);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void CamerasTerrainAndGridDoWhatTheirCodeSays()
    {
        // InfiniteGrid on the main camera draws GL lines one cell apart over the whole view after each render.
        var cam = MainCamera(V(0, 0, -10));
        cam.gameObject.AddComponent<InfiniteGrid>().lineMat = new Material { name = "Lines" };
        // CameraMovement keeps its offset to the target.
        var player = Make("Player", V(0, -3), null);
        var follow = Make("Follow", V(0, 0, -10), go => go.GetComponent<CameraMovement>().target = player.transform, typeof(Camera), typeof(CameraMovement));
        // FirstPersonCamera: the cursor locked, mouse looks, keys move; Escape frees the cursor.
        var fly = Make("FlyCam", V(0, 1), null, typeof(FirstPersonCamera));
        // RandomizeTerrain writes Perlin heights between its minimum and maximum (as world heights) into the terrain.
        var land = Make("Land", Vector3.zero, go => { var r = go.GetComponent<RandomizeTerrain>(); r.minHeight = 3; r.maxHeight = 12; }, typeof(Terrain), typeof(RandomizeTerrain));

        Engine.RunFrame();
        var lines = Rendering.Lines;
        Assert.True(lines.Count > 20 && lines.Count % 2 == 0 && lines.All(p => p.z == 0f));
        var rows = lines.Where((p, i) => i % 2 == 0 && lines[i + 1].y == p.y).Select(p => p.y).Distinct().OrderBy(y => y).ToList();
        Assert.True(rows.First() <= -5f && rows.Last() >= 5f);
        Assert.All(rows.Skip(1).Zip(rows, (a, b) => a - b), d => Assert.Equal(1f, d, 3));
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        player.transform.position = V(2, 1);
        InputFeed.PressKey(KeyCode.W);
        Engine.RunFrame();
        Assert.Equal(V(2, 4, -10), follow.transform.position);
        Assert.Equal(V(0, 1, 0.25f), fly.transform.position);
        InputFeed.Touch(100, 100);
        InputFeed.Drag(110, 100);   // the mouse moves right: the camera turns right (yaw)
        Engine.RunFrames(2);
        Assert.True(fly.transform.eulerAngles.y > 1f && fly.transform.eulerAngles.y < 90f);
        InputFeed.Release();
        InputFeed.PressKey(KeyCode.Escape);
        Engine.RunFrame();
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
        Vector3 still = fly.transform.position;
        InputFeed.PressKey(KeyCode.W);
        Engine.RunFrame();
        Assert.Equal(still, fly.transform.position);

        land.GetComponent<RandomizeTerrain>().randomize();
        var data = land.GetComponent<Terrain>().terrainData;
        var heights = data.GetHeights(0, 0, data.heightmapWidth, data.heightmapHeight).Cast<float>().ToList();
        Assert.All(heights, h => Assert.InRange(h * data.heightmapScale.y, 2.99f, 12.01f));
        Assert.True(heights.Max() - heights.Min() > 0.01f);
        cam.GetComponent<InfiniteGrid>().show = false;
        Engine.RunFrame();
        Assert.Empty(Rendering.Lines);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DemoEnemyShowsOnePlaneAtATimeFiring()
    {
        MainCamera(V(0, 0, -10));
        var bullet = Prefab("Bullet", null, typeof(Bullet));
        var planes = Enumerable.Range(0, 3).Select(i => Make("Plane" + i, Vector3.zero, go =>
        {
            var gun = new GameObject("Gun" + i).AddComponent<BulletSpawner>();
            gun.transform.SetParent(go.transform, false);
            gun.bulletPrefab = bullet.GetComponent<Bullet>();
            gun.airplaneType = UnitType.Enemy;
            go.GetComponent<EnemyAirplane>().bulletSpawners = new[] { gun };
            go.SetActive(false);
        }, typeof(EnemyAirplane))).ToArray();
        foreach (var p in planes) p.SetActive(false);
        var title = Make("Name", Vector3.zero, null, typeof(Text)).GetComponent<Text>();
        var demo = Make("Demo", Vector3.zero, go => { var d = go.GetComponent<DemoEnemy>(); d.nameText = title; d.planes = planes.Select(p => p.GetComponent<Airplane>()).ToArray(); }, typeof(DemoEnemy))
            .GetComponent<DemoEnemy>();
        Engine.RunSeconds(0.2f);   // past the gun's first delay
        void Shown(int i)
        {
            Assert.Equal(new[] { i }, Enumerable.Range(0, 3).Where(k => planes[k].activeSelf));
            Assert.Equal("Plane" + i, title.text);
            Assert.Equal("Enemy", planes[i].tag);   // it fires (an enemy tags itself when it fires)
        }
        Shown(0);
        Assert.Contains(Live<Bullet>("Bullet"), b => b.targetTag == "Player");
        demo.Next(); Shown(1);
        demo.Prev(); demo.Prev(); Shown(2);   // back past the first wraps to the last
        demo.Next(); Shown(0);   // on past the last wraps to the first
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void RestAndMirrorSpawnersFlyTheirWaves()
    {
        MainCamera(V(0, 0, -10));
        Make("Preload", Vector3.zero, go => go.GetComponent<ResourcesPreload>().configs = new ResourceConfig[0], typeof(ResourcesPreload));
        Make("SoundManager", Vector3.zero, go => { var m = go.GetComponent<SoundManager>(); m.musicSource = go.AddComponent<AudioSource>(); m.soundSource = go.AddComponent<AudioSource>(); }, typeof(SoundManager));
        var preload = Object.FindObjectOfType<ResourcesPreload>();
        var enemies = new[] { new StageEnemyInfo { id = 0, hp = 50, dam = 1, speed = 4 } };
        // RestEnemySpawner: its planes stop at the rest points of their path for restTime, firing, then fly on
        // (the path tween counts its start as waypoint 0: ZigZag's second point (2, 3) is waypoint 2).
        var rest = Make("RestSpawner", Vector3.zero, go => { var r = go.GetComponent<RestEnemySpawner>(); r.restPoints = new[] { 2 }; r.restTime = 1f; }, typeof(RestEnemySpawner))
            .GetComponent<RestEnemySpawner>();
        rest.Spawn(0, new StageWave { planes = new[] { new StageEnemy { path = "ZigZag" } }, lasers = new string[0] }, enemies, preload);
        // MirrorEnemySpawner spawns as an EnemySpawner does, and is done when its planes are.
        var mirror = Make("MirrorSpawner", Vector3.zero, null, typeof(MirrorEnemySpawner)).GetComponent<MirrorEnemySpawner>();
        int finished = 0;
        mirror.SpawnerFinished += s => finished++;
        mirror.Spawn(0, new StageWave { planes = new[] { new StageEnemy { path = "DownLeft" }, new StageEnemy { time = 0.5f, path = "DownRight" } }, lasers = new string[0] }, enemies, preload);

        var zig = Engine.RunUntil(() => Live<EnemyAirplane>("Enemy1").Any(e => Dist(e, V(2, 3)) < 0.05f), 120);
        Assert.True(zig);
        var rester = Live<EnemyAirplane>("Enemy1").First(e => Dist(e, V(2, 3)) < 0.05f);
        Engine.RunSeconds(0.8f);
        Assert.True(Dist(rester, V(2, 3)) < 0.05f);   // resting at waypoint 1
        Assert.Contains(Live<Bullet>("EnemyBullet"), b => Dist(b, V(2, 3)) < 3f);
        Engine.RunSeconds(0.5f);
        Assert.True(rester.transform.position.y < 2.9f);   // on its way again

        foreach (var e in Live<EnemyAirplane>("Enemy1").Where(e => e != rester)) e.Hit(100f);
        Engine.RunFrames(2);
        Assert.Equal(1, finished);
        Assert.True(mirror == null);   // its wave done, it returned to its pool (none here: destroyed)
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ChaseMeterFillsBoostsDrainItAndFullEndsTheRun()
    {
        // The chase mode, in the host's table as Escape (no game code loads it).
        ToMenu(1800);
        Engine.Exceptions.Clear();
        Engine.LoadScene("Escape");
        var run = Object.FindObjectOfType<EscapeSceneController>();
        var meter = run.chaseSlider;
        Assert.False(run.mainCanvas.activeSelf);   // the intro plane flies through first
        Assert.True(Engine.RunUntil(() => meter.value >= 8f, 60 * 30));
        Assert.True(run.mainCanvas.activeSelf && !run.warnEnd.activeSelf);
        float before = meter.value;
        LazySingleton<EventBus>.Instance.Publish(GameEvent.OnPlayerBoostSpeed);   // a boost, as the player's pickup sends it
        Engine.RunSeconds(DataManager.Instance.powerupBoostDuration + 0.1f);
        Assert.True(meter.value < before);
        Assert.True(Engine.RunUntil(() => run.warnEnd.activeSelf, 60 * 30));   // the last 5 units warn
        var player = run.gameController.playerController.player;
        Assert.True(Engine.RunUntil(() => run.gameController.IsStopped, 60 * 10));   // full: caught, the run ends
        Assert.Equal(meter.maxValue, meter.value);
        Assert.True(player.HealthPoint <= 0);
        Assert.Equal(0f, Time.timeScale);
        Assert.Empty(Engine.Exceptions);
    }
}
