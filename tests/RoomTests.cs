/*
 * Scene tests for room scripts: pushable blocks and doors, typed text, room clearing, the
 * room-to-room camera, screen shake, timed destruction and the fun ball's collision callbacks.
 * Each test builds its own objects, runs frames, with arrow keys where the player must walk, and
 * checks the outcome.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoomTests : SceneTest
{
    /// <summary>
    /// The block has a solid box and a larger trigger box. After 40 frames up it has not moved;
    /// after 80 it is one cell up, the door is hidden and one new door is cloned. Walking left to
    /// the entrance puts the block back and shows the door.
    /// </summary>
    [Fact]
    public void APushedBlockOpensItsDoorAndTheBowRoomEntranceResetsIt()
    {
        Dungeon();
        GameObject door = Make("door", 3, 9), new_door = Make("new_door");
        Engine.MakePrefab(new_door);
        GameObject block = Make("block", 7, 4, "block");
        DungeonScene.Box(block, 1, 1);
        DungeonScene.Box(block, 1.4f, 1.4f, true);
        Pushable pushable = block.AddComponent<Pushable>();
        pushable.isTrigger = true;
        pushable.door = door;
        pushable.new_door = new_door;
        GameObject entrance = Make("entrance", 3, 4);
        DungeonScene.Box(entrance, 1, 1, true);
        entrance.AddComponent<ResetBowRoomEntrance>().block = block;
        Run(40, KeyCode.UpArrow);
        Assert.Equal(new Vector3(7, 4), block.transform.position);
        Run(40, KeyCode.UpArrow);
        Assert.Equal(new Vector3(7, 5), block.transform.position);
        Assert.False(door.activeSelf);
        Assert.Equal(1, Count("new_door(Clone)"));
        Run(60, KeyCode.LeftArrow);
        Assert.Equal(new Vector3(7, 4), block.transform.position);
        Assert.True(door.activeSelf);
    }

    /// <summary>
    /// Fifteen frames in, five characters are typed and the player is held. Both scripts come back
    /// once the text is complete, and the exit trigger empties the text.
    /// </summary>
    [Fact]
    public void TheOldMansTextIsTypedWhileThePlayerIsHeldAndClearedOnLeaving()
    {
        Dungeon();
        Text text = Make("text").AddComponent<Text>();
        text.text = "IT'S DANGEROUS";
        text.gameObject.AddComponent<TypewriterEffect>().TypingInterval = 0.05f;
        GameObject enter = Make("enter", 7, 3), exit = Make("exit", 7, 1);
        DungeonScene.Box(enter, 1, 1, true);
        DungeonScene.Box(exit, 1, 1, true);
        enter.AddComponent<EnterOldRoomTrigger>().text = text;
        exit.AddComponent<ExitOldManRoomTrigger>().text = text;
        Run(15, KeyCode.UpArrow);
        Assert.Equal("IT'S ", text.text);
        Assert.False(Get<Movement>().enabled || Get<PlayerAttack>().enabled);
        Run(40, KeyCode.UpArrow);
        Assert.Equal("IT'S DANGEROUS", text.text);
        Assert.True(Get<Movement>().enabled && Get<PlayerAttack>().enabled);
        Run(40, KeyCode.DownArrow);
        Assert.Equal("", text.text);
    }

    /// <summary>
    /// One of two enemies gone is not enough; after both, the item shows and the clear sound is
    /// written.
    /// </summary>
    [Fact]
    public void TheRoomClearsOnceAllItsEnemiesAreGone()
    {
        Dungeon();
        RoomClear room = Make("room").AddComponent<RoomClear>();
        room.ItemToSpawn = Make("item");
        room.ItemToSpawn.SetActive(false);
        room.room_clear_sound = DungeonScene.Clip("clear");
        room.Enemies = new[] { Foe(3, 3), Foe(5, 5) };
        Object.Destroy(room.Enemies[0]);
        Run(2);
        Assert.False(room.ItemToSpawn.activeSelf);
        Object.Destroy(room.Enemies[1]);
        Run(2);
        Assert.True(room.ItemToSpawn.activeSelf);
        Assert.Contains("sound: clear", output.ToString());
    }

    /// <summary>
    /// Moved to (17,12), the player is one room right and one room up. x changes on the first
    /// frame, 7.5 + 16 = 23.5, and y on the next, 5 + 11 = 16. ResetCam acts at once, with no frame
    /// run.
    /// </summary>
    [Fact]
    public void TheCameraFollowsThePlayerRoomToRoomAndResets()
    {
        GameObject cam = Make("camera", 7.5f, 5), player = Make("player", 7, 2);
        CameraController controller = cam.AddComponent<CameraController>();
        controller.player = player;
        Run(1);
        player.transform.position = new Vector3(17, 12);
        Run(1);
        Assert.Equal(new Vector3(23.5f, 5), cam.transform.position);
        Run(1);
        Assert.Equal(new Vector3(23.5f, 16), cam.transform.position);
        controller.ResetCam();
        Assert.Equal(new Vector3(7.5f, 5), cam.transform.position);
    }

    /// <summary>
    /// Shake puts the child 0.5 from the camera at once; after the shake the child rests on the
    /// camera's (5,5).
    /// </summary>
    [Fact]
    public void TheScreenShakeEndsAtItsOrigin()
    {
        Transform shaken = Make("shaken").transform;
        shaken.parent = Make("camera", 5, 5).transform;
        shaken.gameObject.AddComponent<ScreenShakeEffect>();
        Run(1);
        ScreenShakeEffect.Shake(0.1f, 0.5f);
        Assert.Equal(0.5f, shaken.localPosition.magnitude, 3);
        Run(10);
        Assert.Equal(new Vector3(5, 5), shaken.position);
    }

    [Fact]
    public void SelfDestructRemovesTheObjectAfterItsTime()
    {
        GameObject temporary = Make("temporary");
        temporary.AddComponent<SelfDestruct>().DestructTime = 0.5f;
        Run(25);
        Assert.True(temporary != null);
        Run(2);
        Assert.True(temporary == null);
    }

    /// <summary>
    /// The single OnCollisionEnter runs both callbacks, so the wall is added twice. The step sends
    /// it only when a touch begins, so staying in contact adds nothing. z stays 0 despite a
    /// starting z velocity of 1.
    /// </summary>
    [Fact]
    public void TheFunBallIsSteeredAndItsCollisionsGoToTheCallbacks()
    {
        GameObject ball = Make("ball"), wall = Make("wall", 2, 0);
        ball.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 1);
        DungeonScene.Box(ball, 1, 1);
        DungeonScene.Box(wall, 1, 1);
        ZALVATOFunBallController controller = ball.AddComponent<ZALVATOFunBallController>();
        controller.acceleration = 50;
        var hits = new List<GameObject>();
        controller.collision_callbacks.Add(c => hits.Add(c.gameObject));
        controller.collision_callbacks.Add(c => hits.Add(c.collider.gameObject));
        Run(30, KeyCode.RightArrow);
        Assert.Equal(new[] { wall, wall }, hits);
        Assert.Equal(0f, ball.transform.position.z);
    }
}
