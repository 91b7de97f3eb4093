/*
 * Each frame, mirrors the player's equipped weapon in the HUD by swapping the sprite on
 * zweaponImage's Image to the matching assigned sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScorePanelController : MonoBehaviour {
    public GameObject player;
    public GameObject zweaponImage;
    public Sprite bowSprite;
    public Sprite bombSprite;
    public Sprite boomerangSprite;
    public Sprite raygunSprite;

    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // Read every frame; if equipped matches none of the four listed values, no branch runs and
        // the previously set sprite stays shown.
        var pa = player.GetComponent<PlayerAttack>();

        if (pa.equipped == PlayerAttack.Equipable.Bow) {
            zweaponImage.GetComponent<Image>().sprite = bowSprite;
        }
        else if (pa.equipped == PlayerAttack.Equipable.Bomb) {
            zweaponImage.GetComponent<Image>().sprite = bombSprite;
        }
        else if (pa.equipped == PlayerAttack.Equipable.Boomerang) {
            zweaponImage.GetComponent<Image>().sprite = boomerangSprite;
        }
        else if (pa.equipped == PlayerAttack.Equipable.Raygun) {
            zweaponImage.GetComponent<Image>().sprite = raygunSprite;
        }
    }
}
