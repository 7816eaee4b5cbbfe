using System;
using System.Collections.Generic;
using System.Linq;
using AC;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

// The start: loads the scene, plays its frames and the player's events, and prints what each job
// yields, read back from the scene's objects.
Host.NewScene();
UnityEngine.Random.InitState(1);
Scene s = new Scene();
Host.Frame(0.02f);
int heardCount = 0;

Say(1, string.Join(", ", new[] { s.red, s.green, s.blue }.Select(d => $"{d._DoorName} {(d.IsActivated ? "unlocked" : "locked")} ({d.GetComponentInChildren<TMP_Text>().text}|{string.Join("", d.GetComponent<Animator>().triggers)})")) + $"; heard {Heard(null)}");
string hover = $"Red Door enter: {Heard(s.red.OnPointerEnter)}, description alpha {s.redDescription.fadedAlpha}; click: {Heard(s.red.OnPointerClick)}; exit: {Heard(s.red.OnPointerExit)}, alpha {s.redDescription.fadedAlpha}";
Say(2, $"{hover}; locked Blue Door click: {Heard(s.blue.OnPointerClick)}");

s.doorsMenu.TurnOn(true);
s.inGame.TurnOn(true);
s.doors.gameObject.SetActive(false);
s.doorsMenu.TurnOn(true);
Say(3, $"Doors menu turned on twice, the manager disabled before the second: recalculated {s.doorsMenu.recalculations}; InGame menu on: {s.inGame.recalculations}");

Say(4, $"notice \"{s.noticeTitle.text}\" ({s.noticeImage.sprite}) \"{s.noticeDescription.text}\", RedDoor now {GlobalVariables.GetVariable("RedDoor").IntegerValue}");
s.notice.Hide();
Say(4, $"Hide: InGame Achievement visible {PlayerMenus.GetElementWithName("InGame", "Achievement").IsVisible}");

s.red.GetComponent<OpenMenu>().TurnOnMenu();
Say(5, $"Door Detail on {s.detail.isOn}: {((MenuLabel)s.detail.elements[0]).label} | {((MenuLabel)s.detail.elements[1]).label} | Red Door's image {((MenuGraphic)s.detail.elements[2]).texture == s.red._DoorImage.texture}");

Say(6, $"handle background {s.handleBackground.sprite}, left handle shown {s.leftHandle.gameObject.activeSelf} and interactable {s.leftHandle.interactable}");
foreach (UnityEngine.UI.Toggle piece in new[] { s.blueColour, s.redColour, s.pediment, s.ornament, s.leftHandle })
{
    piece.isOn = true;
    Say(7, $"{piece.gameObject.name} on: colour shows {s.colourLayer.sprite}, pediment shown {s.pedimentLayer.enabled}; action lists run {AdvGame.ran.Count}");
}
s.combination.gameObject.SetActive(false);
Say(6, $"closed: {string.Join(", ", AdvGame.ran)}");

Material material = s.vignette.materialForRendering;
Say(8, $"cutout stencil {(UnityEngine.Rendering.CompareFunction)material.GetInt("_StencilComp")}, cached {material == s.vignette.materialForRendering}");

Sprite[] lamp = Enumerable.Range(0, 60).Select(_ => Scene.Frames(1, 0.1f, () => s.lamp.GetComponent<SpriteRenderer>().sprite)).ToArray();
Say(9, "lamp over 6s: " + string.Join(", ", lamp.Where((sprite, i) => i == 0 || sprite != lamp[i - 1])) + $"; buzzed {s.lamp.GetComponent<AudioSource>().played.Count} times");

s.hidePlayer.HideCharacter();
Say(10, $"player active after HideCharacter {s.player.activeSelf}");

s.loading.SetActive(true);
Say(11, "loading, frame by frame: " + string.Join(", ", Enumerable.Range(0, 8).Select(_ => Scene.Frames(1, 0.02f, () => s.loading.GetComponent<UnityEngine.UI.Image>().sprite))));

