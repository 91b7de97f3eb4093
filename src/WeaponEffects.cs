/*
 * Public flags naming weapon effects; this class reads none of them.
 */
using UnityEngine;

public class WeaponEffects : MonoBehaviour
{
    public bool BoomerangStun;
    public bool BoomerangKill;
    public bool SwordStabStun;
    public bool FlyingSwordKnockback;
    
}
