using UnityEngine;

/// <summary>
/// The player's rupees, keys and bombs.
/// </summary>
public class Inventory : MonoBehaviour
{
    public int rupee_count;
    public int key_count;
    public int bomb_count;

    public int GetRupees()
    {
        return rupee_count;
    }

    public void SetRupees(int num)
    {
        rupee_count = num;
    }

    public void RemoveRupees(int num)
    {
        // There is no lower bound: removing more than is held leaves a negative count, and the
        // same holds for bombs.
        rupee_count -= num;
    }

    public int GetKeys()
    {
        return key_count;
    }

    public void SetKeys(int num)
    {
        key_count = num;
    }

    public int GetBombs()
    {
        return bomb_count;
    }

    public void SetBombs(int num)
    {
        bomb_count = num;
    }

    public void RemoveBombs(int num)
    {
        bomb_count -= num;
    }
}