s.timer.SetActive(true);
Scene.Frames(4, 0.5f, () => 0);
Host.HoldMouseButton(0);
Say(12, $"idle timer of 3s, a click at 2.5s, reset by 5s: {Scene.Frames(6, 0.5f, () => AdvGame.ran.Count(a => a == s.resetMenu))}, by 5.5s: {Scene.Frames(1, 0.5f, () => AdvGame.ran.Count(a => a == s.resetMenu))}; InputTimerActive {GlobalVariables.GetVariable("InputTimerActive").BooleanValue}");

LinkOpener opener = s.credits.GetComponent<LinkOpener>();
opener.OnPointerClick(new PointerEventData { position = new Vector2(2 * TMP_TextUtilities.CharacterWidth, 0) });
opener.OnPointerClick(new PointerEventData { position = new Vector2(10 * TMP_TextUtilities.CharacterWidth, 0) });
Say(13, $"clicks on \"{s.credits.text}\" at characters 2 and 10 opened: {string.Join(", ", Application.openedURLs)}");

Dictionary<int, string> states = new[] { "Phone Take", "Phone Leaves", "Idle" }.ToDictionary(Animator.StringToHash);
List<string> routine = new List<string>();
string LottaState() => states.GetValueOrDefault(s.lottaAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash);
s.lotta.gameObject.SendMessage("ActivatePhone");
float end = UnityEngine.Time.time + 20;
while (UnityEngine.Time.time < end || s.lotta.tag != "OnThePhone")
{
    bool leaving = LottaState() == "Phone Leaves";
    Host.Frame(0.1f);
    if (leaving)
    {
        // The animation controller's part: the leave animation ends, back to idle.
        s.lottaAnimator.Play(Animator.StringToHash("Idle"));
    }
    string step = $"{s.lotta.tag}/{s.lotta.charState}/{LottaState()}";
    if (routine.LastOrDefault() != step)
    {
        routine.Add(step);
    }
}
s.lotta.gameObject.SendMessage("DeactivatePhone");
Say(14, $"phone: {string.Join(" > ", routine)}; DeactivatePhone: {Scene.Frames(1, 0.1f, () => s.lotta.charState)}; heard {string.Join(", ", s.lotta.GetComponent<AudioSource>().played.Distinct())}");

s.soundPlayer.PlayOneShot(s.buzz);
Say(15, $"PlaySound: {Heard(null)}");
s.backButton.PlayOnEnter();
s.backButton.PlayOnClick();
Say(16, $"back button enter and click: {Heard(null)}");

s.lotta.isTalking = true;
Say(17, $"Lotta talks, speech box colour {Scene.Frames(1, 0.02f, () => s.speechBox.color)}");

s.teleport.StartTeleport();
Say(18, $"StartTeleport: pivot animator enabled {s.pivot.enabled}, trigger {string.Join("", s.pivot.triggers)}");
s.teleport.EndTeleport();
Say(18, $"EndTeleport: scale {s.pivot.transform.localScale}, animator enabled {s.pivot.enabled}, player active {s.player.activeSelf}");

Say(19, "syllables while Lotta talks: " + string.Join(", ", Enumerable.Range(0, 5).Select(_ => Scene.Frames(1, 0.05f, () => s.lotta.textScrollClip))));

s.legacySubtitle.text = "Where is the missing door?";
Say(20, $"subtitle \"{Scene.Frames(1, 0.02f, () => s.subtitle.text)}\"");

// The default sound's clips since the last call.
string Heard(Action action)
{
    action?.Invoke();
    string heard = string.Join(", ", s.sound.played.Skip(heardCount));
    heardCount = s.sound.played.Count;
    return heard == "" ? "nothing" : heard;
}

static void Say(int job, string result) => Console.WriteLine($"{job,2}. {result}");
