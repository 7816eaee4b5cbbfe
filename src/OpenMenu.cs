/*
 * Fills the named AC menu with this door's details and turns it on. Elements 0 and 1 are expected
 * to be labels for the name and description, and element 2 a graphic for the picture. The name and
 * picture come from the AchievementManager on the same object. An element of another type is left
 * unchanged.
 */
using AC;
using UnityEngine;

public class OpenMenu : MonoBehaviour
{
    [SerializeField]
    private string _MenuName;
    [SerializeField, TextArea(20, 30)]
    private string _DoorDescription;
    

    private Menu _Menu;
    private AchievementManager _Achievement;

    void Awake()
    {
        _Menu = PlayerMenus.GetMenuWithName(_MenuName);
        _Achievement = GetComponent<AchievementManager>();
    }

    public void TurnOnMenu()
    {
        MenuLabel nameLabel = _Menu.elements[0] as MenuLabel;
        if (nameLabel)
        {
            nameLabel.label = _Achievement._DoorName;
        }

        MenuLabel descriptionLabel = _Menu.elements[1] as MenuLabel;
        if (descriptionLabel)
        {
            descriptionLabel.label = _DoorDescription;
        }

        MenuGraphic imageGraphic = _Menu.elements[2] as MenuGraphic;
        if (imageGraphic)
        {
            imageGraphic.SetNormalGraphicTexture(_Achievement._DoorImage.texture);
        }

        _Menu.TurnOn(true);
    }
}
