/*
 * Drives each story level end to end and asserts what the engine log, the scene objects and the
 * saved progress strings show after each step. Every test starts from the fresh scene the base
 * class builds and opens one level with Open. It then delivers messages to named objects with Do
 * and advances simulated time with Wait, so each wait is sized to fall on one side of a level
 * timer. Progress flags such as IsLevel2locked are compared as the strings "True" and "False". The
 * helpers wrap repeated gestures: dressing the girl, going home from the congratulations popup,
 * rubbing with a tool and dropping eye drops.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using GS = GameManager.GameState;

public class LevelTests : GameTest
{
    /// <summary>
    /// Dress-up order; the final dress-up test skips Hair, and in the first test the popup is
    /// logged only after the last entry.
    /// </summary>
    static readonly string[] categories = { "Hair", "Dress", "Shoes", "Bag", "Lipstick" };

    /// <summary>
    /// Starts a drag on the category's item and lets it touch the object named Girl; Do fails the
    /// test if either delivery is refused.
    /// </summary>
    static void DropOnGirl(string category)
    {
        Do(category, "OnBeginDrag");
        Do(category, "OnTriggerEnter2D", "Girl");
    }

    /// <summary>
    /// Pushes the congratulations popup only if the level has not already pushed it, then presses
    /// home and asserts that the level is current again. Callers check afterwards what the level
    /// does once the popup is gone: a voice-over, an unlock or a later move to the map.
    /// </summary>
    static void PopupHome(GS scene)
    {
        if (Game.currentState != GS.CongratulationsPopup)
        {
            Do("MenuManager", "PushMenu", "CongratulationsPopup");
        }
        Do("CongratulationsPopup", "HomeBtnCallBack");
        Assert.Equal(scene, Game.currentState);
    }

    [Fact]
    public void DressupOpensEachGridThenCompletesAndUnlocksLevel2()
    {
        Open(GS.DressupForDate);
        for (int i = 0; i < categories.Length; i++)
        {
            string c = categories[i];
            Assert.True(Find(c + "Hand") != null);
            DropOnGirl(c);
            GameObject grid = Find(c + "Grid");
            // Opening a grid scrolls its first child's list to the top, which is 1 for a vertical
            // normalized position.
            Assert.Equal(1f, grid.transform.GetChild(0).GetComponent<ScrollRect>().verticalNormalizedPosition);
            // The hint hand and the main grid are gone, and the girl now shows this category's
            // item.
            Assert.True(Find(c + "Hand") == null && Find("MainGrid") == null && Find("Girl" + c) != null);
            // Picking item 1 closes the category grid and brings the main grid back.
            Do("DressupForDate", "PlayMainGridItemsTransition", "1");
            Assert.False(grid.activeSelf);
            Assert.True(Find("MainGrid") != null);
            // Hair sets no flag, so the popup waits for the last category.
            Assert.Equal(i == categories.Length - 1 ? 1 : 0, Count("state: CongratulationsPopup"));
        }
        Do("CongratulationsPopup", "HomeBtnCallBack");
        Assert.Equal(GS.MapScreen, Game.currentState);
        // Going home after the first dress-up lands on the map with level 2 unlocked.
        Assert.Equal("False", Stats.IsLevel2locked);
    }

    [Fact]
    public void FinalDressupEndsWithItsVoiceAndUnlocksNothing()
    {
        Open(GS.DressupForDateFinalScene);
        // Only the four categories after Hair are dressed here; PopupHome pushes the popup itself
        // if the scene has not.
        foreach (string c in categories.Skip(1))
        {
            DropOnGirl(c);
            Do("DressupForDateFinalScene", "PlayMainGridItemsTransition", "1");
        }
        PopupHome(GS.DressupForDateFinalScene);
        Assert.True(Logged("sound: scene7EndVoiceOver on oneshot"));
        // The move to the map comes within about 2 s of going home, and level 2 stays locked.
        Wait(2.1f);
        Assert.Equal(GS.MapScreen, Game.currentState);
        Assert.Equal("True", Stats.IsLevel2locked);
    }

    [Fact]
    public void DinnerOrDriveIntroHandAndChoices()
    {
        Open(GS.DinnerOrDriveScene);
        DinnerOrDriveScene scene = Object.FindObjectOfType<DinnerOrDriveScene>();
        // By 1.6 s the intro clip has started at frame 0 and its voice-over has played, while the
        // black screen still covers the scene.
        Wait(1.6f);
        Assert.True(Logged("clip StartAnim: frame 0") && Logged("sound: scene2StartVoiceOver on oneshot"));
        Assert.True(scene.blackScreen.activeSelf);
        // The black screen is gone by 5.9 s, but the choice hint hand has not appeared yet; it is
        // shown by 10.1 s.
        Wait(4.3f);
        Assert.False(scene.blackScreen.activeSelf);
        Assert.False(scene.choices_Hand.activeSelf);
        Wait(4.2f);
        Assert.True(scene.choices_Hand.activeSelf);
        // Each choice opens its own level; the second choice is checked after reopening the choice
        // scene.
        Do("DinnerOrDriveScene", "DinnerBtnCallBack");
        Assert.Equal(GS.DinnerScene, Game.currentState);
        Open(GS.DinnerOrDriveScene);
        Do("DinnerOrDriveScene", "DriveBtnCallBack");
        Assert.Equal(GS.CarScene, Game.currentState);
    }

    [Fact]
    public void CarRoadScrollsWrapsAndTimerOutUnlocksLevel3()
    {
        Open(GS.CarScene);
        Transform tile1 = Find("Tile1").transform, tile2 = Find("Tile2").transform, tile4 = Find("Tile4").transform;
        Transform car = Find("Car").transform;
        // The road does not move before CallSirf, even after a second.
        Wait(1f);
        Assert.Equal(0f, tile1.localPosition.y);
        Do("CarScene", "CallSirf");
        // CallSirf starts a countdown; 4.9 s later the road is still at 0 and the counter reads
        // Go.
        Wait(4.9f);
        Assert.Equal(0f, tile1.localPosition.y);
        Assert.Equal("Go", Find("GameStartCounter").GetComponent<Text>().text);
        Wait(1.1f);
        // After 1.1 s more, Tile1 has dropped roughly 500 units, so the road now scrolls downward.
        Assert.InRange(tile1.localPosition.y, -520f, -480f);
        Wait(4.5f);
        // After 4.5 s more the tiles have wrapped round: Tile2 sits 1270 to 1300 above Tile1, and
        // Tile1 sits the same distance above Tile4.
        Assert.InRange(tile1.localPosition.y - tile4.localPosition.y, 1270f, 1300f);
        Assert.InRange(tile2.localPosition.y - tile1.localPosition.y, 1270f, 1300f);
        Do("CarScene", "RightBtnCallBack");
        Assert.Equal(80f, car.localPosition.x);
        Do("CarScene", "LeftBtnCallBack");
        Assert.Equal(-120f, car.localPosition.x);
        // Level 3 stays locked while driving. If no hurdle is hit, within 10 s the timer runs out,
        // which brings the popup, unlocks level 3 and leaves time at normal speed.
        Assert.Equal("True", Stats.IsLevel3locked);
        Wait(10f);
        Assert.Equal(GS.CongratulationsPopup, Game.currentState);
        Assert.Equal("False", Stats.IsLevel3locked);
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// Each game-over button is tried on its own: Restart reruns the car level, Home goes to the
    /// choice scene and Next goes to the map.
    /// </summary>
    [Theory]
    [InlineData("Restart", GS.CarScene)]
    [InlineData("Home", GS.DinnerOrDriveScene)]
    [InlineData("Next", GS.MapScreen)]
    public void CarHurdleFreezesTimeUntilAGameOverButton(string button, GS next)
    {
        Open(GS.CarScene);
        Transform tile1 = Find("Tile1").transform;
        // A hurdle stops the game clock: after 20 s the time scale is 0, Tile1 has not moved, the
        // game-over popup is up and the timer has not finished the level.
        Do("Car", "OnTriggerEnter2D", "Hurdle");
        float y = tile1.localPosition.y;
        Wait(20f);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(y, tile1.localPosition.y);
        Assert.True(Find("GameOverPopUp") != null);
        Assert.NotEqual(GS.CongratulationsPopup, Game.currentState);
        // Any of the three buttons leaves the popup and sets the time scale back to 1.
        Do("CarScene", button);
        Assert.Equal(next, Game.currentState);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void HealthCareTasksInOrderThenPopupHomeUnlocksLevel4()
    {
        Open(GS.HealthCareScene);
        HealthCareScene scene = Object.FindObjectOfType<HealthCareScene>();
        // Deliver returns false for the thermometer this early, and the test asserts that refusal
        // rather than failing through Do.
        Assert.False(Program.Deliver("ThermoMeter", "OnTriggerEnter2D", "Patient"));
        // Starting the tissue drag swaps the roll's sprite for the tissue sprite and hides the
        // first hint hand.
        Do("Tissue", "OnBeginDrag");
        Assert.Same(scene.tissueSprite, scene.tissueRoll.sprite);
        Assert.False(scene.hands[0].activeSelf);
        Do("Tissue", "OnTriggerEnter2D", "Nose");
        Do("Tissue", "OnTriggerStay2D", "Nose");
        // One second on the nose followed by leaving it is not enough: two seconds later the nose
        // is still shown.
        Wait(1f);
        Do("Tissue", "OnTriggerExit2D", "Nose");
        Wait(2f);
        Assert.True(scene.nose.gameObject.activeSelf);
        // A further 1.2 s on the nose finishes the task, hides the nose and shows the second hint
        // hand.
        Do("Tissue", "OnTriggerStay2D", "Nose");
        Wait(1.2f);
        Assert.False(scene.nose.gameObject.activeSelf);
        Assert.True(scene.hands[1].activeSelf);
        Do("ThermoMeter", "OnTriggerEnter2D", "Patient");
        Assert.True(scene.subGridThermoMeter.activeSelf);
        // Choosing item 1 in the thermometer sub-grid closes it.
        Do("HealthCareScene", "PlayMainGridItemsTransition", "1");
        Assert.False(scene.subGridThermoMeter.activeSelf);
        Do("Injection", "OnTriggerEnter2D", "Patient");
        Assert.True(scene.injectionPanel.activeSelf);
        // The soup is still refused after the injection, until the blood-pressure check has been
        // done.
        Assert.False(Program.Deliver("Soup", "OnTriggerEnter2D", "Patient"));
        Do("BpOperator", "OnTriggerEnter2D", "Patient");
        Assert.True(scene.bpChecker.activeSelf);
        // About 2 s after the checker opens, the reading appears along with the fifth hint hand.
        Wait(2.1f);
        Assert.True(Find("BpReading") != null && scene.hands[4].activeSelf);
        Do("Soup", "OnTriggerEnter2D", "Patient");
        // Items 1, 5 and 7 each touch the bowl; after these three the soup panel's animator runs,
        // and about 5 s later the panel is hidden.
        foreach (string item in new[] { "1", "5", "7" })
        {
            Do(item, "OnTriggerEnter2D", "Bowl");
        }
        Assert.True(scene.soupPanel.GetComponent<Animator>().enabled);
        Wait(5.1f);
        Assert.False(scene.soupPanel.activeSelf);
        PopupHome(GS.HealthCareScene);
        // Going home plays the level's end voice-over and unlocks level 4, and the map opens about
        // 2 s later.
        Assert.True(Logged("sound: scene3EndAnimVoiceOver on oneshot"));
        Assert.Equal("False", Stats.IsLevel4locked);
        Wait(2.1f);
        Assert.Equal(GS.MapScreen, Game.currentState);
    }

    [Fact]
    public void PracticeChoiceIsKeptUnlocksLevel5AndOpensTheMap()
    {
        Open(GS.PracticeScene);
        PracticeScene scene = Object.FindObjectOfType<PracticeScene>();
        // Going home from the popup hides the background and shows the choice panel; the hint hand
        // appears only after about 5 s.
        PopupHome(GS.PracticeScene);
        Assert.False(scene.bg.activeSelf);
        Assert.True(scene.choicePanel.activeSelf);
        Assert.False(scene.choiceHand.activeSelf);
        Wait(5.1f);
        Assert.True(scene.choiceHand.activeSelf);
        // The angry choice is stored on the game manager, plays its voice-over, unlocks level 5
        // and moves to the map about 2 s later.
        Do("PracticeScene", "AngryBtnCallBack");
        Assert.True(Game.isAngry);
        Assert.True(Logged("sound: scene4AngryVoiceOver on oneshot"));
        Assert.Equal("False", Stats.IsLevel5locked);
        Wait(2.1f);
        Assert.Equal(GS.MapScreen, Game.currentState);
        // The stored choice decides the chat scene: 9.5 s in, only the angry chat is present.
        Open(GS.ChatScene);
        Wait(9.5f);
        Assert.True(Find("AngryChat") != null && Find("CalmChat") == null);
    }

    [Fact]
    public void CalmChatMessagesEveryFiveSecondsBellsOnHisThenCinema()
    {
        Open(GS.PracticeScene);
        Do("PracticeScene", "NotAngryBtnCallBack");
        Assert.True(Logged("sound: scene4NotAngryVoiceOver on oneshot"));
        Open(GS.ChatScene);
        // By 1.6 s the chat intro clip and its voice-over have started; by 9.5 s the calm chat is
        // shown and the black screen is gone.
        Wait(1.6f);
        Assert.True(Logged("clip StartAnim: frame 0") && Logged("sound: scene5StartVoiceOver on oneshot"));
        Wait(7.9f);
        Assert.True(Find("CalmChat") != null && Find("AngryChat") == null && Find("BlackScreen") == null);
        // Running totals of the bell sound as each message appears: 1, 1, 2, 2 means a bell for
        // messages 1 and 3 and none for 2 and 4.
        int[] bells = { 1, 1, 2, 2 };
        for (int i = 0; i < 4; i++)
        {
            Assert.True(Find("Message" + (i + 1)) != null);
            // Message i+1 is shown and the next one is not yet, since messages come 5 s apart.
            Assert.True(i == 3 || Find("Message" + (i + 2)) == null);
            Assert.Equal(bells[i], Count("sound: mobileBell on oneshot"));
            Wait(5f);
        }
        // The cinema scene follows between 5 and 9 s after the fourth message.
        Assert.Equal(GS.ChatScene, Game.currentState);
        Wait(4f);
        Assert.Equal(GS.CinemaScene, Game.currentState);
    }

    /// <summary>
    /// Drags the tool to the mouse point (40, 60), holds it on the target and waits 5.5 s,
    /// asserting that the tool's bar appears and is gone again once rubbing completes. Given a
    /// hint, it then releases the tool and checks that clip; without one, the caller releases the
    /// tool or checks the hint itself.
    /// </summary>
    static void Rub(string tool, string target, string hint = null)
    {
        Do(tool, "OnBeginDrag");
        Input.mousePosition = new Vector3(40, 60, 0);
        Do(tool, "OnDrag");
        Do(tool, "OnTriggerStay2D", target);
        Assert.True(Find(tool + " Bar") != null);
        Wait(5.5f);
        Assert.True(Find(tool + " Bar") == null);
        if (hint != null)
        {
            Do(tool, "OnTriggerExit2D", target);
            Do(tool, "OnEndDrag");
            Hint(hint);
        }
    }

    static void Hint(string clip)
    {
        // Compares with the newest hand animation line only, so earlier hints in the log do not
        // matter.
        Assert.Equal("animate Hand: " + clip, Engine.log.Last(l => l.StartsWith("animate Hand: ")));
    }

    /// <summary>
    /// Touching the eye with a bottle hides the bottle and shows its drops object, which is gone
    /// again after about 2 s.
    /// </summary>
    static void DropBottle(string bottle)
    {
        Do(bottle, "OnBeginDrag");
        Do(bottle, "OnTriggerEnter2D", "Eye");
        Assert.True(Find(bottle + " Drops") != null && Find(bottle) == null);
        Wait(2.1f);
        Assert.True(Find(bottle + " Drops") == null);
    }

    [Fact]
    public void FacialToolSequenceEndsWithHappyLips()
    {
        Open(GS.FacialScene);
        Weeping w = Weeping.Instance;
        Transform tissue = Find("TissueDragable").transform;
        Vector3 place = tissue.position;
        // The first tissue rub hides the hint hand and the first tear while the tool is still
        // held.
        Rub("TissueDragable", "Eye");
        Assert.False(w.hand.activeSelf);
        // A tool whose bar fills goes back to its own world place.
        Assert.Equal(place, tissue.position);
        Assert.False(w.firstWaterRemoveWithTissue.activeSelf);
        // The next hint plays only once the tissue leaves the eye and the drag ends.
        Do("TissueDragable", "OnTriggerExit2D", "Eye");
        Do("TissueDragable", "OnEndDrag");
        Hint("TissueHand1");
        Rub("TissueDragable", "Eye");
        Assert.True(w.isTissueComplete && !w.secondWaterRemoveWithTissue.activeSelf);
        Hint("EyeHand");
        // The left drops clear the left red eye, then the right drops set the eye-drop flag and
        // show the hair brush.
        DropBottle("bottle Left");
        Assert.False(w.redEyeLeft.activeSelf);
        Hint("EyeHand2");
        DropBottle("bottle Right");
        Assert.True(w.isEyeDropComplete && !w.redEyeRight.activeSelf && w.hairBrush.activeSelf);
        Hint("BrushHand");
        Rub("Brush", "Hair");
        Assert.True(w.isCombComplete && !w.messiHair.activeSelf);
        Hint("CottonHand");
        // The cotton needs two rubs. Only the first passes a hint, because with a hint Rub
        // releases the tool itself.
        Rub("Cotton", "Eye", "CottonHand1");
        Assert.False(w.firstEyeLinerRemoveWithCotton.activeSelf);
        Rub("Cotton", "Eye");
        Assert.True(w.isCottonComplete && !w.secondEyeLinerRemoveWithCotton.activeSelf);
        Hint("SpongHand");
        // The level-complete button is hidden until the sponge clears the dirt, which also swaps
        // the sad lips for happy ones and hides the hand.
        Assert.False(w.levelCompleteButton.activeSelf);
        Rub("Sponge", "Dirt");
        Assert.True(w.isSpongeComplete && w.happyLips.activeSelf && !w.sadLips.activeSelf);
        Assert.True(w.levelCompleteButton.activeSelf && !w.hand.activeSelf);
    }

    [Fact]
    public void DinnerPopupHomeUnlocksLevel3ThenMap()
    {
        Open(GS.DinnerScene);
        PopupHome(GS.DinnerScene);
        // Going home plays the dinner end voice-over and unlocks level 3, and the map opens about
        // 2 s later.
        Assert.True(Logged("sound: scene2EndVoiceOver on oneshot"));
        Assert.Equal("False", Stats.IsLevel3locked);
        Wait(2.1f);
        Assert.Equal(GS.MapScreen, Game.currentState);
    }
}
