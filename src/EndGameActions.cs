using UnityEngine;

/// <summary>
/// Opens the bridges, drains the water and shows the reward once the boss is gone.
/// </summary>
public class EndGameActions : MonoBehaviour
{
    public GameObject bridge;
    public GameObject bridge1;
    public GameObject water;
    public GameObject water1;
    public GameObject boss;
    public GameObject reward;

    private bool gameEnded = false;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Unity's destroyed objects compare equal to null, so this fires when the boss is
        // destroyed; gameEnded keeps it to one run.
        if (!gameEnded && boss == null)
        {
            gameEnded = true;
            bridge.SetActive(true);
            bridge1.SetActive(true);
            water.SetActive(false);
            water1.SetActive(false);
            reward.SetActive(true);
        }
    }
}
