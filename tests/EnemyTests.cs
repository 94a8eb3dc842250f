/*
 * Builds each enemy by hand, with its colliders added before the behaviour component, then steps
 * frames or seconds and checks states, the hero's health, positions, effect clone counts and the
 * active scene. The batedor test follows its state machine from sight to death. The wall test
 * checks hit points and self-removing effects. The wood boss test goes from its BossTrigger to its
 * life bar and the end screen. The final boss test waits until every attack kind has appeared.
 * Effect, Count and Trigger are shared by all four, and Batedor by the first two.
 */
using System.Collections.Generic;
using System.Linq;
using BansheeGz.BGSpline.Curve;
using DuloGames.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class EnemyTests
{
    /// <summary>
    /// Gives the prefab ParticleSelfDestroy, so each copy removes itself after its cooldown; copies
    /// are named "&lt;name&gt;(Clone)", which is what Count looks for.
    /// </summary>
    static GameObject Effect(string name)
    {
        var effect = Scene.Prefab(name);
        effect.AddComponent<ParticleSelfDestroy>();
        return effect;
    }

    /// <summary>
    /// Counts live objects with exactly this name. Destroyed effects and enemies drop out of the
    /// count, so it shows both spawning and self-removal.
    /// </summary>
    static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name);

    /// <summary>
    /// A box's center is raised by half its height so it stands on the object's origin: size (5, 2,
    /// 2) gives center (0, 1, 0), spanning y 0 to 2. Other collider types ignore size, so callers
    /// set a sphere's radius afterwards.
    /// </summary>
    static T Trigger<T>(GameObject go, Vector3 size) where T : Collider
    {
        var c = go.AddComponent<T>();
        c.isTrigger = true;
        if (c is BoxCollider box) { box.size = size; box.center = new Vector3(0, size.y / 2, 0); }
        return c;
    }

    // The batedor: body, attack area (a trigger around it), death and hit effects, a one-second death delay.
    static EnemyBatedor Batedor(float x)
    {
        var go = new GameObject("Batedor") { tag = "Enemy", layer = Level.EnemyLayer };
        go.transform.position = new Vector3(x, 0, 0);
        go.AddComponent<Rigidbody>();
        go.AddComponent<CapsuleCollider>().center = Vector3.up;
        Trigger<BoxCollider>(go, new Vector3(5, 2, 2));
        var batedor = go.AddComponent<EnemyBatedor>();
        batedor.damageEffect = Effect("Hit");
        batedor.deathEffect = Effect("Blast");
        // Private fields set through Level.Set; the death test brackets cdDestroy = 1 at 0.9 and
        // 1.1 seconds.
        Level.Set(batedor, "damage", 1f);
        Level.Set(batedor, "cdDestroy", 1f);
        return batedor;
    }

    // F1: the batedor idles while a wall hides the hero; then follows, pre-attacks and hits (knocking her back);
    // it is hit with knockback and, at no life, dies after its delay with an effect.
    [Fact]
    public void BatedorHuntsTheHeroInSightAndDiesAfterItsDelay()
    {
        Level.Start();
        // A wall at x 7 stands between the hero near the origin and the batedor at 14, so it must
        // stay IDLE and unmoved, to one decimal place.
        var wall = new GameObject("Wall");
        wall.transform.position = new Vector3(7, 0, 0);
        var wallBox = wall.AddComponent<BoxCollider>();
        wallBox.size = new Vector3(1, 8, 4);
        var batedor = Batedor(14);
        Host.Frames(60);
        var player = Object.FindObjectOfType<PlayerManager>();
        Assert.Equal(EnemyBatedor.States.IDLE, batedor.currentState);
        Assert.Equal(14, batedor.transform.position.x, 1);

        // With the wall's collider off, sight is clear; this loop has no frame cap and waits for
        // FOLLOW however long it takes.
        wallBox.enabled = false;
        while (batedor.currentState != EnemyBatedor.States.FOLLOW) Host.Frame();
        Vector3 at = player.ada.transform.position;
        player.ada.transform.position = player.nature.transform.position = new Vector3(-14, 0, 0);   // out of its follow range
        Host.Frames(3);
        Assert.Equal(EnemyBatedor.States.IDLE, batedor.currentState);
        player.ada.transform.position = player.nature.transform.position = at;
        var seen = new HashSet<EnemyBatedor.States>();
        // Steps at most 300 frames, stopping at the first hit, and records every state passed
        // through; health going from 6 to 5 means exactly one hit of damage 1.
        for (int i = 0; i < 300 && player.health == 6; i++) { Host.Frame(); seen.Add(batedor.currentState); }
        Assert.Equal(5, player.health);
        Assert.Superset(new HashSet<EnemyBatedor.States> { EnemyBatedor.States.FOLLOW, EnemyBatedor.States.PREATTACK, EnemyBatedor.States.ATTACK }, seen);
        // The batedor has closed in to below x 3, and ten frames later the hero has been pushed
        // left past -1.
        Assert.True(batedor.transform.position.x < 3);
        Host.Frames(10);
        Assert.True(player.ada.transform.position.x < -1);

        float x = batedor.transform.position.x;
        // A hit with Vector3.right must push it over half a unit right and spawn exactly one Hit
        // copy; the same call with 20 in place of 5 leaves it dead.
        batedor.TakeDamage(8, -1, 5, Vector3.right);
        Host.Frames(10);
        Assert.True(batedor.transform.position.x > x + 0.5f);
        Assert.Equal(1, Count("Hit(Clone)"));

        batedor.TakeDamage(8, -1, 20, Vector3.right);
        // At 0.9 seconds it is still there with no Blast; by 1.1 seconds it is gone with one
        // Blast, so the death waits the one-second delay.
        Host.Seconds(0.9f);
        Assert.True(batedor);
        Assert.Equal(0, Count("Blast(Clone)"));
        Host.Seconds(0.2f);
        Assert.False(batedor);
        Assert.Equal(1, Count("Blast(Clone)"));
    }

    // F1: with Nature on a platform above it, the batedor jumps toward her higher ground.
    [Fact]
    public void BatedorJumpsTowardHeroOnHigherGround()
    {
        var player = Scene.Level();
        // The platform spans y 0 to 2 and Nature stands above it at 2.5. A peak above 3 shows the
        // batedor rose over the platform's top, not only that it entered JUMP.
        var platform = new GameObject("Platform") { tag = "Plataform" };
        platform.transform.position = new Vector3(0, 1, 0);
        platform.AddComponent<BoxCollider>().size = new Vector3(8, 2, 4);
        player.nature.transform.position = new Vector3(0, 2.5f, 0);
        Host.Frames(30);
        var batedor = Batedor(12);
        var seen = new HashSet<EnemyBatedor.States>();
        float top = 0;
        for (int i = 0; i < 100; i++) { Host.Frame(); seen.Add(batedor.currentState); top = Mathf.Max(top, batedor.transform.position.y); }
        Assert.Contains(EnemyBatedor.States.JUMP, seen);
        Assert.True(top > 3);
    }

    // F2: the wall breaks (collider off, "Active" animation) once its HP is gone; an effect removes itself after its cooldown.
    [Fact]
    public void WallBreaksWhenItsHPIsGoneAndEffectsRemoveThemselves()
    {
        Scene.Empty();
        var go = new GameObject("Wall") { tag = "BreakebleWall" };
        var box = go.AddComponent<BoxCollider>();
        var animator = go.AddComponent<Animator>();
        var wall = go.AddComponent<BreakebleWall>();
        var effect = Object.Instantiate(Effect("Dust"));
        Host.Frame();
        // Three damage leaves the wall standing and five in all breaks it, so its HP is more than
        // 3 and no more than 5.
        wall.TakeDamage(3);
        Host.Frame();
        Assert.True(box.enabled);
        Assert.False(animator.GetBool("Active"));
        wall.TakeDamage(2);
        Host.Frame();
        Assert.False(box.enabled);
        Assert.True(animator.GetBool("Active"));

        // The Dust copy still exists at 0.9 seconds and is gone by 1.0, bracketing its cooldown.
        Host.Seconds(0.9f);
        Assert.True(effect);
        Host.Seconds(0.1f);
        Assert.False(effect);
    }

    // F3: the wood boss waits until the hero passes its BossTrigger, then walks the player path to her, pre-attacks
    // and attacks, hurting her in its area; its life bar appears and slides down to its life; at no life it shows "Você ganhou!" and loads "EndScreen".
    [Fact]
    public void WoodBossEngagesWalksAttacksAndIsBeaten()
    {
        Level.Start();
        var path = new GameObject("PlayerPath") { tag = "PlayerPath" };
        var curve = path.AddComponent<BGCurve>();
        // A straight PlayerPath from -50 to 50 along x gives the boss a route to walk to the hero.
        curve.Points = new[] { new BGCurvePoint(curve, new Vector3(-50, 0, 0), true), new BGCurvePoint(curve, new Vector3(50, 0, 0), true) };

        var go = new GameObject("BossWood") { tag = "Enemy", layer = Level.EnemyLayer };
        go.transform.position = new Vector3(20, 0, 0);
        var body = go.AddComponent<CharacterController>();
        body.center = new Vector3(0, 1.5f, 0);
        body.height = 3;
        Trigger<BoxCollider>(go, new Vector3(6, 3, 2));
        var animator = go.AddComponent<Animator>();
        var boss = go.AddComponent<BossWood>();
        boss.unitFrame = Scene.Prefab("BossFrame");
        Level.Child(boss.unitFrame, "LifeBar").AddComponent<UIProgressBar>();

        var area = new GameObject("BossArea");
        area.transform.position = new Vector3(5, 0, 0);
        Trigger<BoxCollider>(area, new Vector3(1, 4, 4));
        area.AddComponent<BossTrigger>().ID = 1;

        var notification = new GameObject("Notification").AddComponent<Notification>();
        notification.textUp = Level.Child(notification.gameObject, "Up").AddComponent<Text>();
        notification.textDown = Level.Child(notification.gameObject, "Down").AddComponent<Text>();
        // Until the hero crosses the BossArea at x 5, the boss stays at 20 and no life frame is
        // made.
        Host.Frames(60);
        Assert.Equal(20, go.transform.position.x, 1);
        Assert.Null(boss.newUnitFrame);

        Host.Hold(KeyCode.D);
        Host.Frames(60);
        Host.Release(KeyCode.D);
        Assert.True(boss.playerReach);
        // Once engaged, the boss's frame copy hangs under the scene's Canvas with a full bar.
        var bar = boss.newUnitFrame.GetComponentInChildren<UIProgressBar>();
        Assert.Same(Object.FindObjectOfType<Canvas>().transform, boss.newUnitFrame.transform.parent);
        Assert.Equal(1, bar.fillAmount);

        // After three seconds the boss has walked the path and stopped 3 to 6.5 units from the
        // hero, already attacking.
        Host.Seconds(3);
        float hero = Object.FindObjectOfType<PlayerManager>().ada.transform.position.x;
        Assert.InRange(go.transform.position.x - hero, 3, 6.5f);
        Assert.Equal(BossWood.States.ATTACK, boss.currentState);
        Assert.True(animator.GetBool("attack"));
        Host.Hold(KeyCode.D);                 // into its attack area
        Host.Frames(40);
        Host.Release(KeyCode.D);
        // Host's part: the attack clip's event calls Attack.
        boss.damage = 2;
        // Attack is private and no clip event fires here, so it is invoked by reflection; damage 2
        // takes the hero's health from 6 to 4.
        typeof(BossWood).GetMethod("Attack", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(boss, null);
        Assert.Equal(4, Object.FindObjectOfType<PlayerManager>().health);

        // Ten damage halves the bar, so the boss's life is 20. The bar eases down: between 0.7 and
        // 0.8 after half a second, and 0.5 one second later.
        boss.Damage(10f);
        Host.Seconds(0.5f);
        Assert.InRange(bar.fillAmount, 0.7f, 0.8f);
        Host.Seconds(1);
        Assert.Equal(0.5f, bar.fillAmount, 3);

        // The second ten empties its life; within one frame the win text is shown and EndScreen is
        // the active scene.
        boss.Damage(10f);
        Host.Frame();
        Assert.Equal("Você ganhou!", notification.textDown.text);
        Assert.Equal("EndScreen", SceneManager.GetActiveScene().name);
    }

    // F4: the final boss finds the hero, then keeps choosing projectile, thorns and summoning attacks, each animated;
    // projectiles and thorns hurt her; damage lowers its HP and at no HP it loads "EndScreen".
    [Fact]
    public void FinalBossAttacksInTurnAndIsBeaten()
    {
        var player = Scene.Level();
        // Health 100 keeps the hero alive through a loop that may run thousands of frames.
        player.health = 100;
        var go = new GameObject("FinalBoss") { tag = "Boss" };
        go.transform.position = new Vector3(12, 0, 0);
        var capsule = go.AddComponent<CapsuleCollider>();
        capsule.center = new Vector3(0, 2, 0);
        capsule.height = 4;
        var animator = go.AddComponent<Animator>();
        var boss = go.AddComponent<FinalBoss>();
        go.AddComponent<BossAnimation>();
        boss.distanceToFound = 20;
        boss.damageEffect = Effect("Hit");
        boss.deathEffect = Effect("Blast");
        boss.LaunchPosition = Level.Child(go, "Launch", null, new Vector3(-2, 3, 0)).transform;
        boss.ThornsPosition = new[] { Level.Child(go, "Thorn", null, new Vector3(-12, 0, 0)).transform };
        boss.SpawnsPosition = new[] { 6f, 8f }.Select(x => Level.Child(go, "Spawn", null, new Vector3(-x, 0, 0)).transform).ToArray();

        boss.projectilePrefab = Scene.Prefab("Projectile");
        boss.projectilePrefab.AddComponent<Rigidbody>();
        Trigger<SphereCollider>(boss.projectilePrefab, default).radius = 0.3f;
        var projectile = boss.projectilePrefab.AddComponent<BossProjectile>();
        projectile.damage = 2;
        projectile.damageEffect = Effect("Splash");
        boss.thornPrefab = Scene.Prefab("Thorns");
        Trigger<BoxCollider>(boss.thornPrefab, new Vector3(1, 2, 1));
        boss.thornPrefab.AddComponent<BossThorns>().damage = 1;
        boss.enemyPrefab = Scene.Prefab("Minion");

        var states = new HashSet<FinalBoss.States>();
        var hurts = new HashSet<int>();
        // Runs until all three attack states are seen, two different damage amounts are taken and
        // a minion exists, or 10000 frames pass. FINDTARGET is skipped so that only attacks fill
        // the set.
        for (int i = 0; i < 10000 && (states.Count < 3 || hurts.Count < 2 || Count("Minion(Clone)") == 0); i++)
        {
            int health = player.health;
            Host.Frame();
            if (boss.currentState != FinalBoss.States.FINDTARGET) states.Add(boss.currentState);
            if (player.health < health) hurts.Add(health - player.health);
        }
        Assert.Same(player.nature, boss.player);
        // OrderBy sorts by enum value, so this checks that each attack kind was seen, not the
        // order they came in.
        Assert.Equal(new[] { FinalBoss.States.PROJECTILE, FinalBoss.States.THORNS, FinalBoss.States.SPAWNER }, states.OrderBy(s => s));
        Assert.Superset(new HashSet<string> { "Shoot", "Thorns", "Summon" }, animator.Triggers);
        // Thorns do 1 and projectiles 2, so both kinds must have hit.
        Assert.Equal(new[] { 1, 2 }, hurts.OrderBy(h => h));
        Assert.True(Count("Minion(Clone)") >= 2);

        // The shot starts at (40, 20), 6 above the mark. Its closest approach over 150 frames,
        // tracked only while it exists, must come within 0.5.
        var mark = new GameObject("Mark").transform;   // lower than the launch point and 10 away
        mark.position = new Vector3(30, 14, 0);
        var shot = Object.Instantiate(boss.projectilePrefab, new Vector3(40, 20, 0), Quaternion.identity);
        shot.GetComponent<BossProjectile>().Launch(mark, 50);
        float closest = float.MaxValue;
        for (int i = 0; i < 150 && shot; i++) { Host.Frame(); if (shot) closest = Mathf.Min(closest, (shot.transform.position - mark.position).magnitude); }
        Assert.True(closest < 0.5f, closest.ToString());

        // 400 damage leaves 600, so HP started at 1000, and the level stays loaded; 600 more
        // reaches zero and loads EndScreen.
        boss.TakeDamage(400);
        Host.Frame();
        Assert.Equal(600, boss.HP);
        Assert.Equal(Level.Scene, SceneManager.GetActiveScene().name);
        boss.TakeDamage(600);
        Host.Frame();
        Assert.Equal("EndScreen", SceneManager.GetActiveScene().name);
    }
}
