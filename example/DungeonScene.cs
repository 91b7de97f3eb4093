// The editor's part: the scene that the engine would load, built in code. One walled room with
// the camera, the GameController, the fully equipped player, the HUD and one enemy.
using UnityEngine;
using UnityEngine.UI;

public static class DungeonScene
{
    /// <summary>
    /// These hold the objects of the latest Build; calling Build again replaces them but leaves the
    /// earlier objects in the scene.
    /// </summary>
    public static GameObject player;
    public static GameObject enemy;
    public static GameObject hud;
    public static Text health_text;
    public static Text keys_text;
    public static Text rupees_text;
    public static Image item_image;

    /// <summary>
    /// Make places objects on the z = 0 plane only; a caller that needs another depth sets the
    /// position again, as the camera does.
    /// </summary>
    public static GameObject Make(string name, float x, float y, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    public static BoxCollider Box(GameObject o, float width, float height, bool trigger = false)
    {
        BoxCollider box = o.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, 1);
        box.isTrigger = trigger;
        return box;
    }

    public static Sprite Sprite(string name)
    {
        return new Sprite { name = name };
    }

    public static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    public static GameObject Wall(float x, float y, float width, float height)
    {
        GameObject wall = Make("wall", x, y, "wall");
        wall.layer = LayerMask.NameToLayer("Wall");
        Box(wall, width, height);
        return wall;
    }

    /// <summary>
    /// A walker the ray gun can take over: it hurts the player, takes knockback and drops loot.
    /// </summary>
    public static GameObject Enemy(float x, float y)
    {
        GameObject e = Make("enemy", x, y, "enemy");
        e.AddComponent<SpriteRenderer>();
        e.AddComponent<Rigidbody>();
        // The box is a trigger, so it never blocks; contact with the player reaches the enemy's
        // scripts as trigger messages.
        Box(e, 0.8f, 0.8f, true);
        e.AddComponent<Hurtbox>();
        EnemyHealth health = e.AddComponent<EnemyHealth>();
        health.health = 2;
        health.DestroyOnDeath = true;
        health.damage_sound = Clip("enemy_hit");
        health.enemy_death_sound = Clip("enemy_die");
        health.restoration_heart = Prefab("heart");
        health.rupee = Prefab("rupee");
        e.AddComponent<RandomGridMovement>();
        e.AddComponent<MindControlMovement>();
        e.AddComponent<MindControlAttack>();
        e.AddComponent<Knockback>();
        return e;
    }

    /// <summary>
    /// Each prefab is tagged with its own name, so a heart and a rupee can be told apart by tag;
    /// their clones are named name + "(Clone)", which the drop test counts.
    /// </summary>
    static GameObject Prefab(string name)
    {
        GameObject o = Make(name, 0, 0, name);
        o.AddComponent<SpriteRenderer>().sprite = Sprite(name);
        Engine.MakePrefab(o);
        return o;
    }

    static GameObject Weapon(string name, string tag, float size)
    {
        GameObject o = Make(name, 0, 0, tag);
        o.AddComponent<SpriteRenderer>().sprite = Sprite(name);
        o.AddComponent<Rigidbody>();
        Box(o, size, size, true);
        return o;
    }

