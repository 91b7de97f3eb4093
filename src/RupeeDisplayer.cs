using UnityEngine;
using UnityEngine.UI;

public class RupeeDisplayer : MonoBehaviour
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
        // Rewritten every frame, so the label follows the inventory. Nothing is shown if either
        // reference is missing.
        if(inventory != null &&  text_component != null){
            text_component.text = "Rupees: " + inventory.GetRupees();
        }
        
    }
}
