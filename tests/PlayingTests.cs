using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayingTests
{
    /// <summary>The example's level plus the test's objects, which are built again whenever the game reloads it.</summary>
    static PlayerManager Play(Action objects, bool nature = true) => Scene.Level(() =>
    {
        // Registered so a reload of the level scene rebuilds the test's objects along with the
        // level.
        Host.Scenes[Level.Scene] = () => { Level.Build(); objects(); };
        objects();
    }, nature);

    /// <summary>Holds the key until the hero passes x, or is gone with the level it was in.</summary>
    static void Walk(PlayerManager p, KeyCode key, float x)
    {
        var hero = Scene.Hero(p);
        Host.Hold(key);
        // The sign flip makes D walk until x passes the target from the left and A until it passes
        // it from the right. The loop ends early when the hero is destroyed, and after 300 frames.
        for (int i = 0; i < 300 && hero && (hero.transform.position.x - x) * (key == KeyCode.D ? 1 : -1) < 0; i++) Host.Frame();
        Host.Release(key);
    }

    static void Press(KeyCode key, int frames = 1)
    {
        Host.Press(key);
        Host.Frames(frames);
    }

    static GameObject Box(string name, string tag, float x, bool trigger, float z = 0)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, 0, z);
        var box = go.AddComponent<BoxCollider>();
        box.center = new Vector3(0, 1, 0);
        // Triggers are 3 high and 4 deep, covering z -2 to 2. Solid boxes are 1×2×1. The centre at
        // y 1 puts each box's base at the object's y.
        box.size = trigger ? new Vector3(1, 3, 4) : new Vector3(1, 2, 1);
        box.isTrigger = trigger;
        return go;
    }

    static EnemyController Enemy(float x, float z = 0)
    {
        var go = Box("Enemy", "Enemy", x, false, z);
        go.layer = Level.EnemyLayer;
        go.AddComponent<Rigidbody>();
        var enemy = go.AddComponent<EnemyController>();
        enemy.damageEffect = Scene.Prefab("Hit");
        enemy.deathEffect = Scene.Prefab("Death");
        return enemy;
    }

    static BossController Boss(float x, float z = 0)
    {
        var boss = Box("Boss", "Boss", x, false, z).AddComponent<BossController>();
        boss.damageEffect = Scene.Prefab("BossHit");
        return boss;
    }

    static BreakebleWall Wall(float x, float y)
    {
        var go = Box("Wall", "BreakebleWall", x, false);
        // Raised to y so that only a shot aimed up reaches it.
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<Animator>();
        return go.AddComponent<BreakebleWall>();
    }

    static T Zone<T>(float x, string tag = "Untagged") where T : Component => Box(typeof(T).Name, tag, x, true).AddComponent<T>();

    static T Item<T>(float x) where T : Component
    {
        var go = Box(typeof(T).Name, "Untagged", x, true);
        go.AddComponent<AudioSource>();
        return go.AddComponent<T>();
    }

    static PickUp Pick(float x, int type, int value)
    {
        var pick = Item<PickUp>(x);
        pick.type = type;
        pick.value = value;
        return pick;
    }

    // A6: Ada's bullet flies from the muzzle the way she faces, damages and knocks back the enemy it touches, and is removed.
    [Fact]
    public void AdaBulletDamagesTheEnemyItTouchesAndIsRemoved()
    {
        EnemyController enemy = null;
        // false starts with Ada active instead of Nature.
        Play(() => enemy = Enemy(6), false);

        Press(KeyCode.F);
        var bullet = UnityEngine.Object.FindObjectOfType<Bullet>();
        Assert.Equal(new Vector3(1, 0, 0), bullet.direction);
        Assert.Equal(0.6f, bullet.transform.position.x, 1);
        Host.Frames(15);
        Assert.True(bullet == null);
        // The enemy starts at 20 (a punch of 5 leaves 15 in the punch test), so one bullet costs
        // 1.
        Assert.Equal(19f, Scene.Get<float>(enemy, "life"));
        Assert.True(enemy.transform.position.x > 6.5f);
        Assert.NotNull(GameObject.Find("Hit(Clone)"));
    }

    // A6: a bullet hurts a boss and a breakable wall too; aimed up (W) it flies up; missing, it ends at its range;
    // in a left-hand attack clip it leaves the second muzzle; while interacting Ada doesn't fire.
    [Fact]
    public void BulletHitsBossesAndWallsAimsUpAndEndsAtItsRange()
    {
        BossController boss = null;
        BreakebleWall wall = null;
        var player = Play(() => { boss = Boss(5); wall = Wall(0, 6); }, false);

        // The boss starts at 1000 (a punch of 5 leaves 995), so one bullet costs 1.
        Press(KeyCode.F, 15);
        Assert.Equal(999f, boss.HP);
        // Held for two frames before firing so the aim has turned up toward the wall at y 6.
        Host.Hold(KeyCode.W);
        Host.Frames(2);
        Press(KeyCode.F, 15);
        Host.Release(KeyCode.W);
        Assert.Equal(4, Scene.Get<int>(wall, "HP"));

        // Three frames of A turn Ada left. After 50 frames the bullet is past x -30, and 10 more
        // frames end it at its range.
        Press(KeyCode.A, 3);
        Press(KeyCode.F, 50);
        var bullet = UnityEngine.Object.FindObjectOfType<Bullet>();
        Assert.True(bullet.transform.position.x < -30);
        Host.Frames(10);
        Assert.True(bullet == null);

        var ada = (AdaController)player.ada;
        // Forcing layer 1 into this clip makes the shot leave bulletPosit2 rather than the first
        // muzzle.
        ada.anim.SetCurrentState(1, "AttackLeft90");
        Press(KeyCode.F);
        Assert.Equal(ada.bulletPosit2.transform.position, UnityEngine.Object.FindObjectOfType<Bullet>().origin);
        // 60 frames let the earlier bullet expire, so the lookup after the Interact press sees
        // only a new one.
        Host.Frames(60);
        ada.anim.SetCurrentState(0, "Interact");
        Press(KeyCode.F);
        Assert.Null(UnityEngine.Object.FindObjectOfType<Bullet>());
    }

    // A7: Nature's punches hit what is in the punch box for 5, 5, then 8; a press during a punch queues the next one.
    [Fact]
    public void NaturePunchComboDealsFiveFiveThenEight()
    {
        BossController boss = null;
        EnemyController enemy = null;
        // Boss at z -1 and enemy at z 1, both inside the punch box at x 2.
        var player = Play(() => { boss = Boss(2, -1); enemy = Enemy(2, 1); });
        var anim = player.nature.anim;

        Press(KeyCode.F, 12);
        Assert.Equal(995f, boss.HP);
        Assert.Equal(15f, Scene.Get<float>(enemy, "life"));
        // Pressed while the first punch is still playing, so it queues the second punch.
        Press(KeyCode.F, 25);
        Assert.Equal(990f, boss.HP);
        Assert.True(enemy.transform.position.x > 5);
        Press(KeyCode.F, 40);
        Assert.Equal(982f, boss.HP);
        // Still 15: after being knocked past x 5, the enemy was out of the punch box.
        Assert.Equal(15f, Scene.Get<float>(enemy, "life"));

        // 20 idle frames end the combo, so the next press starts over at 5 (982 to 977).
        Host.Frames(20);
        Assert.Contains("punchEnd", anim.Triggers);
        Assert.Equal(0, anim.GetLayerWeight(anim.GetLayerIndex("PunchLayer")));
        Press(KeyCode.F, 15);
        Assert.Equal(977f, boss.HP);
    }

    // A8: LeftShift: Ada dashes, then cools down; Nature's shield blocks a hit from the side she faces only.
    [Fact]
    public void AdaDashesAndNatureShieldsTheFacedSide()
    {
        var player = Play(() => { }, false);
        var ada = player.ada;
        Host.Hold(KeyCode.D);
        Host.Frames(5);
        float x = ada.transform.position.x;
        Press(KeyCode.LeftShift, 10);
        Assert.True(ada.transform.position.x - x > 3);
        x = ada.transform.position.x;
        // Pressed within the cooldown, so only walking moves her: under 1.5 in 10 frames, against
        // over 3 for the dash.
        Press(KeyCode.LeftShift, 10);
        Host.Release(KeyCode.D);
        Assert.True(ada.transform.position.x - x < 1.5f);

        // Q switches to Nature.
        Press(KeyCode.Q, 3);
        var nature = (NatureController)player.nature;
        Press(KeyCode.LeftShift);
        Assert.True(nature.isShield);
        // From direction 1, the side she faces, the hit is blocked and health stays 6. From -1 it
        // costs 2.
        nature.Damage(50f, 1, 2);
        Assert.Equal(6, player.health);
        Assert.Contains("shieldDamage", nature.anim.Triggers);
        nature.Damage(50f, -1, 2);
        Assert.Equal(4, player.health);
    }

    // A10: an attack area hurts; a kill zone costs a life: the hero revives at the checkpoint in the rebuilt
    // level; the last life lost loads "GameOver".
    [Fact]
    public void LostLifeRevivesAtTheCheckpointAndTheLastEndsTheGame()
    {
        var player = Play(() =>
        {
            // Passing the thorns at x 2 costs 1 health, 6 to 5.
            Box("Thorns", "EnemyAttack", 2, true);
            // The checkpoint at 4 is recorded before the kill zone at 8 is reached.
            Zone<CheckPoint>(4).anim = new GameObject("Flag").AddComponent<Animator>();
            Zone<ApplyDamage>(8);
        });
        var manager = UnityEngine.Object.FindObjectOfType<GameManager>();
        var nature = player.nature;
        Walk(player, KeyCode.D, 3);
        Assert.Equal(5, player.health);

        // Walk stops as soon as the hero is destroyed with the reloaded level.
        Walk(player, KeyCode.D, 100);
        Assert.Equal(2, player.lives);
        Assert.Equal(6, player.health);
        Assert.Contains(Level.Scene, Host.LoadedScenes);
        Host.Frames(30);
        // The old Nature is gone after the reload. The new one stands at the checkpoint, x 4, on
        // the floor.
        Assert.True(nature == null);
        Assert.Equal(4, player.nature.transform.position.x, 2);
        Assert.Equal(0, player.nature.transform.position.y, 1);
        // The GameManager survives the reload, and no second one exists.
        Assert.Same(manager, Assert.Single(UnityEngine.Object.FindObjectsOfType<GameManager>()));
        Assert.Equal("x2", GameObject.FindGameObjectWithTag("Lives").GetComponent<TextMeshProUGUI>().text);

        // Lives go 3, 2, 1, 0, and losing the last one loads GameOver.
        Walk(player, KeyCode.D, 100);
        Host.Frames(30);
        Assert.Equal(1, player.lives);
        Walk(player, KeyCode.D, 100);
        Host.Frame();
        Assert.Equal(0, player.lives);
        Assert.Equal("GameOver", SceneManager.GetActiveScene().name);
    }

    // A10: fake health takes a hit first; losing the last health point to an attack area costs a life, not the game.
    [Fact]
    public void FakeHealthAbsorbsFirstAndAnyLastHitCostsALife()
    {
        var player = Play(() => Box("Thorns", "EnemyAttack", 3, true));
        player.fakeHealth = 2;
        // A hit of 3 uses up the 2 fake points first; the remaining 1 takes health from 6 to 5.
        player.nature.Damage(3);
        Assert.Equal(0, player.fakeHealth);
        Assert.Equal(5, player.health);
        player.nature.Damage(4);
        Assert.Equal(1, player.health);

        // Health is 1 and the thorns take it. That costs a life (3 to 2) and restores health to 6
        // in the same scene.
        Walk(player, KeyCode.D, 100);
        Host.Frames(5);
        Assert.Equal(2, player.lives);
        Assert.Equal(6, player.health);
        Assert.Equal(Level.Scene, SceneManager.GetActiveScene().name);
    }

    // A10: after an attack area's hit, a second area hurts the hero only once her knockback time has passed.
    [Fact]
    public void AttackAreasHurtAgainOnlyAfterTheKnockbackTime()
    {
        var player = Play(() => { Box("Thorns", "EnemyAttack", 3, true); Box("Spikes", "EnemyAttack", 6, true); });
        var hero = player.nature.transform;
        // Placed directly, not walked, so only the chosen area is touched.
        hero.position = new Vector3(3, 0, 0);
        Host.Frames(2);
        Assert.Equal(5, player.health);
        hero.position = new Vector3(6, 0, 0);
        Host.Frames(2);
        // Still 5: the second area is ignored within the knockback time.
        Assert.Equal(5, player.health);
        Host.Seconds(0.4f);
        // Placed again so she overlaps the spikes once the 0.4 s wait is over.
        hero.position = new Vector3(6, 0, 0);
        Host.Frames(2);
        Assert.Equal(4, player.health);
    }

    // A11: touching a checkpoint records its place and plays its animation; a linear one only records going forward.
    [Fact]
    public void CheckpointsRecordLinearOnesOnlyForward()
    {
        CheckPoint back = null, first = null, second = null;
        var player = Play(() =>
        {
            back = Zone<CheckPoint>(-3);
            first = Zone<CheckPoint>(3);
            second = Zone<CheckPoint>(6);
            foreach (var cp in new[] { back, first, second }) cp.anim = cp.gameObject.AddComponent<Animator>();
            // Only the two ahead are linear with IDs 1 and 2. The one behind at -3 is not linear
            // and records whenever it is touched.
            first.linear = second.linear = true;
            first.ID = 1;
            second.ID = 2;
        });
        Walk(player, KeyCode.D, 4);
        Assert.Equal(3, player.checkPointPos.x);
        Assert.Equal(1, player.checkPointID);
        Assert.True(first.anim.GetBool("Activate"));
        Walk(player, KeyCode.D, 7);
        Assert.Equal(6, player.checkPointPos.x);

        // Walking back over the linear checkpoint with ID 1 does not replace ID 2.
        Walk(player, KeyCode.A, 1);
        Assert.Equal(6, player.checkPointPos.x);
        Assert.Equal(2, player.checkPointID);
        Walk(player, KeyCode.A, -4);
        Assert.Equal(-3, player.checkPointPos.x);
        Assert.True(back.anim.GetBool("Activate"));
    }

    // A12: pickups add health and fake health up to their max, collectibles give a life per threshold, and
    // their sound plays on once they are gone; power-ups buff both heroes' speed or damage for their time.
    [Fact]
    public void PickupsAndPowerUpsKeepTheirLimitsAndTime()
    {
        PowerUp speed = null, damage = null;
        var chime = new AudioClip();
        var player = Play(() =>
        {
            Pick(2, 0, 1).GetComponent<AudioSource>().clip = chime;
            Pick(3, 1, 2);
            Pick(4, 1, 2);
            Pick(5, 2, 6);
            Pick(6, 2, 6);
            speed = Item<PowerUp>(7);
            speed.type = 1;
            speed.time = 1;
            damage = Item<PowerUp>(-2);
            damage.type = 2;
            damage.time = 1;
        });
        // Health 6 to 4 first, so the type 0 pickup's 1 shows as 5.
        player.nature.Damage(2);
        Walk(player, KeyCode.D, 6.5f);
        // The two type 1 pickups of 2 would make 4, but fake health stops at 3.
        Assert.Equal(5, player.health);
        Assert.Equal(3, player.fakeHealth);
        // Two collectibles of 6 make 12: one life (3 to 4) with 2 points left over.
        Assert.Equal(4, player.lives);
        Assert.Equal(2, player.pickUpPoints);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<PickUp>());
        // The chime keeps playing after its pickup has been destroyed.
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<AudioSource>(), s => s.clip == chime && s.isPlaying);

        Walk(player, KeyCode.D, 7.5f);
        Assert.Equal(8, player.nature.buffSpeed);
        Assert.Equal(8, player.ada.buffSpeed);
        // 55 frames pass the power-up's 1 s, which is 50 frames.
        Host.Frames(55);
        Assert.Equal(0, player.nature.buffSpeed);

        // The damage power-up lies behind the start, at x -2.
        Walk(player, KeyCode.A, -2.5f);
        Assert.Equal(2, player.ada.buffDamage);
        Host.Frames(55);
        Assert.Equal(0, player.ada.buffDamage);
    }

    // A13: the weapon and the boots store their unlock in PlayerPrefs, reload Ada's skills from them and vanish;
    // the weapon shows a notification.
    [Fact]
    public void WeaponAndBootsUnlockThroughPlayerPrefs()
    {
        Notification note = null;
        AdaWeapon weapon = null;
        AdaBoots boots = null;
        var player = Play(() =>
        {
            weapon = Zone<AdaWeapon>(3);
            boots = Zone<AdaBoots>(6);
            note = new GameObject("Notification").AddComponent<Notification>();
            note.textUp = new GameObject("Up").AddComponent<Text>();
            note.textDown = new GameObject("Down").AddComponent<Text>();
        }, false);
        var ada = player.ada;
        ada.character.isSkill2 = ada.character.weaponState = false; // locked, as before the unlocks
        Walk(player, KeyCode.D, 3.5f);
        Assert.True(note.gameObject.activeSelf);
        Assert.Equal("Arma Laser", note.textDown.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Ada_Fire1"));
        Assert.True(weapon == null);
        Assert.True(ada.character.weaponState);
        Assert.False(ada.character.isSkill2);
        // Without the boots, LeftShift gives no dash.
        Press(KeyCode.LeftShift);
        Assert.Equal(0f, Scene.Get<float>(ada, "horizontalVelocity"));

        Walk(player, KeyCode.D, 6.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("Ada_Skill2"));
        Assert.True(boots == null);
        Assert.True(ada.character.isSkill2);
        Press(KeyCode.LeftShift);
        Assert.True(Scene.Get<float>(ada, "horizontalVelocity") > 0);
        // 80 frames let the notification hide itself.
        Host.Frames(80);
        Assert.False(note.gameObject.activeSelf);
    }

    // A14: the HUD shows health on the bar, "xN" lives and collectibles, and the active hero's icon.
    [Fact]
    public void HudShowsHealthCountersAndTheActiveHero()
    {
        GameObject ada = null, nature = null;
        var player = Play(() =>
        {
            Pick(3, 2, 4);
            ada = GameObject.FindGameObjectWithTag("Icn_Ada");
            nature = GameObject.FindGameObjectWithTag("Icn_B316");
        });
        var bar = UnityEngine.Object.FindObjectOfType<Slider>();
        // The bar starts at full health, 6.
        Assert.Equal(6, bar.value);
        Assert.False(ada.activeSelf);
        Assert.True(nature.activeSelf);

        player.nature.Damage(2);
        Walk(player, KeyCode.D, 3.5f);
        Assert.Equal(4, bar.value);
        Assert.Equal("x3", GameObject.Find("Lives").GetComponent<TextMeshProUGUI>().text);
        // Shows "x4" for one collectible of 4, so 4 stays under the life threshold.
        Assert.Equal("x4", GameObject.Find("Coletables").GetComponent<TextMeshProUGUI>().text);
        Press(KeyCode.Q, 2);
        Assert.True(ada.activeSelf);
        Assert.False(nature.activeSelf);
    }
}
