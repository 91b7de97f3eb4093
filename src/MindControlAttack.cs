using UnityEngine;

public class MindControlAttack : MonoBehaviour
{
	public float attackDamage = 1;
	bool canAttack;
	// Start is called before the first frame update
	void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
		// Only a controlled enemy damages other enemies it touches, once per trigger entry.
		if(GetComponent<MindControlMovement>().IsControlled())
		{
			canAttack = true;
		}
		else
		{
			canAttack = false;
		}
    }

	private void OnTriggerEnter(Collider other)
	{
		if(canAttack)
		{
			if(other.gameObject.CompareTag("enemy"))
			{
				other.GetComponent<Health>().Damage(attackDamage);
			}
		}
	}
}
