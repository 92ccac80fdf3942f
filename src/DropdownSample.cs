/*
 * Writes the two dropdowns' selected indices into a text label when a button handler is called.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class DropdownSample : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text;
    [SerializeField]
    private TMP_Dropdown dropdownWithoutPlaceholder;
    [SerializeField]
    private TMP_Dropdown dropdownWithPlaceholder;
    

    public void OnButtonClick()
    {
        // Only the placeholder dropdown is checked; a value of -1 or less shows the error instead.
        text.text = dropdownWithPlaceholder.value > -1 ? "Selected values:\n" + dropdownWithoutPlaceholder.value.ToString() + " - " + dropdownWithPlaceholder.value.ToString() : "Error: Please make a selection";
   
       
    }
}
