/*
 * Each time this object is enabled, it unlocks every door whose global variable is set and plays
 * one shared sound if at least one door opened. While enabled, it listens for AC menus turning on,
 * so the Doors menu's door layouts are rebuilt before the menu is recalculated.
 */
using UnityEngine;
using AC;

public class AchivementsManager : MonoBehaviour
{
    [SerializeField]
    private AchievementManager[] _Achievements;
    [SerializeField]
    private AudioClip _AudioFX;


    void OnMenuTurnOn(Menu _menu, bool isInstant)
    {
        if (_menu.title == "Doors")
        {
            foreach (AchievementManager it in _Achievements)
            {
                it.RefreshBounds();
            }

            _menu.Recalculate();
        }
    }

    private void OnEnable()
    {
        EventManager.OnMenuTurnOn += OnMenuTurnOn;

        bool hasActivated = false;
        foreach (AchievementManager it in _Achievements)
        {
            if(it.ShouldBeActivated())
            {
                it.ActivatingDoor();
                hasActivated = true;
            }
        }

        if(_AudioFX && hasActivated)
        {
            KickStarter.sceneSettings.defaultSound.audioSource.PlayOneShot(_AudioFX);
        }
    }

    private void OnDisable()
    {
        EventManager.OnMenuTurnOn -= OnMenuTurnOn;
    }
}
