// Plain stand-in for Adventure Creator (namespace AC), not the toolkit: the members the scripts call.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AC
{
    public class GVar
    {
        public readonly string label;

        public GVar(string label, int value)
        {
            this.label = label;
            IntegerValue = value;
        }

        public int IntegerValue { get; set; }
        public bool BooleanValue { get => IntegerValue != 0; set => IntegerValue = value ? 1 : 0; }
    }

    public static class GlobalVariables
    {
        // The game's global variables, as the Variables Manager defines them.
        public static readonly List<GVar> vars = new();

        public static GVar GetVariable(string name, bool synchronise = false) => vars.Find(v => v.label == name);
    }

    public class Menu : UnityEngine.Object
    {
        public string title;
        public readonly List<MenuElement> elements = new();
        public bool isOn;
        public int recalculations;

        public void TurnOn(bool doFade = true)
        {
            isOn = true;
            EventManager.MenuTurnOn(this, !doFade);
        }

        public void ResetVisibleElements() { }

        public void Recalculate() => recalculations++;
    }

    public class MenuElement : UnityEngine.Object
    {
        public string title;

        public bool IsVisible { get; set; } = true;
    }

    public class MenuLabel : MenuElement
    {
        public string label;
    }

    public class MenuGraphic : MenuElement
    {
        public Texture2D texture;

        public void SetNormalGraphicTexture(Texture2D normalGraphicTexture) => texture = normalGraphicTexture;
    }

    public class PlayerMenus
    {
        // The game's menus, as the Menu Manager defines them.
        public static readonly List<Menu> menus = new();

        public static Menu GetMenuWithName(string menuName) => menus.Find(m => m.title == menuName);
        public static MenuElement GetElementWithName(string menuName, string elementName) => GetMenuWithName(menuName)?.elements.Find(e => e.title == elementName);

        public void DeselectInputBox(MenuElement element) { }
    }

    public class EventManager
    {
        public static event System.Action<Menu, bool> OnMenuTurnOn;

        internal static void MenuTurnOn(Menu menu, bool isInstant) => OnMenuTurnOn?.Invoke(menu, isInstant);
    }

    public class SceneSettings
    {
        public Sound defaultSound;
    }

    public class Sound : MonoBehaviour
    {
        public AudioSource audioSource;
    }

    public class Dialog
    {
        public Char GetSpeakingCharacter() => Host.Live().OfType<Char>().FirstOrDefault(c => c.isTalking);
    }

    public enum CharState
    {
        Idle,
        Custom
    }

    public class Char : MonoBehaviour
    {
        public CharState charState;
        public bool isTalking;
        public AudioClip textScrollClip;
        public Color speechColor;

        public void ResetBaseClips() { }
    }

    public class ActionListAsset : UnityEngine.Object { }

    public class AdvGame
    {
        // The action list assets run, in order. Their actions are scene content, not run here.
        public static readonly List<ActionListAsset> ran = new();

        public static void RunActionListAsset(ActionListAsset actionListAsset, int parameterID = -1, int parameterValue = 0) => ran.Add(actionListAsset);
    }

    public static class KickStarter
    {
        public static readonly PlayerMenus playerMenus = new PlayerMenus();
        public static readonly Dialog dialog = new Dialog();

        public static SceneSettings sceneSettings { get; private set; }

        // Empties the variables, menus and action lists run, and gives the new scene its default sound.
        internal static void NewScene()
        {
            GlobalVariables.vars.Clear();
            PlayerMenus.menus.Clear();
            AdvGame.ran.Clear();
            Sound sound = new GameObject("Default Sound").AddComponent<Sound>();
            sound.audioSource = sound.gameObject.AddComponent<AudioSource>();
            sceneSettings = new SceneSettings { defaultSound = sound };
        }
    }
}
