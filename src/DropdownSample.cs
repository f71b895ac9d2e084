/*
 * Shows the two dropdowns' selected indices in a text label when a button calls OnButtonClick.
 */
using UnityEngine;
using TMPro;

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
        // Only the placeholder dropdown is checked against -1. Any other value prints both
        // indices, separated by a dash.
        text.text = (dropdownWithPlaceholder.value > -1
                     ? "Selected values:\n"
                        + dropdownWithoutPlaceholder.value.ToString()
                        + " - " + dropdownWithPlaceholder.value.ToString()
                     : "Error: Please make a selection");
    }
}
