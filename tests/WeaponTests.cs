/*
 * Each test builds a scene through the SceneTest helpers, drives it with Run for a set number of
 * frames and key presses, then checks health, positions, enabled components, live clones and the
 * sounds printed to the captured output. Sword, boomerang and ray gun tests work in the loaded
 * dungeon. The Goriya tests build their own enemies outside any loaded scene. Frame counts are
 * part of each test, so assertions hold only after the stated number of Run frames.
 */
using UnityEngine;
using Xunit;

public class WeaponTests : SceneTest
{
    [Fact]
    public void ASwordStabHurtsThenKnocksBackOrStunsFromTheSide()
    {
        Dungeon(7, 5);
        // This foe stands one tile below the player at (7, 5), and moveDown turns it toward the
        // player.
        GameObject facing = Foe(7, 4);
        Vector3 step = Vector3.zero;
        facing.GetComponent<GridMovement>().moveDown(ref step);
        Run(1, KeyCode.X);
        Run(30);
        Assert.Equal(1f, facing.GetComponent<Health>().health);
        // Below 3 means the stab moved the foe more than one tile down from y 4.
        Assert.True(facing.transform.position.y < 3);

        GameObject side = Foe(7, 4);
        // This foe is turned right, side-on to the player, so the stab should stun it rather than
        // push it.
        side.GetComponent<GridMovement>().moveRight(ref step);
        Run(1, KeyCode.X);
        Run(1);
        Assert.False(side.GetComponent<RandomGridMovement>().enabled);
        // After one frame the stunned foe has moved neither tile nor random movement; 60 further
        // frames bring the movement back.
        Assert.Equal(new Vector3(7, 4), side.transform.position);
        Run(60);
        Assert.True(side.GetComponent<RandomGridMovement>().enabled);
    }

    [Fact]
    public void TheSwordFliesOnlyAtFullHealthAndAWallStopsIt()
    {
        Dungeon();
        Get<SpriteRenderer>().sprite = DungeonScene.Sprite("link_sprites_2");
        Run(1, KeyCode.X);
        Run(25);
        Assert.Contains("sound: sword_shoot", output.ToString());
        Assert.Equal(1, Count("sword(Clone)"));
        Run(100);
        // The clone is gone within the next 100 frames, after flying from (7, 2).
        Assert.Equal(0, Count("sword(Clone)"));

        Get<Health>().health = 2;
        Run(1, KeyCode.X);
        Run(25);
        Assert.Equal(0, Count("sword(Clone)"));
        // Splitting on the sound name gives one more piece than there are matches, so 2 means the
        // second press made no shoot sound.
        Assert.Equal(2, output.ToString().Split("sword_shoot").Length);
    }

    [Fact]
    public void TheBoomerangOpensTheTargetsDoorAndAppliesWeaponEffects()
    {
        Dungeon();
        GameObject door = Make("door");
        // The foes added at y 4 and 5 lie between the player at (7, 2) and this trigger box at (7,
        // 6).
        GameObject target = Make("target", 7, 6);
        DungeonScene.Box(target, 1, 1, true);
        target.AddComponent<TargetHitDetection>().door = door;
        target.GetComponent<TargetHitDetection>().unlock_secret_sound = DungeonScene.Clip("secret");
        GameObject stunned = Foe(7, 4);
        GameObject killed = Foe(7, 5);
        stunned.AddComponent<WeaponEffects>().BoomerangStun = true;
        killed.AddComponent<WeaponEffects>().BoomerangKill = true;
        Get<PlayerAttack>().boomerangCollected = true;
        Run(13, KeyCode.UpArrow);
        Run(1, KeyCode.Alpha7);
        Run(1, KeyCode.Z);
        Run(30);
        Assert.False(door.activeSelf);
        Assert.Contains("sound: secret", output.ToString());
        // Unity's overloaded == reports a destroyed object as null.
        Assert.True(killed == null);
        Assert.False(stunned.GetComponent<RandomGridMovement>().enabled);
        Run(30);
        Assert.False(Get<PlayerAttack>().boomerang.activeSelf);
    }

