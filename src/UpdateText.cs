/*
 * Copies a legacy UI Text's string into a TextMeshPro component each frame. Awake replaces both
 * serialized references with components found on this object and its children.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UpdateText : MonoBehaviour
{
    [SerializeField]
    private Text textToCopyFrom;
    [SerializeField]
    private TextMeshProUGUI textMeshToCopyTo;

    private void Awake()
    {
        textMeshToCopyTo = GetComponent<TextMeshProUGUI>();
        textToCopyFrom = GetComponentInChildren<Text>();
    }

    void Update()
    {
        textMeshToCopyTo.text = textToCopyFrom.text;
    }
}
