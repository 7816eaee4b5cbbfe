/*
 * Each test drives a freshly built example scene and checks what the scene's components recorded.
 * Tests change toggles, variables and active states, send pointer events, or step frames with
 * Host.Frame and Scene.Frames. They then assert on played clips, animator triggers, sprites,
 * global variables, opened links and the action lists in AdvGame.ran. These recordings live in
 * static members shared across tests, so the assembly attribute turns off parallel runs.
 */
using System;
using System.Linq;
using AC;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job, on the example's scene, then the rules and branches the jobs rest on.
public class JobTests
{
    /// <summary>
    /// xUnit builds a new JobTests instance for each test, so every test gets its own scene.
    /// </summary>
    readonly Scene s;

    public JobTests()
    {
        // The host scene is reset before Scene is constructed, and that order is kept.
        Host.NewScene();
        s = new Scene();
    }

    [Fact]
    public void DoorsWhoseVariableIsSetUnlockWithOneSound()
    {
        Assert.True(s.red.GetComponent<Button>().interactable && s.green.IsActivated);
        Assert.Equal("Red Door", s.red.GetComponentInChildren<TMP_Text>().text);
        Assert.Equal(new[] { "Sparkle" }, s.red.GetComponent<Animator>().triggers);
        Assert.False(s.blue.GetComponent<Button>().interactable);
        // Only the red door's variable is set at start, so the scene's start records exactly one
        // unlock sound.
        Assert.Equal(new[] { s.unlock }, s.sound.played);
    }

    [Fact]
    public void ReenablingUnlocksOnlyLockedDoorsThatHaveAVariable()
    {
        Var("BlueDoor").IntegerValue = 1;
        // With an empty variable name, BlueDoor at 1 is not enough to unlock the blue door.
        s.blue.Set("_GlobalVarName", "");
        Reenable(s.doors);
        Assert.False(s.blue.IsActivated);
        s.blue.Set("_GlobalVarName", "BlueDoor");
        Reenable(s.doors);
        Assert.True(s.blue.IsActivated);
        // Red was already unlocked, so re-enabling the manager twice does not trigger it again;
        // only blue adds a second unlock sound.
        Assert.Single(s.red.GetComponent<Animator>().triggers);
        Assert.Equal(new[] { s.unlock, s.unlock }, s.sound.played);
    }

    [Fact]
    public void DoorsFadeTheirDescriptionAndSoundOnHoverAndClick()
    {
        // Exit before any enter fades the description to 0 and plays nothing, as the sound list
        // shows.
        s.red.OnPointerExit();
        Assert.Equal(0, s.redDescription.fadedAlpha);
        s.red.OnPointerEnter();
        s.red.OnPointerClick();
        Assert.Equal(1, s.redDescription.fadedAlpha);
        s.blue.OnPointerExit();
        // A locked door still fades its description in on click, but plays the wrong sound instead
        // of the click sound.
        s.blue.OnPointerClick();
        Assert.Equal(1, s.blueDescription.fadedAlpha);
        Assert.Equal(new[] { s.unlock, s.enter, s.click, s.wrong }, s.sound.played);
    }

    [Fact]
    public void OnlyTheDoorsMenuIsRecalculatedWhileTheManagerIsEnabled()
    {
        s.doorsMenu.TurnOn(true);
        s.detail.TurnOn(true);
        s.doors.gameObject.SetActive(false);
        s.doorsMenu.TurnOn(true);
        // Three TurnOn calls are made, but only the first counts: the detail menu is never
        // recalculated, and the doors menu is not recalculated once the manager's object is
        // inactive.
        Assert.Equal((1, 0), (s.doorsMenu.recalculations, s.detail.recalculations));
    }

    [Fact]
    public void TheNoticeShowsTheNewDoorAndHides()
    {
        Assert.Equal(("Red Door", "You found the Red Door."), (s.noticeTitle.text, s.noticeDescription.text));
        Assert.Equal(s.red._DoorImage, s.noticeImage.sprite);
        // Announcing a door moves its variable from 1 to 2, so it is not announced again.
        Assert.Equal(2, Var("RedDoor").IntegerValue);
        s.notice.Hide();
        Assert.False(PlayerMenus.GetElementWithName("InGame", "Achievement").IsVisible);
    }

    [Fact]
    public void EveryDoorAtOneIsMarkedAndTheLastIsShown()
    {
        // Both doors are at 1, so re-enabling the notice marks both as 2, and the title ends on
        // the one processed last, Blue Door.
        Var("RedDoor").IntegerValue = Var("BlueDoor").IntegerValue = 1;
        Reenable(s.notice);
        Assert.Equal("Blue Door", s.noticeTitle.text);
        Assert.Equal((2, 2), (Var("RedDoor").IntegerValue, Var("BlueDoor").IntegerValue));
    }

