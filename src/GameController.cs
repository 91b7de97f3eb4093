/*
 * Runs global checks each frame. It reloads the current scene when the player's health reaches
 * zero, toggles god mode on key 1, and switches between the Dungeon and CustomLevel scenes on key
 * 4. Turning god mode on disables the player's Hitbox and saves inventory counts, weapon flags and
 * the equipped item into the old_ fields. Turning it off writes them back. While it is on, the
 * counts are overwritten every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public Health player_health_component;
    public bool god_mode;
    public GameObject player;

    /// <summary>
    /// The old_ fields are filled only at the moment god mode is switched on. They are read back
    /// when it is switched off.
    /// </summary>
    private int old_key_count;
    private int old_rupee_count;
    private int old_bomb_count;
    private bool old_bow_collected;
    private bool old_boomerang_collected;
    private bool old_raygun_collected;
    private PlayerAttack.Equipable old_equipped;
    Inventory player_inv;
    Hitbox player_hitbox; //disable this to make player invulnerable

    // Start is called before the first frame update
    void Start()
    {
        player_inv = player.GetComponent<Inventory>();
        player_hitbox = player.GetComponent<Hitbox>();
    }

    void Update()
    {
        if (player_health_component.health <= 0)
        {
            // Reloading by build index restarts the active scene, so all objects in it return to
            // their scene state.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);//reload scene
        }

        if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1))
        {
            // One press flips the flag. Which branch runs depends on the new value.
            god_mode = !god_mode;

            if (god_mode)
            {
                player_hitbox.enabled = false;
                old_rupee_count = player_inv.GetRupees();
                old_key_count = player_inv.GetKeys();
                old_bomb_count = player_inv.GetBombs();
                old_bow_collected = player.GetComponent<PlayerAttack>().bowCollected;
                old_boomerang_collected = player.GetComponent<PlayerAttack>().boomerangCollected;
                old_raygun_collected = player.GetComponent<PlayerAttack>().raygunCollected;
                player.GetComponent<PlayerAttack>().bowCollected = true;
                player.GetComponent<PlayerAttack>().boomerangCollected = true;
                // The raygun is granted only in the CustomLevel scene. Elsewhere it keeps its
                // current value.
                if (SceneManager.GetActiveScene().name == "CustomLevel")
                {
                    player.GetComponent<PlayerAttack>().raygunCollected = true;
                }
                // equipped is saved here but not changed while god mode is on. It is restored on
                // exit.
                old_equipped = player.GetComponent<PlayerAttack>().equipped;
            }
            else //resetting
            {
                player_hitbox.enabled = true;
                player_inv.SetRupees(old_rupee_count);
                player_inv.SetKeys(old_key_count);
                player_inv.SetBombs(old_bomb_count);
                player.GetComponent<PlayerAttack>().bowCollected = old_bow_collected;
                player.GetComponent<PlayerAttack>().boomerangCollected = old_boomerang_collected;
                player.GetComponent<PlayerAttack>().raygunCollected = old_raygun_collected;
                player.GetComponent<PlayerAttack>().equipped = old_equipped;
            }
        }
		else if (Input.GetKeyDown(KeyCode.Alpha4) || Input.GetKeyDown(KeyCode.Keypad4))
		{
			// Any scene other than Dungeon loads Dungeon, so key 4 alternates between the two.
			if(SceneManager.GetActiveScene().name == "Dungeon")
			{
				SceneManager.LoadScene("CustomLevel");
			}
			else
			{
				SceneManager.LoadScene("Dungeon");
			}
            
		}
        // This runs after the key handling on every frame, so while god mode is on the player
        // holds 255 rupees, 255 keys and 8 bombs, whatever is spent.
        if (god_mode)
        {
            player_inv.SetRupees(255);
            player_inv.SetKeys(255);
            player_inv.SetBombs(8);
        }
    }
}
