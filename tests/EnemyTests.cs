/*
 * Scene tests for the enemy scripts. Each test places objects with Make, Foe and DungeonScene,
 * gives a script its fields, advances the scene with Run, then checks positions, health, active
 * flags, clone counts by name and the sound lines in the output. Where the outcome is random,
 * counts are checked against ranges.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest
{
    /// <summary>
    /// The Rigidbody lets the physics step move the fireball and report its contacts, since a pair
    /// needs a Rigidbody on one side. The fireball's hit detection is given the same statue sprite
    /// the block shows, and the fireball starts inactive.
    /// </summary>
    GameObject Fireball(Sprite statue)
    {
        GameObject fireball = Make("fireball");
        fireball.AddComponent<Rigidbody>();
        DungeonScene.Box(fireball, 0.5f, 0.5f, true);
        fireball.AddComponent<Hurtbox>();
        fireball.AddComponent<FireballHitDetection>().statue = statue;
        fireball.SetActive(false);
        return fireball;
    }

    /// <summary>
    /// The block at (5,3.5) carries the statue sprite. After 170 frames no fireball is active and
    /// the third has stopped between x 4 and 5, short of the block's centre at x 5.
    /// </summary>
    [Fact]
    public void TheDragonsFireballsReachThePlayerAndAStatueStopsOne()
    {
        Dungeon();
        Sprite statue = DungeonScene.Sprite("statue");
        GameObject block = Make("block", 5, 3.5f, "block");
        block.AddComponent<SpriteRenderer>().sprite = statue;
        DungeonScene.Box(block, 1, 1);
        DragonAttack dragon = Make("dragon", 2, 2).AddComponent<DragonAttack>();
        dragon.player = player;
        dragon.spread = 2;
        dragon.attack_interval = 2;
        dragon.fireballs = new[] { Fireball(statue), Fireball(statue), Fireball(statue) };
        Run(170);
        Assert.Equal(2f, Get<Health>().health);
        Assert.All(dragon.fireballs, f => Assert.False(f.activeSelf));
        Assert.InRange(dragon.fireballs[2].transform.position.x, 4, 5);
    }

    /// <summary>
    /// No Dungeon is built, so only these objects take part. Destroy removes the boss only at the
    /// end of a frame, so two more frames run before the bridges and reward must show.
    /// </summary>
    [Fact]
    public void TheBossGoneTheBridgesOpenTheWaterDrainsAndTheRewardShows()
    {
        EndGameActions end = Make("end").AddComponent<EndGameActions>();
        end.bridge = Make("bridge");
        end.bridge1 = Make("bridge1");
        end.water = Make("water");
        end.water1 = Make("water1");
        end.reward = Make("reward");
        end.boss = Make("boss");
        foreach (GameObject hidden in new[] { end.bridge, end.bridge1, end.reward }) hidden.SetActive(false);
        Run(2);
        Assert.True(end.water.activeSelf);
        Object.Destroy(end.boss);
        Run(2);
        Assert.True(end.bridge.activeSelf && end.bridge1.activeSelf && end.reward.activeSelf);
        Assert.False(end.water.activeSelf || end.water1.activeSelf);
    }

    /// <summary>
    /// While carried, the key's trigger box is off and the key sits at the carrier's (4,4). One
    /// frame after Damage(2) kills the carrier, it compares equal to null, as a destroyed Object
    /// does, and the box is on again.
    /// </summary>
    [Fact]
    public void AKilledCarrierDropsItsItem()
    {
        Dungeon();
        GameObject carrier = Foe(4, 4);
        GameObject key = Make("key");
        BoxCollider box = DungeonScene.Box(key, 1, 1, true);
        carrier.AddComponent<CarryItem>().item = key;
        Run(2);
        Assert.False(box.enabled);
        Assert.Equal(new Vector3(4, 4), key.transform.position);
        carrier.GetComponent<Health>().Damage(2);
        Run(1);
        Assert.True(carrier == null);
        Assert.True(box.enabled);
        Assert.Contains("sound: enemy_die", output.ToString());
    }

    /// <summary>
    /// The ranges come from the rates: 100 / 5 = 20 hearts, and half of the other 80 gives 40 bombs
    /// from the enemies and 40 rupees from the plain ones. With DropBombs, the bomb takes the
    /// rupee's place, so no rupee(Clone) appears.
    /// </summary>
    [Fact]
    public void DeadEnemiesDropAHeartOneTimeInFiveElseABombOrRupeeOneTimeInTwo()
    {
        Dungeon();
        GameObject bomb = Make("bomb_pickup"), heart = Make("plain_heart"), rupee = Make("plain_rupee");
        foreach (GameObject prefab in new[] { bomb, heart, rupee }) Engine.MakePrefab(prefab);
        for (int i = 0; i < 100; i++)
        {
            EnemyHealth health = Foe(20, 20).GetComponent<EnemyHealth>();
            health.DropBombs = true;
            health.BombPickup = bomb;
            health.health = 0;
            Health plain = Make("plain", 20, 20, "enemy").AddComponent<Health>();
            plain.DestroyOnDeath = true;
            plain.restoration_heart = heart;
            plain.rupee = rupee;
        }
        Run(2);
        Assert.InRange(Count("heart(Clone)"), 12, 28);
        Assert.InRange(Count("bomb_pickup(Clone)"), 30, 50);
        Assert.Equal(0, Count("rupee(Clone)"));
        Assert.InRange(Count("plain_heart(Clone)"), 12, 28);
        Assert.InRange(Count("plain_rupee(Clone)"), 30, 50);
    }

    /// <summary>
    /// The walls leave a corridor along y 1 with free cells from x 5 to 9. Over 1500 frames the
    /// walkers must reach both ends but never pass them, so low and high, starting at 7, end at
    /// exactly 5 and 9.
    /// </summary>
    [Fact]
    public void RandomWalkersKeepToTheGridBetweenWalls()
    {
        DungeonScene.Wall(7, 0, 5, 1);
        DungeonScene.Wall(7, 2, 5, 1);
        DungeonScene.Wall(4, 1, 1, 3);
        DungeonScene.Wall(10, 1, 1, 3);
        Transform grid = Make("grid", 7, 1).transform, lateral = Make("lateral", 7, 1).transform;
        grid.gameObject.AddComponent<RandomGridMovement>();
        lateral.gameObject.AddComponent<RandomLateralMovement>();
        float low = 7, high = 7;
        for (int frame = 0; frame < 1500; frame++)
        {
            Run(1);
            foreach (Transform walker in new[] { grid, lateral })
            {
                Assert.Equal(1f, walker.position.y);
                low = System.Math.Min(low, walker.position.x);
                high = System.Math.Max(high, walker.position.x);
            }
        }
        Assert.Equal(5f, low);
        Assert.Equal(9f, high);
    }

    /// <summary>
    /// A longest step within a tenth of 1/144 means the flyer moves about one unit a second.
    /// </summary>
    [Fact]
    public void TheFlyerKeepsClearOfWalls()
    {
        Dungeon();
        Transform flyer = Make("flyer", 7, 5).transform;
        flyer.gameObject.AddComponent<FlyingMovement>();
        for (int frame = 0; frame < 3000; frame++)
        {
            Run(1);
            Assert.InRange(flyer.position.x, 0.5f, 14.5f);
            Assert.InRange(flyer.position.y, 0.5f, 9.5f);
        }
        Assert.NotEqual(new Vector3(7, 5), flyer.position);
        // At 144 frames a second a frame's step shrinks with the frame time.
        Time.deltaTime = 1f / 144;
        float longest = 0;
        for (int frame = 0; frame < 2000; frame++)
        {
            Vector3 before = flyer.position;
            Run(1);
            longest = System.Math.Max(longest, (flyer.position - before).magnitude);
        }
        Assert.InRange(longest, 0.9f / 144, 1.1f / 144);
    }

    /// <summary>
    /// The camera's follow script is off and the camera is moved away, so only the reset can bring
    /// it to (7.5,5,-10). Health ends at 2.5 and no wallmaster clone is left.
    /// </summary>
    [Fact]
    public void AWallmasterCarriesThePlayerToTheEntranceAndResetsTheCamera()
    {
        Dungeon(1, 2);
        GameObject hand = Make("wallmaster");
        hand.AddComponent<SpriteRenderer>();
        hand.AddComponent<Animator>();
        DungeonScene.Box(hand, 0.8f, 0.8f, true);
        hand.AddComponent<WallmasterMovement>().MovementSpeed = 5;
        Engine.MakePrefab(hand);
        GameObject cam = Camera.main.gameObject;
        GameObject spawner = Make("spawner", 1, 5);
        DungeonScene.Box(spawner, 14, 9, true);
        WallmasterSpawner spawn = spawner.AddComponent<WallmasterSpawner>();
        spawn.player = player;
        spawn.wallmaster = hand;
        spawn.cam = cam;
        spawn.left = true;
        spawn.SpawnInterval = 0.5f;
        Run(1);
        cam.GetComponent<CameraController>().enabled = false;
        cam.transform.position = new Vector3(100, 100, -10);
        Run(150);
        Assert.Equal(new Vector3(40, 1), player.transform.position);
        Assert.Equal(2.5f, Get<Health>().health);
        Assert.True(Get<BoxCollider>().enabled && Get<PlayerAttack>().enabled);
        Assert.Equal(new Vector3(7.5f, 5, -10), cam.transform.position);
        Assert.Equal(0, Count("wallmaster(Clone)"));
    }
}
