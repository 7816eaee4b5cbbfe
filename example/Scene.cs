using AC;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The one small scene that the example loads, as the engine loads a scene: the nineteen scripts on
/// objects built inactive, their serialized fields and UI events filled, the global variables and
/// menus defined as the game's managers define them, then activated. The tests load it too.
/// </summary>
public class Scene
{
    public readonly AudioSource sound = KickStarter.sceneSettings.defaultSound.audioSource;
    public readonly AudioClip unlock = Clip("Unlock"), enter = Clip("Door Enter"), click = Clip("Door Click"), wrong = Clip("Door Wrong");
    public readonly AudioClip ring = Clip("Ring", 1), talk = Clip("Talk", 0.5f), buzz = Clip("Buzz"), hover = Clip("Hover"), press = Clip("Press");
    public readonly AudioClip[] syllables = { Clip("Ba"), Clip("Do"), Clip("Ki") };
    public readonly Sprite lightOff = Art("Light Off"), lightOn = Art("Light On"), handleArt = Art("Handle Background");
    public readonly Sprite[] frames = { Art("Frame 1"), Art("Frame 2"), Art("Frame 3") };
    public readonly ActionListAsset openDoor = new ActionListAsset { name = "Open Missing Door" }, resetMenu = new ActionListAsset { name = "Reset Menu" };
    public readonly Menu doorsMenu = Define("Doors"), inGame = Define("InGame", new MenuElement { title = "Achievement" });
    public readonly Menu detail = Define("Door Detail", new MenuLabel(), new MenuLabel(), new MenuGraphic());

    public readonly GameObject root = new GameObject("Scene"), player, lamp, loading, timer;
    public readonly AchievementManager red, green, blue;
    public readonly AchivementsManager doors;
    public readonly AchievementNotify notice;
    public readonly Image noticeImage;
    public readonly TMP_Text redDescription, blueDescription, noticeTitle, noticeDescription;
    public readonly CheckCombination combination;
    public readonly Toggle redColour, blueColour, pediment, ornament, leftHandle, rightHandle;
    public readonly Image colourLayer, pedimentLayer, handleBackground, speechBox;
    public readonly CutoutMaskUI vignette;
    public readonly ImageAnimation animation;
    public readonly TMP_Text credits, subtitle;
    public readonly Text legacySubtitle;
    public readonly Char lotta;
    public readonly Animator lottaAnimator, pivot;
    public readonly HidePlayer hidePlayer;
    public readonly TeleportManager teleport;
    public readonly PlaySound soundPlayer;
    public readonly PlayUISound backButton;

    public Scene()
    {
        root.SetActive(false);
        GlobalVariables.vars.AddRange(new[] { new GVar("RedDoor", 1), new GVar("GreenDoor", 2), new GVar("BlueDoor", 0), new GVar("MissingDoorWithHandleBck", 0), new GVar("MissingDoorWithHandleToggle", 1), new GVar("InputTimerActive", 1) });

        // The doors come before the manager that unlocks them, so they are awake when it enables.
        GameObject row = Make("Door Row");
        red = Door("Red Door", row, out redDescription);
        green = Door("Green Door", row, out _);
        blue = Door("Blue Door", row, out blueDescription);
        doors = Make("Doors Menu").AddComponent<AchivementsManager>().Set("_Achievements", new[] { red, green, blue }).Set("_AudioFX", unlock);

        GameObject notify = Make("Door Notice");
        noticeImage = notify.AddComponent<Image>();
        noticeTitle = Make("Title", notify).AddComponent<TextMeshProUGUI>();
        noticeDescription = Make("Description", notify).AddComponent<TextMeshProUGUI>();
        notice = notify.AddComponent<AchievementNotify>().Set("_DoorImage", noticeImage).Set("_DoorTitle", noticeTitle).Set("_DoorDescription", noticeDescription)
            .Set("_NotifyData", new[] { Notice(red), Notice(green), Notice(blue) });

        GameObject missing = Make("Missing Door");
        colourLayer = Make("Colour", missing).AddComponent<Image>();
        pedimentLayer = Make("Pediment", missing).AddComponent<Image>();
        Image ornamentLayer = Make("Ornament", missing).AddComponent<Image>(), handleLayer = Make("Handle", missing).AddComponent<Image>();
        handleBackground = Make("Handle Background", missing).AddComponent<Image>();
        ToggleGroup colours = missing.AddComponent<ToggleGroup>();
        redColour = Piece("Red Colour", missing, colourLayer, colours);
        blueColour = Piece("Blue Colour", missing, colourLayer, colours);
        pediment = Piece("Round Pediment", missing, pedimentLayer, null);
        ornament = Piece("Knocker", missing, ornamentLayer, null);
        leftHandle = Piece("Left Handle", missing, handleLayer, null);
        rightHandle = Piece("Right Handle", missing, handleLayer, null);
        foreach (Toggle handle in new[] { leftHandle, rightHandle })
        {
            // The handles stay hidden until the player has found the handle.
            handle.interactable = false;
            handle.gameObject.SetActive(false);
        }
        combination = missing.AddComponent<CheckCombination>().Set("mColourToggle", redColour).Set("mPedimentToggle", pediment).Set("mDetailToggle", ornament)
            .Set("mHandleLeftToggle", leftHandle).Set("mHandleRightToggle", rightHandle).Set("mHandleBackgroundImage", handleBackground)
            .Set("_BackgroundHandle", handleArt).Set("mActionList", openDoor);

        vignette = Make("Vignette").AddComponent<CutoutMaskUI>();

        lamp = Make("Lamp");
        lamp.AddComponent<SpriteRenderer>();
        lamp.AddComponent<Flicker>().Set("_Sprites", new[] { lightOff, lightOn }).Set("_AudioSource", Source(lamp, buzz));

        player = Make("Player");
        hidePlayer = Make("Hide Player").AddComponent<HidePlayer>().Set("_Character", player);
        GameObject teleporter = Make("Teleporter");
        pivot = Make("Pivot", teleporter).AddComponent<Animator>();
        pivot.enabled = false;
        teleport = teleporter.AddComponent<TeleportManager>().Set("_AnimatorPivot", pivot).Set("_Character", player);

        // The loading animation and the idle timer start hidden; the example shows them in turn.
        loading = Make("Loading");
        loading.SetActive(false);
        loading.AddComponent<Image>();
        animation = loading.AddComponent<ImageAnimation>();
        animation.sprites = frames;
        animation.spritePerFrame = 2;
        timer = Make("Idle Timer");
        timer.SetActive(false);
        timer.AddComponent<InputTimer>().Set("mResetMenuActionList", resetMenu).Set("mMaxInputTimer", 3f);

        credits = Make("Credits").AddComponent<TextMeshProUGUI>();
        credits.text = "Made by <link=\"https://example.org/studio\">the studio</link>.";
        credits.gameObject.AddComponent<LinkOpener>();

        GameObject character = Make("Lotta");
        lotta = character.AddComponent<Char>();
        lotta.speechColor = new Color(0.9f, 0.4f, 0.6f, 1);
        lottaAnimator = Make("Lotta Sprite", character).AddComponent<Animator>();
        character.AddComponent<LottaPhoneInteraction>().Set("phoneRing", ring).Set("lottaTalk", talk).Set("audioSource", Source(character, null));
        character.AddComponent<TextScrollRandomizer>().syllables = syllables;

        soundPlayer = Make("Sound Player").AddComponent<PlaySound>();
        backButton = Make("Back Button").AddComponent<PlayUISound>().Set("_OnEnterClip", hover).Set("_OnClickClip", press);
        speechBox = Make("Speech Box").AddComponent<Image>();
        speechBox.gameObject.AddComponent<SetSpeakerColor>();

        GameObject subtitles = Make("Subtitle");
        subtitle = subtitles.AddComponent<TextMeshProUGUI>();
        legacySubtitle = Make("Legacy Subtitle", subtitles).AddComponent<Text>();
        subtitles.AddComponent<UpdateText>();

        root.SetActive(true);
    }

