/*
 * Handles the player's attacks and item switching from keyboard input each frame: X swings the
 * sword, Z uses whichever item is equipped, and keys 5 to 8 change the equipped item, with the
 * bow, boomerang and ray gun gated by their collected flags. The sword, bow, bomb and ray gun
 * coroutines share one pattern: clear canAttack, turn off movement and the Animator, call
 * calcAttackDirection to pick a direction from the current sprite's name and show an attack
 * sprite, then restore the saved sprite and re-enable everything. The sword is instantiated fresh
 * on each swing, while the bow, arrow, bomb, ray gun and beam are existing objects that are
 * rotated for the attack and rotated back afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerAttack : MonoBehaviour
{
    public GameObject swordObj;
    public GameObject bow;
    public GameObject arrow;
    public GameObject bomb;
    public GameObject boomerang;
    public GameObject raygun;
    public GameObject beam;

    public Sprite downAttack;
    public Sprite leftAttack;
    public Sprite upAttack;
    public Sprite rightAttack;

    public AudioClip sword_throw_sound;
    public AudioClip flying_sword_sound;
    public AudioClip bomb_place_sound;
    public AudioClip bomb_explode_sound;
    
    /// <summary>
    /// Lock shared by all attack coroutines; a new attack cannot start until the running one sets
    /// this back to true. BoomerangAttack never changes it.
    /// </summary>
    private bool canAttack = true;
    /// <summary>
    /// Allows only one bomb out at a time; it is false from placement until the blast finishes.
    /// </summary>
    private bool noBombOut = true;

    /// <summary>
    /// Last direction chosen by calcAttackDirection; it is passed to projectile hit detectors and
    /// returned by GetAttackDir.
    /// </summary>
    private Vector2 attack_dir = Vector2.zero;

    public float swordFlySpeed = 3f;

    public float arrowFlySpeed = 4f;

    public bool boomerangCollected;

    public bool bowCollected;

    public bool raygunCollected;

    /// <summary>
    /// Shared by every running SwordAttack, so at most one sword is in flight at a time.
    /// </summary>
    private bool swordInAir;
    private Rigidbody swordrb;
    private SpriteRenderer spriteRend;

    public enum Equipable { None, Bow, Bomb, Boomerang, Raygun };

    public Equipable equipped = Equipable.Bomb;

    // Start is called before the first frame update
    void Start()
    {
        spriteRend = GetComponent<SpriteRenderer>();
        bow.SetActive(false);
        boomerang.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Attack by tapping x
        if(Input.GetKeyDown(KeyCode.X) && canAttack){
            // Only one branch runs per frame, and X is checked first, so pressing X and Z together
            // only swings the sword. Equipping bombs needs no collected flag.
            StartCoroutine(SwordAttack());
        }
        else if(Input.GetKeyDown(KeyCode.Z) && canAttack && equipped == Equipable.Bow){
            StartCoroutine(BowAttack());
        }
        else if(Input.GetKeyDown(KeyCode.Z) && canAttack && noBombOut && equipped == Equipable.Bomb){
            StartCoroutine(BombAttack());
        }
        else if(Input.GetKeyDown(KeyCode.Z) && canAttack && equipped == Equipable.Boomerang){
            BoomerangAttack();
        }
        else if(Input.GetKeyDown(KeyCode.Z) && canAttack && equipped == Equipable.Raygun){
            StartCoroutine(RayGunAttack());
        }
        // Equip bow if you've got it
        else if(Input.GetKeyDown(KeyCode.Alpha5) && bowCollected){
            equipped = Equipable.Bow;
        }
        // Equip bombs
        else if(Input.GetKeyDown(KeyCode.Alpha6)){
            equipped = Equipable.Bomb;
        }
        // Equip boomerang if you've got it
        else if(Input.GetKeyDown(KeyCode.Alpha7) && boomerangCollected){
            equipped = Equipable.Boomerang;
        }
        // Equip ray gun if you've got it
        else if(Input.GetKeyDown(KeyCode.Alpha8) && raygunCollected){
            equipped = Equipable.Raygun;
        }
    }

    /// <summary>
    /// Spawns a sword beside the player for a 0.4 s swing, then launches it only if health is at
    /// maximum and no other sword is already flying; otherwise the sword is destroyed. A launched
    /// sword is tracked until its hit detector reports a hit or it is destroyed elsewhere, and then
    /// swordInAir is cleared.
    /// </summary>
    IEnumerator SwordAttack(){

        canAttack = false;
        // Saved before calcAttackDirection replaces the sprite, so it can be restored after the
        // swing.
        Sprite currSprite = spriteRend.sprite;

        // Weapon offset
        Vector3 swordOffset = Vector3.zero;

         // Angle of weapon
        int zRot = 0;

        // Disable Movement
        GetComponent<Movement>().enabled = false;
        GetComponent<Animator>().enabled = false;

        // Set offset and rotation values
        calcAttackDirection(spriteRend.sprite.name, ref swordOffset, ref zRot);
  
        // Sword does not follow player on attack
        GameObject sword = Instantiate(swordObj);
        // swordrb is a field, so each new swing overwrites it.
        swordrb = sword.GetComponent<Rigidbody>();
        swordrb.velocity = Vector3.zero;

        sword.transform.Rotate(new Vector3(0, 0, zRot));
        sword.transform.position = this.transform.position + swordOffset;
        sword.GetComponent<ProjectileHitDetector>().attack_dir = attack_dir;
        sword.SetActive(true);
        AudioSource.PlayClipAtPoint(sword_throw_sound, Camera.main.transform.position);
        yield return new WaitForSeconds(0.4f);
        //launch sword here
        if(GetComponent<Health>().health == GetComponent<Health>().GetMaxHealth()){
            if(!swordInAir){
                // Offset is a unit vector, so facing left with swordFlySpeed 3 gives a velocity of
                // (-3, 0, 0).
                swordrb.velocity = swordOffset * swordFlySpeed;
                swordInAir = true;
            }
            else{
                sword.SetActive(false);
                Destroy(sword.gameObject);
            }
        }
        else {
            sword.SetActive(false);
            Destroy(sword.gameObject);
        }
       
     
        spriteRend.sprite = currSprite;
        GetComponent<Movement>().enabled = true;
        GetComponent<Animator>().enabled = true;
        canAttack = true;

        // Control and the sprite are already restored at this point, so the player can act while
        // the thrown sword is still flying.
        if(swordInAir && sword != null && swordrb.velocity != Vector3.zero){
          
            if(!sword.GetComponent<ProjectileHitDetector>().hit){
                AudioSource.PlayClipAtPoint(flying_sword_sound, Camera.main.transform.position);
            }
            // Polls once per frame until the detector flags a hit or the sword object no longer
            // exists.
            while(sword != null && !sword.GetComponent<ProjectileHitDetector>().hit){
                yield return null;
            }
            if(sword != null){
                sword.SetActive(false);
                Destroy(sword.gameObject);
            }
            
            swordInAir = false;
            
        }
    }

    /// <summary>
    /// Costs one rupee per shot. With no rupees the coroutine ends at once and canAttack is never
    /// cleared.
    /// </summary>
    IEnumerator BowAttack(){
        Inventory inv = GetComponent<Inventory>();
        if(inv.GetRupees() > 0){
            canAttack = false;
            inv.RemoveRupees(1);

            // Vector offset for atk 
            Vector3 offset = Vector3.zero;
            int zRot = 0;
            Sprite currSprite = spriteRend.sprite;

            // Disable Movement
            GetComponent<ArrowKeyMovement>().enabled = false;
            GetComponent<Animator>().enabled = false;

            calcAttackDirection(spriteRend.sprite.name, ref offset, ref zRot);

            // Rotate and set positions

            bow.transform.Rotate(new Vector3(0, 0, zRot));
            bow.transform.position = this.transform.position + offset;
            bow.SetActive(true);

            arrow.transform.Rotate(new Vector3(0, 0, zRot));
            arrow.transform.position = bow.transform.position;
            // Facing up with arrowFlySpeed 4 sends the arrow at (0, 4, 0).
            arrow.GetComponent<Rigidbody>().velocity = offset * arrowFlySpeed;
            arrow.GetComponent<ProjectileHitDetector>().attack_dir = attack_dir;
            arrow.SetActive(true);

            AudioSource.PlayClipAtPoint(sword_throw_sound, Camera.main.transform.position);
            yield return new WaitForSeconds(0.5f);

            // Return to prev state
            spriteRend.sprite = currSprite;
            GetComponent<ArrowKeyMovement>().enabled = true;
            GetComponent<Animator>().enabled = true;
            bow.SetActive(false);
            // The bow is hidden after 0.5 s, but the arrow stays active another 0.4 s, so it flies
            // for about 0.9 s in total.
            yield return new WaitForSeconds(0.4f);
            arrow.SetActive(false);
            canAttack = true;

            // Rotate is relative, so the attack's rotation is undone here to leave both objects
            // unrotated for the next shot.
            bow.transform.Rotate(new Vector3(0, 0, -zRot));
            arrow.transform.Rotate(new Vector3(0, 0, -zRot));
        }
    }

    /// <summary>
    /// Places one bomb in front of the player and frees the player after 0.2 s. The bomb explodes
    /// 0.8 s later, 1.0 s after placement, showing its blast child for 0.2 s before the bomb is
    /// hidden and another bomb is allowed.
    /// </summary>
    IEnumerator BombAttack(){
        Inventory inv = GetComponent<Inventory>();

        if(inv.GetBombs() > 0){
            canAttack = false;
            inv.RemoveBombs(1);

            // Vector offset for atk 
            Vector3 offset = Vector3.zero;
            int zRot = 0;
            Sprite currSprite = spriteRend.sprite;

           // Disable Movement
            GetComponent<ArrowKeyMovement>().enabled = false;
            GetComponent<Animator>().enabled = false;

            calcAttackDirection(spriteRend.sprite.name, ref offset, ref zRot);

            // Set positions of bomb
            bomb.transform.position = this.transform.position + offset;
            bomb.GetComponent<SpriteRenderer>().enabled = true;
            bomb.SetActive(true);
            noBombOut = false;
            AudioSource.PlayClipAtPoint(bomb_place_sound, Camera.main.transform.position);

            // The blast area is taken to be the bomb's first child and is moved onto the bomb.
            GameObject blastRadius = bomb.transform.GetChild(0).gameObject;
            blastRadius.transform.position = bomb.transform.position;
            yield return new WaitForSeconds(0.2f);

            // Return to prev state
            spriteRend.sprite = currSprite;
            GetComponent<ArrowKeyMovement>().enabled = true;
            GetComponent<Animator>().enabled = true;
            canAttack = true;

            yield return new WaitForSeconds(0.8f);
            // The bomb sprite is hidden while the blast shows.
            bomb.GetComponent<SpriteRenderer>().enabled = false;
            blastRadius.SetActive(true);
            AudioSource.PlayClipAtPoint(bomb_explode_sound, Camera.main.transform.position);
            yield return new WaitForSeconds(0.2f);
            blastRadius.SetActive(false);
            bomb.SetActive(false);
            noBombOut = true;
        }
        
    }
   
    /// <summary>
    /// Throwing is left entirely to BoomerangMovement, and this path neither checks nor changes
    /// canAttack.
    /// </summary>
    void BoomerangAttack(){
        StartCoroutine(boomerang.GetComponent<BoomerangMovement>().throwBoomerang());
        
    }

    /// <summary>
    /// Fires the beam and keeps the player frozen until the beam's detector reports a hit, then for
    /// as long as it reports controlling. A Z press during that time ends control, which Update
    /// ignores because canAttack is still false.
    /// </summary>
    IEnumerator RayGunAttack(){
        canAttack = false;
        
        // Vector offset for mind control
        Vector3 offset = Vector3.zero;
        int zRot = 0;
        Sprite currSprite = spriteRend.sprite;
        
        // Disable Movement
        GetComponent<ArrowKeyMovement>().enabled = false;
        GetComponent<Animator>().enabled = false;

        // calculate gun offset
        calcAttackDirection(spriteRend.sprite.name, ref offset, ref zRot);
        // Facing left (zRot 180) adds a 180° turn on x as well as z; the extra x turn is undone at
        // the end.
        if(zRot == 180){
            raygun.transform.Rotate(new Vector3(zRot, 0, zRot));
            
        }
        else {
            raygun.transform.Rotate(new Vector3(0, 0, zRot));
            
        }
        raygun.transform.position = this.transform.position + offset;
        raygun.SetActive(true);

        beam.transform.Rotate(new Vector3(0, 0, zRot));
        beam.transform.position = raygun.transform.position;
        beam.GetComponent<Rigidbody>().velocity = offset * arrowFlySpeed;
        beam.SetActive(true);
        AudioSource.PlayClipAtPoint(sword_throw_sound, Camera.main.transform.position);
        

        while(!beam.GetComponent<BeamHitDetector>().hit){
            yield return null;
        }
        // The hit flag is cleared so the next shot waits for a new hit.
        beam.GetComponent<BeamHitDetector>().hit = false;

        // If the detector is not controlling anything, this loop is skipped and the player is
        // released right away.
        while(beam.GetComponent<BeamHitDetector>().controlling){
            
            // After Z the loop does not yield, but because controlling is now false it exits in
            // the same frame.
            if(Input.GetKeyDown(KeyCode.Z)){
                beam.GetComponent<BeamHitDetector>().controlling = false;
                beam.GetComponent<BeamHitDetector>().hit = false;
                if(beam.GetComponent<BeamHitDetector>().controlledEnemy != null){
                    beam.GetComponent<BeamHitDetector>().controlledEnemy.GetComponent<MindControlMovement>().endControl();
                }
            }
            else {
                yield return null;
            }
        }
       
   
        // Return to prev state
        spriteRend.sprite = currSprite;
        GetComponent<ArrowKeyMovement>().enabled = true;
        GetComponent<Animator>().enabled = true;
        
  
        raygun.SetActive(false);
       
        canAttack = true;

        // Undoes the z turn on both objects and, for the left case, the extra x turn.
        raygun.transform.Rotate(new Vector3(0, 0, -zRot));
        beam.transform.Rotate(new Vector3(0, 0, -zRot));
        if(zRot == 180){
            raygun.transform.Rotate(new Vector3(-zRot, 0, 0));
        }
     
      

    }

    // Function to calculate attack direction
    void calcAttackDirection(string spriteName, ref Vector3 offset, ref int zRot){
        // Direction 0 - down
        if(spriteName == "link_sprites_0" || spriteName == "link_sprites_12"){
            // Each direction has two sprite names. A name matching none of them leaves offset,
            // zRot, the sprite and attack_dir unchanged, so an attack then spawns at the player's
            // position with zero velocity.
            offset = new Vector3(0, -1, 0);
            zRot = 270;
            spriteRend.sprite = downAttack;
            attack_dir = Vector2.down;
        }
        // Direction 1 - left
        if(spriteName == "link_sprites_1" || spriteName == "link_sprites_13"){
            offset = new Vector3(-1, 0, 0);
            // RayGunAttack checks for this exact value to add its extra flip.
            zRot = 180;
            spriteRend.sprite = leftAttack;
            attack_dir = Vector2.left;
        }
        // Direction 2 - up
        if(spriteName == "link_sprites_2" || spriteName == "link_sprites_14"){
            offset = new Vector3(0, 1, 0);
            zRot = 90;
            spriteRend.sprite = upAttack;
            attack_dir = Vector2.up;
        }
        // Direction 3 - right
        if(spriteName == "link_sprites_3" || spriteName == "link_sprites_15"){
            offset = new Vector3(1, 0, 0);
            zRot = 0;
            spriteRend.sprite = rightAttack;
            attack_dir = Vector2.right;
        }
    }

    /// <summary>
    /// attack_dir is a Vector2 and is widened to a Vector3 with z set to 0.
    /// </summary>
    public Vector3 GetAttackDir(){
        return attack_dir;
    }

}