    [Fact]
    public void TheDetailMenuShowsTheDoor()
    {
        s.red.GetComponent<OpenMenu>().TurnOnMenu();
        Assert.True(s.detail.isOn);
        // The detail menu's elements are expected in order: title label, description label, then
        // the image graphic.
        Assert.Equal(("Red Door", "Behind the Red Door."), (((MenuLabel)s.detail.elements[0]).label, ((MenuLabel)s.detail.elements[1]).label));
        Assert.Equal(s.red._DoorImage.texture, ((MenuGraphic)s.detail.elements[2]).texture);
    }

    [Fact]
    public void TheRightCombinationRunsTheActionListOnChangeAndOnClose()
    {
        // One frame is stepped before the handle background and the left handle are checked.
        Host.Frame(0.02f);
        Assert.Equal(s.handleArt, s.handleBackground.sprite);
        Assert.True(s.leftHandle.gameObject.activeSelf && s.leftHandle.interactable);
        s.redColour.isOn = s.pediment.isOn = s.ornament.isOn = true;
        Assert.Empty(AdvGame.ran);
        s.leftHandle.isOn = true;
        // The first three pieces alone run nothing; the left handle completes the set, and the
        // open-door list runs once on change.
        Assert.Equal(new[] { s.openDoor }, AdvGame.ran);
        s.combination.gameObject.SetActive(false);
        // Closing the combination with the set still right runs the list a second time.
        Assert.Equal(2, AdvGame.ran.Count);
    }

    [Fact]
    public void TheBackgroundFlagAloneSetsTheHandleBackgroundAndTheHiddenLeftHandleBlocks()
    {
        Var("MissingDoorWithHandleToggle").IntegerValue = 0;
        // The toggle flag is 0 and the background flag is 1, so only the background is restored
        // and the left handle stays hidden.
        Var("MissingDoorWithHandleBck").IntegerValue = 1;
        s.handleBackground.sprite = null;
        Reenable(s.combination);
        Assert.Equal(s.handleArt, s.handleBackground.sprite);
        Host.Frame(0.02f);
        s.redColour.isOn = s.pediment.isOn = s.ornament.isOn = s.leftHandle.isOn = s.rightHandle.isOn = true;
        s.combination.gameObject.SetActive(false);
        Assert.False(s.leftHandle.gameObject.activeSelf);
        // Even with every toggle on, the hidden left handle keeps the combination from running on
        // change or on close.
        Assert.Empty(AdvGame.ran);
    }

    [Fact]
    public void ChosenPiecesShowOnTheDoor()
    {
        s.blueColour.isOn = true;
        // The colour layer swaps sprites as a different colour toggle is chosen.
        Assert.Equal("Blue Colour", s.colourLayer.sprite.name);
        s.redColour.isOn = true;
        Assert.True(s.colourLayer.enabled && s.colourLayer.sprite.name == "Red Colour");
        s.pediment.isOn = true;
        s.pediment.isOn = false;
        // Turning a lone toggle off again disables its layer.
        Assert.False(s.pedimentLayer.enabled);
    }

    [Fact]
    public void InAGroupTheImageHidesOnlyWhenOneToggleIsLeftOn()
    {
        s.redColour.isOn = true;
        s.redColour.isOn = false;
        // Turning red off leaves the colour layer enabled.
        Assert.True(s.colourLayer.enabled);
        s.blueColour.isOn = true;
        // ToggleValueChanged(false) is called directly on red after blue is on, and the colour
        // layer is then disabled.
        s.redColour.GetComponent<SetMissingElement>().ToggleValueChanged(false);
        Assert.False(s.colourLayer.enabled);
    }

    [Fact]
    public void TheCutoutMaskComparesNotEqualOnOneCachedCopy()
    {
        Material material = s.vignette.materialForRendering;
        // The rendering copy's stencil comparison is NotEqual, while the base material's stays 0.
        Assert.Equal((int)CompareFunction.NotEqual, material.GetInt("_StencilComp"));
        // A second read returns the same instance, so the copy is cached.
        Assert.Same(material, s.vignette.materialForRendering);
        Assert.Equal(0, s.vignette.material.GetInt("_StencilComp"));
    }