    public static void Build()
    {
        GameObject cam = Make("Main Camera", 7.5f, 5, "MainCamera");
        // The camera stays at z = -10, behind the plane of the room; the wallmaster test expects
        // this exact position after a reset.
        cam.transform.position = new Vector3(7.5f, 5, -10);
        cam.AddComponent<Camera>();
        CameraController cam_controller = cam.AddComponent<CameraController>();

        // The four walls enclose a 16 by 11 room centred on (7.5, 5); their inner faces lie at x =
        // 0.5 and 14.5 and at y = 0.5 and 9.5, the bounds the flyer test checks.
        Wall(7.5f, 0, 16, 1);
        Wall(7.5f, 10, 16, 1);
        Wall(0, 5, 1, 11);
        Wall(15, 5, 1, 11);

        player = Make("player", 7, 2, "Player");
        player.AddComponent<SpriteRenderer>().sprite = Sprite("link_sprites_0");
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody>();
        // This box is solid, unlike the enemy's trigger box, so a wall gives the player collision
        // messages.
        Box(player, 0.8f, 0.8f);
        player.AddComponent<ArrowKeyMovement>();
        player.AddComponent<InputToAnimator>();
        PlayerAttack attack = player.AddComponent<PlayerAttack>();
        Health health = player.AddComponent<Health>();
        health.health = 3;
        health.low_health_sound = Clip("low_health");
        Inventory inventory = player.AddComponent<Inventory>();
        inventory.bomb_count = 3;
        player.AddComponent<Hitbox>();
        cam_controller.player = player;

        attack.downAttack = Sprite("link_attack_down");
        attack.leftAttack = Sprite("link_attack_left");
        attack.upAttack = Sprite("link_attack_up");
        attack.rightAttack = Sprite("link_attack_right");
        attack.sword_throw_sound = Clip("sword_slash");
        attack.flying_sword_sound = Clip("sword_shoot");
        attack.bomb_place_sound = Clip("bomb_drop");
        attack.bomb_explode_sound = Clip("bomb_blow");

        attack.swordObj = Weapon("sword", "sword", 0.8f);
        attack.swordObj.AddComponent<ProjectileHitDetector>().projDamage = 1;
        Engine.MakePrefab(attack.swordObj);
        attack.bow = Make("bow", 0, 0);
        attack.bow.AddComponent<SpriteRenderer>().sprite = Sprite("bow");
        attack.arrow = Weapon("arrow", "arrow", 0.5f);
        attack.arrow.AddComponent<ProjectileHitDetector>().projDamage = 1;
        attack.arrow.SetActive(false);
        attack.bomb = Make("bomb", 0, 0);
        attack.bomb.AddComponent<SpriteRenderer>().sprite = Sprite("bomb");
        attack.bomb.SetActive(false);
        GameObject blast = Make("blast", 0, 0);
        Box(blast, 3, 3, true);
        blast.AddComponent<Explosion>();
        // Parenting keeps the world position; both objects sit at the origin, so the blast ends
        // centred on the bomb and moves with it.
        blast.transform.parent = attack.bomb.transform;
        blast.SetActive(false);
        attack.boomerang = Weapon("boomerang", "boomerangWeapon", 0.5f);
        attack.boomerang.AddComponent<BoomerangMovement>().thrower = player;
        attack.raygun = Make("raygun", 0, 0);
        attack.raygun.AddComponent<SpriteRenderer>().sprite = Sprite("raygun");
        attack.raygun.SetActive(false);
        attack.beam = Weapon("beam", "beam", 0.5f);
        attack.beam.AddComponent<BeamHitDetector>();
        attack.beam.SetActive(false);

        GameController game = Make("GameController", 0, 0).AddComponent<GameController>();
        game.player = player;
        game.player_health_component = health;

        hud = Make("HUD", 0, 0);
        // The RectTransform replaces the HUD's Transform, so the pieces parented below hang from
        // it.
        hud.AddComponent<RectTransform>();
        hud.AddComponent<LerpToDesiredUIPosition>();
        health_text = Make("Health", 0, 0).AddComponent<Text>();
        health_text.gameObject.AddComponent<HealthDisplayer>().player_health = health;
        keys_text = Make("Keys", 0, 0).AddComponent<Text>();
        keys_text.gameObject.AddComponent<KeyDisplayer>().inventory = inventory;
        rupees_text = Make("Rupees", 0, 0).AddComponent<Text>();
        rupees_text.gameObject.AddComponent<RupeeDisplayer>().inventory = inventory;
        item_image = Make("Item", 0, 0).AddComponent<Image>();
        ScorePanelController panel = hud.AddComponent<ScorePanelController>();
        panel.player = player;
        panel.zweaponImage = item_image.gameObject;
        panel.bowSprite = Sprite("bow");
        panel.bombSprite = Sprite("bomb");
        panel.boomerangSprite = Sprite("boomerang");
        panel.raygunSprite = Sprite("raygun");
        // The pieces are parented last, after every one exists; all sit at the origin, so
        // parenting leaves their positions unchanged.
        foreach (Component part in new Component[] { health_text, keys_text, rupees_text, item_image })
        {
            part.transform.parent = hud.transform;
        }

        // At (7, 7), the enemy starts 5 units above the player at (7, 2), inside the room.
        enemy = Enemy(7, 7);
    }
}
