using UnityEngine;
using UnityEngine.UI;

public class HealthDisplayer : MonoBehaviour
{
    public Health player_health;
    private Text text_component;

    // Start is called before the first frame update
    void Start()
    {
        text_component = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // If either reference is missing the text is left unchanged; otherwise it is rewritten
        // every frame.
        if(player_health != null && text_component != null)
        {
            text_component.text = "Health: " + player_health.health.ToString();
        }
    }
}