    /// <summary>
    /// The helper returns the boomerang, not the Goriya, because a throw shows up as the boomerang
    /// turning active. The thrower link leads back to the Goriya.
    /// </summary>
    GameObject Goriya(bool controllable)
    {
        GameObject goriya = Make("goriya", 0, 0, "enemy");
        goriya.AddComponent<SpriteRenderer>();
        goriya.AddComponent<Animator>();
        goriya.AddComponent<RandomGridMovement>().randUpperBound = 1;
        if (controllable) goriya.AddComponent<MindControlMovement>();
        goriya.AddComponent<GoriyaAnimator>();
        GameObject boomerang = Make("boomerang");
        boomerang.AddComponent<BoomerangMovement>().thrower = goriya;
        goriya.AddComponent<GoriyaAttack>().Boomerang = boomerang;
        Vector3 pos = Vector3.zero;
        // Facing left here is what the move_left check in the test below expects.
        goriya.GetComponent<GridMovement>().moveLeft(ref pos);
        return boomerang;
    }

    [Fact]
    public void AGoriyaFacesItsWayAndThrowsFasterWhenMindControllable()
    {
        GameObject plain = Goriya(false), controllable = Goriya(true);
        int plainThrows = 0, controllableThrows = 0;
        for (int frame = 0; frame < 500; frame++)
        {
            // The state is read before each frame, so only an inactive-to-active change counts as
            // one throw.
            bool plainOut = plain.activeSelf, controllableOut = controllable.activeSelf;
            Run(1);
            if (!plainOut && plain.activeSelf) plainThrows++;
            if (!controllableOut && controllable.activeSelf) controllableThrows++;
        }
        Assert.InRange(plainThrows, 2, 3);
        Assert.InRange(controllableThrows, 8, 10);
        Animator animator = plain.GetComponent<BoomerangMovement>().thrower.GetComponent<Animator>();
        Assert.True(animator.GetBool("move_left"));
        Assert.False(animator.GetBool("move_up"));
    }

    [Fact]
    public void TheRayGunTakesOverAnEnemyThatTheArrowsSteer()
    {
        Dungeon();
        GameObject controlled = Foe(7, 5), victim = Foe(8, 5);
        GameObject door = Make("door");
        GameObject block = Make("block", 8, 7, "block");
        DungeonScene.Box(block, 1, 1);
        DungeonScene.Box(block, 1.4f, 1.4f, true);
        Pushable pushable = block.AddComponent<Pushable>();
        pushable.enemyPushableOnly = pushable.isTrigger = true;
        pushable.door = door;
        Get<SpriteRenderer>().sprite = DungeonScene.Sprite("link_sprites_2");
        Get<PlayerAttack>().raygunCollected = true;
        Run(1, KeyCode.Alpha8);
        Run(1, KeyCode.Z);
        Run(20);
        Assert.True(controlled.GetComponent<MindControlMovement>().IsControlled());
        Run(13, KeyCode.RightArrow);
        // The arrows moved the controlled foe one tile right while the player stayed put, as
        // checked below.
        Assert.Equal(new Vector3(8, 5), controlled.transform.position);
        Assert.Equal(1f, victim.GetComponent<Health>().health);
        Run(80, KeyCode.UpArrow);
        // Steering up pushes the enemy-only block from (8, 7) to (8, 8), which hides the door.
        Assert.Equal(new Vector3(8, 8), block.transform.position);
        Assert.False(door.activeSelf);
        Assert.Equal(new Vector3(7, 2), player.transform.position);
        Run(1, KeyCode.Z);
        // A second Z press releases the foe and gives both the foe and the player their own
        // movement back.
        Assert.False(controlled.GetComponent<MindControlMovement>().IsControlled());
        Assert.True(controlled.GetComponent<RandomGridMovement>().enabled);
        Assert.True(Get<ArrowKeyMovement>().enabled);
        // An enemy that the ray gun can't take over doesn't push it.
        controlled.SetActive(false);
        pushable.Reset();
        // The bat has no MindControlMovement, so the test expects the block at (8, 7) after it
        // walks left.
        GameObject bat = Make("bat", 9, 7, "enemy");
        bat.AddComponent<Rigidbody>();
        DungeonScene.Box(bat, 0.8f, 0.8f, true);
        Run(60, KeyCode.LeftArrow);
        Assert.Equal(new Vector3(8, 7), block.transform.position);
    }

    [Fact]
    public void ABeamThatMeetsAWallFreesThePlayer()
    {
        Dungeon();
        Get<PlayerAttack>().raygunCollected = true;
        Run(1, KeyCode.Alpha8);
        Run(1, KeyCode.Z);
        Assert.False(Get<ArrowKeyMovement>().enabled);
        Run(10);
        // Within 10 frames the beam has hit a wall and the player can move again.
        Assert.True(Get<ArrowKeyMovement>().enabled);
        Assert.False(Get<PlayerAttack>().beam.activeSelf);
        Assert.False(Get<PlayerAttack>().raygun.activeSelf);
    }
}