    AchievementManager Door(string name, GameObject row, out TMP_Text description)
    {
        GameObject door = Make(name, row);
        door.AddComponent<Button>().interactable = false;
        door.AddComponent<Animator>();
        Make("Name", door).AddComponent<TextMeshProUGUI>();
        description = Make("Description", door).AddComponent<TextMeshProUGUI>();
        door.AddComponent<OpenMenu>().Set("_MenuName", "Door Detail").Set("_DoorDescription", "Behind the " + name + ".");
        return door.AddComponent<AchievementManager>().Set("_GlobalVarName", name.Replace(" ", "")).Set("_DoorName", name).Set("_DoorImage", Art(name))
            .Set("_DoorBckImage", door.AddComponent<Image>()).Set("_DoorDescriptionTextCmp", description)
            .Set("_OnEnter", new[] { enter }).Set("_OnClick", click).Set("_OnClickWrong", wrong);
    }

    static AchievementNotify.NotifyData Notice(AchievementManager door) => new AchievementNotify.NotifyData
    {
        _GlobalVarName = door._DoorName.Replace(" ", ""), _DoorImage = door._DoorImage, _DoorName = door._DoorName, _DoorDescriptionTextCmp = "You found the " + door._DoorName + "."
    };

    // A piece of the missing door: a toggle whose own image is its graphic, and whose change shows the piece.
    Toggle Piece(string name, GameObject missing, Image layer, ToggleGroup group)
    {
        GameObject piece = Make(name, missing);
        Toggle toggle = piece.AddComponent<Toggle>();
        toggle.targetGraphic = piece.AddComponent<Image>();
        toggle.group = group;
        toggle.onValueChanged.AddListener(piece.AddComponent<SetMissingElement>().Set("_DestImage", layer).Set("_Sprite", Art(name)).ToggleValueChanged);
        return toggle;
    }

    GameObject Make(string name, GameObject parent = null)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent((parent ?? root).transform);
        return g;
    }

    static AudioSource Source(GameObject g, AudioClip clip)
    {
        AudioSource source = g.AddComponent<AudioSource>();
        source.clip = clip;
        return source;
    }

    static Menu Define(string title, params MenuElement[] elements)
    {
        Menu menu = new Menu { title = title };
        menu.elements.AddRange(elements);
        PlayerMenus.menus.Add(menu);
        return menu;
    }

    // Plays frames, then reads what the scene shows.
    public static T Frames<T>(int count, float deltaTime, System.Func<T> read)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame(deltaTime);
        }
        return read();
    }

    static AudioClip Clip(string name, float length = 0.2f) => new AudioClip { name = name, length = length };

    static Sprite Art(string name) => new Sprite { name = name };
}
