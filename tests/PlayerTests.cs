/*
 * Scene tests for the player. Keys given to Run drive movement, items, god mode and scene
 * switching, and the checks read the player's components through Get, the HUD texts on
 * DungeonScene and the sound lines in the output.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerTests : SceneTest
{
    /// <summary>
    /// Thirteen frames of the right arrow move the player one cell to x 8. Held longer, the player
    /// stops at x 14. With no key, the animator's speed drops to 0.
    /// </summary>
    [Fact]
    public void ArrowKeysStepTheGridUntilAWall()
    {
        Dungeon();
        Run(13, KeyCode.RightArrow);
        Assert.Equal(new Vector3(8, 2), player.transform.position);
        Assert.Equal(1f, Get<Animator>().GetFloat("horizontal_input"));
        Run(200, KeyCode.RightArrow);
        Assert.Equal(new Vector3(14, 2), player.transform.position);
        Run(1);
        Assert.Equal(0f, Get<Animator>().speed);
    }

    /// <summary>
    /// With no rupees the bow fires nothing. With 2 rupees one shot leaves 1, and 40 frames later
    /// the enemy at (7,5) is down to 1 health.
    /// </summary>
    [Fact]
    public void AnArrowCostsARupeeAndHurts()
    {
        Dungeon();
        GameObject enemy = Foe(7, 5);
        Get<SpriteRenderer>().sprite = DungeonScene.Sprite("link_sprites_2");
        Get<PlayerAttack>().bowCollected = true;
        Run(1, KeyCode.Alpha5);
        Run(1, KeyCode.Z);
        Assert.False(Get<PlayerAttack>().arrow.activeSelf);
        Get<Inventory>().SetRupees(2);
        Run(1);
        Run(1, KeyCode.Z);
        Assert.Equal(1, Get<Inventory>().GetRupees());
        Run(40);
        Assert.Equal(1f, enemy.GetComponent<Health>().health);
    }

    /// <summary>
    /// Fifty frames on, the blast sound has been written and the enemy at (8,1) compares equal to
    /// null.
    /// </summary>
    [Fact]
    public void ABombCostsABombAndItsBlastKills()
    {
        Dungeon();
        GameObject enemy = Foe(8, 1);
        Run(1, KeyCode.Z);
        Run(20);
        Run(1, KeyCode.Z);
        Assert.Equal(2, Get<Inventory>().GetBombs());
        Run(50);
        Assert.Contains("sound: bomb_blow", output.ToString());
        Assert.True(enemy == null);
    }

    /// <summary>
    /// Each touch takes one point: from 2 to 1 here, which also plays the low-health sound.
    /// </summary>
    [Fact]
    public void AnEnemysTouchHurtsOnceAndKnocksBack()
    {
        Dungeon(7, 4);
        Run(5, KeyCode.DownArrow);
        GameObject enemy = Foe(7, 4.1f);
        Run(1, KeyCode.DownArrow);
        Assert.Equal(2f, Get<Health>().health);
        Assert.True(player.transform.position.y < 3);
        // Knocked back mid-step, it walks back onto the grid and stops beside the wall.
        Run(100, KeyCode.DownArrow);
        Assert.Equal(new Vector3(7, 1), player.transform.position);
        Assert.Equal("Health: 2", DungeonScene.health_text.text);
        // Gliding down beside the wall, a push from above would end in the wall, so it is not taken.
        Run(13, KeyCode.UpArrow);
        Run(5, KeyCode.DownArrow);
        enemy.transform.position = new Vector3(7, 2.1f);
        Run(1, KeyCode.DownArrow);
        Assert.Equal(1f, Get<Health>().health);
        Assert.InRange(player.transform.position.y, 1, 1.6f);
        Assert.Contains("sound: low_health", output.ToString());
        // The touch goes on, but hits are ignored for the invulnerable time.
        enemy.transform.position = new Vector3(7, 1.5f);
        Run(30);
        Assert.Equal(1f, Get<Health>().health);
    }

    /// <summary>
    /// The reload destroys the old player object, while Get finds the new player at health 3.
    /// </summary>
    [Fact]
    public void DeathReloadsTheScene()
    {
        Dungeon();
        GameObject dead = player;
        Get<Health>().health = 0;
        Run(1);
        Assert.True(dead == null);
        Assert.Equal(3f, Get<Health>().health);
        Assert.Equal("Dungeon", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// The 4 rupees set before god mode come back when it is turned off, along with 3 bombs, no bow
    /// and an enabled hitbox. The ray gun is not given in the Dungeon scene.
    /// </summary>
    [Fact]
    public void GodModeFillsThenRestores()
    {
        Dungeon();
        Get<Inventory>().SetRupees(4);
        Run(1, KeyCode.Alpha1);
        Run(1, KeyCode.Z);
        Assert.Equal(8, Get<Inventory>().GetBombs());
        Assert.Equal(255, Get<Inventory>().GetKeys());
        Assert.False(Get<Hitbox>().enabled);
        Assert.True(Get<PlayerAttack>().boomerangCollected);
        Assert.False(Get<PlayerAttack>().raygunCollected);
        Run(1, KeyCode.Alpha1);
        Assert.Equal(4, Get<Inventory>().GetRupees());
        Assert.Equal(3, Get<Inventory>().GetBombs());
        Assert.False(Get<PlayerAttack>().bowCollected);
        Assert.True(Get<Hitbox>().enabled);
    }

    /// <summary>
    /// In CustomLevel, god mode does give the ray gun.
    /// </summary>
    [Fact]
    public void LevelSwitchGoesBackAndForthAndTheRayGunComesInCustomLevel()
    {
        Dungeon();
        Run(1, KeyCode.Alpha4);
        Assert.Equal("CustomLevel", SceneManager.GetActiveScene().name);
        Run(1, KeyCode.Alpha1);
        Assert.True(Get<PlayerAttack>().raygunCollected);
        Run(1, KeyCode.Alpha4);
        Assert.Equal("Dungeon", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Sixty frames after each Space press the panel has slid to about x -271.5, then back to about
    /// 0.
    /// </summary>
    [Fact]
    public void CountersShowAndSpaceSlidesThePanel()
    {
        Dungeon();
        Get<Inventory>().SetRupees(7);
        Get<Inventory>().SetKeys(2);
        Run(1, KeyCode.Space);
        Assert.Equal("Rupees: 7", DungeonScene.rupees_text.text);
        Assert.Equal("Keys: 2", DungeonScene.keys_text.text);
        Run(60);
        RectTransform panel = DungeonScene.hud.GetComponent<RectTransform>();
        Assert.InRange(panel.anchoredPosition.x, -272, -271);
        Run(1, KeyCode.Space);
        Run(60);
        Assert.InRange(panel.anchoredPosition.x, -1, 0);
    }

    [Fact]
    public void TheItemImageShowsTheEquippedItem()
    {
        Dungeon();
        Run(1);
        Assert.Equal("bomb", DungeonScene.item_image.sprite.name);
        Get<PlayerAttack>().boomerangCollected = true;
        Run(1, KeyCode.Alpha7);
        Assert.Equal("boomerang", DungeonScene.item_image.sprite.name);
    }
}
