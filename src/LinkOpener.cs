/*
 * On a click, finds the TextMeshPro link under the pointer and opens its link ID as a URL; a click
 * outside any link does nothing.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;

[RequireComponent(typeof(TMP_Text))]
public class LinkOpener : MonoBehaviour, IPointerClickHandler {

    public void OnPointerClick(PointerEventData eventData)
    {
        TMP_Text _Text = GetComponent<TMP_Text>();
        int linkIndex = TMP_TextUtilities.FindIntersectingLink(_Text, eventData.position, null);
        if(linkIndex != -1)
        {
            TMP_LinkInfo _LinkInfo = _Text.textInfo.linkInfo[linkIndex];
            Application.OpenURL(_LinkInfo.GetLinkID());
        }
    }
}
