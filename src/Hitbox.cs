using UnityEngine;

/// <summary>
/// The player's side of a touch: a Hurtbox calls OnHit on every physics step while they overlap.
/// </summary>
public class Hitbox : MonoBehaviour
{
    public float damage = 1f;
    public float knockback_dist = 1f;
    public float invulnerable_time = 1f;

    private float invulnerable_until;

    public void OnHit(Vector2 knockback)
    {
        // Hits during the invulnerable time after a hit are ignored.
        if (Time.time < invulnerable_until)
        {
            return;
        }
        invulnerable_until = Time.time + invulnerable_time;
        GetComponent<Health>().Damage(damage);

        // Pushed back along the knockback vector unless a collider lies in the way, up to where the
        // player's box would end.
        Vector3 dir = ((Vector3)knockback).normalized;
        float half_size = Mathf.Abs(Vector2.Dot(GetComponent<BoxCollider>().size, dir)) / 2;
        if (!Physics.Raycast(transform.position, dir, knockback_dist + half_size))
        {
            transform.position += dir * knockback_dist;
            GetComponent<ArrowKeyMovement>().setPos(transform.position);
        }
    }
}
