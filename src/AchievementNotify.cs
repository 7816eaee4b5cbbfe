/*
 * Fills a notification panel each time it is enabled. Each NotifyData entry whose AC global
 * integer equals 1 writes its picture, title and description into the shared panel. The variable
 * is then set to 2, so the entry is shown only once. When several entries are ready, the last one
 * in the array is what stays visible. Hide turns off the Achievement element of the InGame menu
 * and recalculates that menu.
 */
using UnityEngine.UI;
using TMPro;
using AC;
using UnityEngine;

public class AchievementNotify : MonoBehaviour
{
    [SerializeField]
    private Image _DoorImage;
    [SerializeField]
    private TMP_Text _DoorTitle;
    [SerializeField]
    private TMP_Text _DoorDescription;
    [SerializeField]
    private NotifyData[] _NotifyData;

    void OnEnable()
    {
        for(int i = 0; i < _NotifyData.Length; i++)
        {
            NotifyData DATA = _NotifyData[i];

            if (!string.IsNullOrEmpty(DATA._GlobalVarName))
            {
                GVar _var = GlobalVariables.GetVariable(DATA._GlobalVarName);
                if(_var.IntegerValue == 1)
                {
                    _DoorImage.sprite = DATA._DoorImage;
                    _DoorTitle.SetText(DATA._DoorName);
                    _DoorDescription.SetText(DATA._DoorDescriptionTextCmp);

                    _var.IntegerValue = 2;
                }
            }
        }

        // Regenerates both text meshes right away so the new strings are laid out this frame.
        _DoorTitle.ForceMeshUpdate(false, false);
        _DoorDescription.ForceMeshUpdate(false, false);
    }

    public void Hide()
    {
        Menu _menu = PlayerMenus.GetMenuWithName("InGame");
        MenuElement _element = PlayerMenus.GetElementWithName("InGame", "Achievement");

        _element.IsVisible = false;

        KickStarter.playerMenus.DeselectInputBox(_element);

        _menu.ResetVisibleElements();
        _menu.Recalculate();
    }


    [System.Serializable]
    public struct NotifyData
    {
        public string _GlobalVarName;
        public Sprite _DoorImage;
        public string _DoorName;
        public string _DoorDescriptionTextCmp;
    }

}