    [Fact]
    public void TheLampFlickersWithASoundOnEachOn()
    {
        // The 200 frames of 0.05 s cover 10 s; runs of the same sprite are then collapsed to one
        // entry per change.
        Sprite[] shown = Enumerable.Range(0, 200).Select(_ => Scene.Frames(1, 0.05f, () => s.lamp.GetComponent<SpriteRenderer>().sprite)).ToArray();
        Sprite[] changes = shown.Where((sprite, i) => i == 0 || sprite != shown[i - 1]).ToArray();
        Assert.True(changes.Length > 10);
        // Changes must alternate on, off, on, starting with the lit sprite, and each lit change
        // adds one sound.
        Assert.All(changes, (sprite, i) => Assert.Equal(i % 2 == 0 ? s.lightOn : s.lightOff, sprite));
        Assert.Equal(changes.Count(sprite => sprite == s.lightOn), s.lamp.GetComponent<AudioSource>().played.Count);
    }

    [Fact]
    public void HideCharacterDeactivatesThePlayer()
    {
        s.hidePlayer.HideCharacter();
        Assert.False(s.player.activeSelf);
    }

    [Fact]
    public void TheLoadingAnimationShowsASpriteEverySpritePerFrameFramesAndLoops()
    {
        s.loading.SetActive(true);
        Image image = s.loading.GetComponent<Image>();
        // Eight frames of 0.02 s show nothing on the first frame, hold each sprite for two frames,
        // and wrap from frames[2] back to frames[0].
        Assert.Equal(new[] { null, s.frames[0], s.frames[0], s.frames[1], s.frames[1], s.frames[2], s.frames[2], s.frames[0] }, Enumerable.Range(0, 8).Select(_ => Scene.Frames(1, 0.02f, () => image.sprite)));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AnAnimationThatDoesNotLoopKeepsItsLastSpriteOrDestroysItsObject(bool destroyOnEnd)
    {
        s.animation.loop = false;
        s.animation.destroyOnEnd = destroyOnEnd;
        Image image = s.loading.GetComponent<Image>();
        s.loading.SetActive(true);
        // After 12 frames a non-looping animation rests on its last sprite, frames[2].
        Assert.Equal(s.frames[2], Scene.Frames(12, 0.02f, () => image.sprite));
        // A destroyed Unity object compares equal to null, so destroyOnEnd shows as s.loading ==
        // null.
        Assert.Equal(destroyOnEnd, s.loading == null);
    }

    [Fact]
    public void TheIdleResetRunsOnceAfterTheWait()
    {
        s.timer.SetActive(true);
        // Five frames of 0.5 s (2.5 s) run nothing; the next 20 frames (10 s more) run the reset
        // list exactly once.
        Assert.Empty(Scene.Frames(5, 0.5f, () => AdvGame.ran));
        Assert.Equal(new[] { s.resetMenu }, Scene.Frames(20, 0.5f, () => AdvGame.ran));
    }

    [Fact]
    public void AClickRestartsTheIdleCountAndAnInactiveTimerNeverFires()
    {
        s.timer.SetActive(true);
        Scene.Frames(4, 0.5f, () => 0);
        // After 2 s idle, holding the mouse button restarts the count, so the next 3 s run
        // nothing.
        Host.HoldMouseButton(1);
        Assert.Empty(Scene.Frames(6, 0.5f, () => AdvGame.ran));
        Var("InputTimerActive").BooleanValue = false;
        // With InputTimerActive false, 10 more seconds still run nothing.
        Assert.Empty(Scene.Frames(20, 0.5f, () => AdvGame.ran));
    }

    [Fact]
    public void AClickOnALinkOpensItsIdAndElsewhereNothing()
    {
        LinkOpener opener = s.credits.GetComponent<LinkOpener>();
        // A click at x 25 hits no link and opens nothing; one at x 105 opens that link's id.
        opener.OnPointerClick(new PointerEventData { position = new Vector2(25, 0) });
        Assert.Empty(Application.openedURLs);
        opener.OnPointerClick(new PointerEventData { position = new Vector2(105, 0) });
        Assert.Equal(new[] { "https://example.org/studio" }, Application.openedURLs);
    }

    [Fact]
    public void ThePhoneRingsIsTakenLeftAndRingsAgain()
    {
        s.lotta.gameObject.SendMessage("ActivatePhone");
        // The call is expected to go through a waiting tag, then an on-the-phone tag, with the
        // character in Custom state playing Phone Take.
        Until(() => s.lotta.tag == "WaitingPhone");
        Until(() => s.lotta.tag == "OnThePhone");
        Assert.Equal((CharState.Custom, Animator.StringToHash("Phone Take")), (s.lotta.charState, AnimatorState()));
        Until(() => AnimatorState() == Animator.StringToHash("Phone Leaves"));
        // The first three sounds are two rings and then the talk clip.
        Assert.Equal(new[] { s.ring, s.ring, s.talk }, s.lotta.GetComponent<AudioSource>().played.Take(3));
        // Forcing the Idle state ends the call within one frame, clearing the tag and idling the
        // character, and the phone later rings again.
        s.lottaAnimator.Play(Animator.StringToHash("Idle"));
        Assert.Equal(("Untagged", CharState.Idle), Scene.Frames(1, 0.1f, () => (s.lotta.tag, s.lotta.charState)));
        Until(() => s.lotta.tag == "WaitingPhone");
    }

    [Fact]
    public void DeactivatingThePhoneMidCallStopsItAndLeavesTheCharacterIdle()
    {
        s.lotta.gameObject.SendMessage("ActivatePhone");
        Until(() => s.lotta.tag == "OnThePhone");
        s.lotta.gameObject.SendMessage("DeactivatePhone");
        int heard = s.lotta.GetComponent<AudioSource>().played.Count;
        // Over 100 frames (10 s) after deactivation, the character is idle and no further sound is
        // recorded.
        Assert.Equal(CharState.Idle, Scene.Frames(100, 0.1f, () => s.lotta.charState));
        Assert.Equal(heard, s.lotta.GetComponent<AudioSource>().played.Count);
        // Activating again starts a new call, so deactivation does not leave the phone stuck.
        s.lotta.gameObject.SendMessage("ActivatePhone");
        Until(() => s.lotta.tag == "OnThePhone");
    }

    [Fact]
    public void PlaySoundPlaysTheClipItIsGiven()
    {
        s.soundPlayer.PlayOneShot(s.buzz);
        // A null clip records nothing; the unlock entry comes from the scene's start.
        s.soundPlayer.PlayOneShot(null);
        Assert.Equal(new[] { s.unlock, s.buzz }, s.sound.played);
    }

    [Fact]
    public void UISoundsPlayOnEnterAndClick()
    {
        s.backButton.PlayOnEnter();
        s.backButton.PlayOnClick();
        Assert.Equal(new[] { s.unlock, s.hover, s.press }, s.sound.played);
    }

    [Fact]
    public void TheSpeechBoxTakesTheSpeakersColourAndKeepsIt()
    {
        s.lotta.isTalking = true;
        Host.Frame(0.02f);
        s.lotta.isTalking = false;
        // The box keeps the speaker's colour one frame after talking stops.
        Assert.Equal(s.lotta.speechColor, Scene.Frames(1, 0.02f, () => s.speechBox.color));
    }

    [Fact]
    public void TheTeleportAnimatesThenShowsTheCharacter()
    {
        s.player.SetActive(false);
        s.teleport.StartTeleport();
        Assert.True(s.pivot.enabled);
        Assert.Equal(new[] { "Teleport" }, s.pivot.triggers);
        // The scale is zeroed so the test can show EndTeleport restoring it to one.
        s.pivot.transform.localScale = new Vector3(0, 0, 1);
        s.teleport.EndTeleport();
        Assert.Equal((Vector3.one, false, true), (s.pivot.transform.localScale, s.pivot.enabled, s.player.activeSelf));
    }

    [Fact]
    public void TalkingPicksASyllable()
    {
        s.lotta.isTalking = true;
        // One talking frame sets the text scroll clip to one of the syllables.
        Assert.Contains(Scene.Frames(1, 0.02f, () => s.lotta.textScrollClip), s.syllables);
    }

    [Fact]
    public void WithoutSyllablesTheRandomizerRemovesItself()
    {
        s.lotta.GetComponent<TextScrollRandomizer>().syllables = new AudioClip[0];
        s.lotta.isTalking = true;
        // An empty syllable array makes the component remove itself within one frame.
        Assert.Null(Scene.Frames(1, 0.02f, () => s.lotta.GetComponent<TextScrollRandomizer>()));
    }

    [Fact]
    public void TheSubtitleMirrorsTheLegacyText()
    {
        s.legacySubtitle.text = "Where is the missing door?";
        Assert.Equal("Where is the missing door?", Scene.Frames(1, 0.02f, () => s.subtitle.text));
    }

    /// <summary>
    /// Compares layer 0's current state by short name hash, the same form Animator.StringToHash
    /// gives for a bare state name.
    /// </summary>
    int AnimatorState() => s.lottaAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash;

    static GVar Var(string name) => GlobalVariables.GetVariable(name);

    /// <summary>
    /// Turning the object off and on again runs its disable and enable handlers in that order.
    /// </summary>
    static void Reenable(Component component)
    {
        component.gameObject.SetActive(false);
        component.gameObject.SetActive(true);
    }

    /// <summary>
    /// Steps frames of 0.1 s up to 1000 times (100 s of play) until the condition holds.
    /// </summary>
    static void Until(Func<bool> done)
    {
        for (int i = 0; i < 1000 && !done(); i++)
        {
            Host.Frame(0.1f);
        }
        // The final assert turns a condition never met into a failure rather than a silent pass.
        Assert.True(done());
    }
}
