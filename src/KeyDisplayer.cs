using UnityEngine;
using UnityEngine.UI;

public class KeyDisplayer : MonoBehaviour
{
    public Inventory inventory;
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
        if (inventory != null && text_component != null)
        {
            text_component.text = "Keys: " + inventory.GetKeys().ToString();
        }
    }
}
