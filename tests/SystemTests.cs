/*
 * Tests the shared components one at a time on objects each test builds under the canvas or the
 * scene root. These are the sound manager, the saved progress, the alpha and move tweens and their
 * easing, the drag-and-drop item in its spawn, sub-menu and rub modes, the baked GAF movie clip,
 * the GAF demo scene controller and the Audience Network version. Child makes a named object at a
 * local position, and At checks a world position to within 5 units. Most tests run a short Wait
 * after setup so the new components have run a frame before anything is driven.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GAF.Assets;
using GAF.Core;
using GAFInternal.Data;
using GAFInternal.Objects;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SystemTests : GameTest
{
    static GameObject Child(string name, Transform parent, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static Transform Canvas
    {
        get { return Find("Canvas").transform; }
    }

    static void At(float x, float y, GameObject go)
    {
        Assert.InRange(go.transform.position.x, x - 5, x + 5);
        Assert.InRange(go.transform.position.y, y - 5, y + 5);
    }

    [Fact]
    public void SoundPlaysMusicAndOneShotsMutesAllAndSetsMusicVolume()
    {
        SoundManager sound = Find("SoundManager").GetComponent<SoundManager>();
        Assert.True(Logged("sound: bgm on BGM") && sound.BGM.isPlaying);
        // One-shots are logged with the source they play on.
        sound.Play_OneShot(sound.click);
        Assert.True(Logged("sound: click on oneshot"));
        Do("SoundManager", "MutesAllSounds");
        Assert.True(sound.BGM.mute && sound.oneshot.mute && sound.otherLoop.mute);
        // A one-shot played while muted is still logged, marked muted.
        sound.Play_OneShot(sound.zip);
        Assert.True(Logged("sound: zip on oneshot (muted)"));
        Do("SoundManager", "UnmutesAllSounds");
        Assert.False(sound.BGM.mute || sound.oneshot.mute || sound.otherLoop.mute);
        // The volume comes in as a string argument and is set on the music source.
        Do("SoundManager", "SetBGMVolume", "0.25");
        Assert.Equal(0.25f, sound.BGM.volume);

        // A second tagged copy removes itself; the first stays the instance.
        GameObject copy = Child("SoundManager2", Scene.Root);
        copy.tag = "SoundManager";
        copy.AddComponent<SoundManager>();
        Wait(0.1f);
        // copy == null checks that the copy was destroyed within the frame.
        Assert.True(copy == null);
        Assert.Same(sound, SoundManager.Instance);
    }

    [Fact]
    public void ProgressStartsLockedOnWithAdsAndStoresTheStringsSet()
    {
        // A second GameStats reads the same saved values, so a value set through one is seen
        // through the other.
        GameStats other = Child("OtherStats", Scene.Root).AddComponent<GameStats>();
        var props = typeof(GameStats).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
            .Where(p => p.PropertyType == typeof(string)).ToList();
        // Exactly nine public string properties are declared on GameStats itself. Each starts as
        // "True" except AdsRemoved, and setting one flips it, saves it under the property's own
        // name and shows up on the second instance.
        Assert.Equal(9, props.Count);
        foreach (PropertyInfo p in props)
        {
            string fresh = (string)p.GetValue(Stats);
            Assert.Equal(p.Name == "AdsRemoved" ? "False" : "True", fresh);
            string set = fresh == "True" ? "False" : "True";
            p.SetValue(Stats, set);
            Assert.Equal(set, PlayerPrefs.GetString(p.Name));
            Assert.Equal(set, p.GetValue(other));
        }
        // IsFirstPlay is an int that starts at 0 and is shared the same way.
        Assert.Equal(0, Stats.IsFirstPlay);
        Stats.IsFirstPlay = 1;
        Assert.Equal(1, other.IsFirstPlay);
    }

    [Fact]
    public void FadeWaitsForItsDelayEasesAlphaAndCompletesOnce()
    {
        GameObject go = Child("Fade", Canvas);
        Image image = go.AddComponent<Image>();
        TransitionAlpha fade = go.AddComponent<TransitionAlpha>();
        fade.to = 0;
        fade.delay = 0.5f;
        fade.easing = EaseType.EaseInQuad;
        int done = 0;
        fade.completeAction.AddListener(() => done++);
        // Nothing changes during the 0.5 s delay.
        Wait(0.4f);
        Assert.Equal(1f, image.color.a);
        // The asserted 0.7 to 0.8 fits an ease-in quad halfway through the fade: 0.5 squared =
        // 0.25 of the change, alpha 0.75.
        Wait(0.6f);
        Assert.InRange(image.color.a, 0.7f, 0.8f);
        // By 1.6 s the fade has ended at 0, fired its complete action once and destroyed its
        // component.
        Wait(0.6f);
        Assert.Equal(0f, image.color.a);
        Assert.Equal(1, done);
        Assert.True(fade == null);

        // A ping-pong on an entry of 2 s comes back over 2 s; a loop played in reverse starts again from its end.
        TransitionAlpha pingPong = Child("PingPong", Canvas).AddComponent<Image>().gameObject.AddComponent<TransitionAlpha>();
        TransitionAlpha loop = Child("Loop", Canvas).AddComponent<Image>().gameObject.AddComponent<TransitionAlpha>();
        foreach (TransitionAlpha alpha in new[] { pingPong, loop })
        {
            alpha.to = 0;
            alpha.runOnStart = false;
            alpha.oneTime = false;
        }
        pingPong.type = TweenType.PingPong;
        pingPong.transitionParams = new[] { new TransitionParams { duration = 2 } };
        loop.type = TweenType.Loop;
        Wait(0.1f);
        pingPong.start(true, 0);
        // At 2.5 s the ping-pong is 0.5 s into its 2 s way back, alpha about 0.25; the reversed
        // loop is halfway through a fresh pass.
        loop.playReverse();
        Wait(2.5f);
        Assert.InRange(pingPong.GetComponent<Image>().color.a, 0.2f, 0.3f);
        Assert.InRange(loop.GetComponent<Image>().color.a, 0.4f, 0.6f);
    }

    [Fact]
    public void MovePlaysReverseThenPingPongsOrLoopsWithCompleteActionAtEachEnd()
    {
        var moves = new List<TransitionMove>();
        int done = 0;
        foreach (TweenType type in new[] { TweenType.PingPong, TweenType.Loop })
        {
            TransitionMove move = Child(type.ToString(), Canvas).AddComponent<TransitionMove>();
            move.to = new Vector3(100, 0, 0);
            move.type = type;
            move.runOnStart = false;
            move.oneTime = false;
            move.completeAction.AddListener(() => done++);
            moves.Add(move);
        }
        Wait(0.1f);
        // Neither move has run yet, since runOnStart is off.
        At(0, 0, moves[0].gameObject);
        // Reverse starts the ping-pong from its to-point of x 100, so 0.3 s in it is at 70 while
        // the forward loop is at 30; both fit linear motion over 1 s.
        moves[0].playReverse();
        moves[1].playForward();
        Wait(0.3f);
        At(70, 0, moves[0].gameObject);
        At(30, 0, moves[1].gameObject);
        // At 1.1 s each has finished one pass and fired its complete action: the ping-pong has
        // turned at 0 and is back out to 10, and the loop has restarted at 0 and reached 10.
        Wait(0.8f);
        Assert.Equal(2, done);
        At(10, 0, moves[0].gameObject);
        At(10, 0, moves[1].gameObject);
        // At 2.1 s the ping-pong has turned again at 100 and is back to 90, while the loop is
        // again 0.1 s into a pass.
        Wait(1f);
        Assert.Equal(4, done);
        At(90, 0, moves[0].gameObject);
        At(10, 0, moves[1].gameObject);
    }

    [Fact]
    public void EasingCurvesGiveLinearInAndOutQuadValues()
    {
        // Halfway positions for each curve: linear 0.5 of the way, ease-in quad 0.5² = 0.25,
        // ease-out quad 1 − 0.5² = 0.75, times 100 on x and −200 on y.
        var expected = new Dictionary<EaseType, float> { { EaseType.Linear, 50 }, { EaseType.EaseInQuad, 25 }, { EaseType.EaseOutQuad, 75 } };
        var moves = new Dictionary<EaseType, TransitionMove>();
        int done = 0;
        foreach (EaseType ease in expected.Keys)
        {
            TransitionMove move = Child(ease.ToString(), Canvas).AddComponent<TransitionMove>();
            move.to = new Vector3(100, -200, 0);
            move.easing = ease;
            move.completeAction.AddListener(() => done++);
            moves[ease] = move;
        }
        Wait(0.5f);
        foreach (EaseType ease in expected.Keys)
        {
            At(expected[ease], -2 * expected[ease], moves[ease].gameObject);
            Assert.Equal(expected[ease], Easing.changeValue(0, 100, 0.5f, 1, ease), 3);
            Assert.Equal(-2 * expected[ease], Easing.changeVector2(Vector2.zero, new Vector2(0, -200), 0.5f, 1, ease).y, 3);
            // Elapsed 2 of a duration of 2 gives the whole change of 100 on every curve.
            Assert.Equal(100, Easing.changeValue(0, 100, 2, 2, ease), 3);
        }
        // By 1.1 s all three have completed once, removed their components and left their objects
        // at the to-point, y −200.
        Wait(0.6f);
        Assert.Equal(3, done);
        Assert.True(moves.Values.All(m => m == null));
        Assert.Equal(-200, Find("EaseOutQuad").transform.localPosition.y);
    }

    [Fact]
    public void DragDropSpawnsExactlyOneCopyOnItsBase()
    {
        // The sticker template sits under an inactive parent with scale 3, and the tag search
        // finds nothing before a drop.
        GameObject spares = Child("Spares", Canvas);
        spares.SetActive(false);
        GameObject sticker = Child("Sticker", spares.transform);
        sticker.tag = "Sticker";
        sticker.transform.localScale = new Vector3(3, 3, 1);
        GameObject board = Child("Board", Canvas, 400, 300);
        board.AddComponent<BoxCollider2D>();
        Child("Elsewhere", Canvas).AddComponent<BoxCollider2D>();
        InteractableItem star = Child("Star", Canvas, 50, 60).AddComponent<InteractableItem>();
        star.itemToSpawn = sticker;
        star.itemDropBase = board;
        Wait(0.1f);
        // Dragging moves the item to the mouse point.
        Input.mousePosition = new Vector3(390, 310, 0);
        Do("Star", "OnBeginDrag");
        Do("Star", "OnDrag");
        At(390, 310, star.gameObject);
        // Touching a collider other than the drop base spawns nothing.
        Do("Star", "OnTriggerEnter2D", "Elsewhere");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Sticker"));
        // Two touches on the base still give one copy, placed at the base's position with scale 1
        // rather than the template's 3.
        Do("Star", "OnTriggerEnter2D", "Board");
        Do("Star", "OnTriggerEnter2D", "Board");
        GameObject copy = Assert.Single(GameObject.FindGameObjectsWithTag("Sticker"));
        At(400, 300, copy);
        Assert.Equal(1, copy.transform.localScale.x);
        // Ending the drag sends the item back to where it started.
        Do("Star", "OnEndDrag");
        At(50, 60, star.gameObject);
    }

    [Fact]
    public void SubMenuItemOpensItsHolderOnClickNotOnDrag()
    {
        GameObject holder = Child("Holder", Canvas, 0, -300);
        // The holder's move runs from y −300 to its default to-point, which the test expects at
        // (0, 0), and it does not start by itself.
        TransitionMove open = holder.AddComponent<TransitionMove>();
        open.from = new Vector3(0, -300, 0);
        open.runOnStart = false;
        open.duration = 0.5f;
        GameObject shelf = Child("Shelf", Canvas, 200, 0);
        Button button = shelf.AddComponent<Button>();
        InteractableItem item = shelf.AddComponent<InteractableItem>();
        item.actionOnItem = InteractableItem.ActionOnItem.DragSubMenuAppear;
        item.subItemHolder = holder;
        Wait(0.1f);
        Input.mousePosition = new Vector3(390, 310, 0);
        // A drag that ends leaves the shelf in place, the holder closed and the button
        // interactable.
        Do("Shelf", "OnBeginDrag");
        Do("Shelf", "OnDrag");
        Do("Shelf", "OnEndDrag");
        Wait(0.6f);
        At(200, 0, shelf);
        At(0, -300, holder);
        Assert.True(button.interactable);
        // A click plays the holder's move and makes the shelf's button not interactable.
        Do("Shelf", "OnPointerClick");
        Wait(0.6f);
        At(0, 0, holder);
        Assert.False(button.interactable);
    }

    [Fact]
    public void RubbingFillsTheBarOnlyOnTheTargetAndCompletesOnlyWhileDragged()
    {
        Child("Spot", Canvas, 300, 300).AddComponent<BoxCollider2D>();
        GameObject bar = Child("Bar", Canvas);
        Image fill = Child("Fill", bar.transform).AddComponent<Image>();
        fill.fillAmount = 0;
        bar.SetActive(false);
        InteractableItem cloth = Child("Cloth", Canvas, 100, 100).AddComponent<InteractableItem>();
        cloth.actionOnItem = InteractableItem.ActionOnItem.DragRubExit;
        cloth.itemToRub = Find("Spot");
        cloth.barFiller = bar;
        cloth.timeToCompleteRubbing = 0.1f;
        Wait(0.1f);
        // Staying on the target without a drag shows no bar.
        Do("Cloth", "OnTriggerStay2D", "Spot");
        Wait(0.5f);
        Assert.False(bar.activeSelf);

        // While dragged and on the target, the bar shows and fills to between 0.15 and 0.25 in 1
        // s.
        Input.mousePosition = new Vector3(300, 300, 0);
        Do("Cloth", "OnBeginDrag");
        Do("Cloth", "OnDrag");
        Do("Cloth", "OnTriggerStay2D", "Spot");
        Wait(1f);
        Assert.True(bar.activeSelf);
        Assert.InRange(fill.fillAmount, 0.15f, 0.25f);
        // Leaving the target stops the fill where it is.
        Do("Cloth", "OnTriggerExit2D", "Spot");
        float left = fill.fillAmount;
        Wait(1f);
        Assert.Equal(left, fill.fillAmount);

        // After the drag ends, staying on the target still fills the bar to full, but the bar
        // stays shown because completion needs a drag.
        Do("Cloth", "OnTriggerStay2D", "Spot");
        Do("Cloth", "OnEndDrag");
        Wait(5f);
        Assert.True(bar.activeSelf && fill.fillAmount >= 1);
        // A new drag completes the rub: the bar hides, the fill resets to 0 and the item is back
        // at its start, (100, 100).
        Do("Cloth", "OnBeginDrag");
        Do("Cloth", "OnDrag");
        Wait(0.5f);
        Assert.False(bar.activeSelf);
        Assert.Equal(0, fill.fillAmount);
        At(100, 100, cloth.gameObject);
    }

    [Fact]
    public void BakedClipBakesQuadVerticesFromTheStateOnlyWithCachedStates()
    {
        GAFBakedMovieClip clip = Child("Clip", Scene.Root).AddComponent<GAFBakedMovieClip>();
        clip.settings.cacheStates = true;
        clip.settings.scale = 2;
        clip.settings.pivotOffset = new Vector2(1, 2);
        GAFObjectImpl impl = new GAFObjectImpl();
        impl.serializedProperties.offset = new Vector2(0.5f, -0.5f);
        impl.initialVertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 1, 0), new Vector3(0, 1, 0) };
        GAFObjectStateData state = new GAFObjectStateData { id = 7, a = 2, b = 0.5f, c = 0.25f, d = 3, localPosition = new Vector2(100, 50) };
        clip.asset = new GAFAnimationAsset();
        clip.asset.objects[7] = new GAFObject { impl = impl };
        clip.asset.frames[3] = new[] { state };
        clip.gotoAndPlay(3);
        Assert.True(Logged("clip Clip: frame 3"));
        // Translation: 100 / (100 / 2) + 0.5 + 1 = 3.5 and -50 / 50 - 0.5 + 2 = 0.5.
        float[] expected = { 3.5f, 0.5f, 5.5f, 1f, 5.75f, 4f, 3.75f, 3.5f };
        // Each vertex v becomes (a·v.x + c·v.y, b·v.x + d·v.y) plus the translation; for (1, 1)
        // that is 2 + 0.25 + 3.5 = 5.75 and 0.5 + 3 + 0.5 = 4.
        Assert.Equal(4, state.vertices.Length);
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(expected[2 * i], state.vertices[i].x, 4);
            Assert.Equal(expected[2 * i + 1], state.vertices[i].y, 4);
            Assert.Equal(0, state.vertices[i].z);
        }
        // With cacheStates off, the same frame leaves state.vertices null, so vertices are baked
        // only for cached states.
        clip.settings.cacheStates = false;
        clip.gotoAndPlay(3);
        Assert.Null(state.vertices);
    }

    [Fact]
    public void DemoControllerLoadsASceneAndAReleaseGoesBackToMainOnlyFromElsewhere()
    {
        Child("Demo", Scene.Root).AddComponent<GAFSceneController>();
        // A left-button release while on the starting scene loads nothing.
        Engine.ReleaseMouse(0);
        Wait(0.1f);
        Assert.DoesNotContain(Engine.log, l => l.StartsWith("load level"));
        Do("Demo", "RunDemoScene", "Dragon");
        Assert.Equal("Dragon", Application.loadedLevelName);
        // A release of button 1 is ignored, even away from Main.
        Engine.ReleaseMouse(1);
        Wait(0.1f);
        Assert.Equal("Dragon", Application.loadedLevelName);
        // Two left releases on Dragon load Main only once: the second comes after Main is loaded,
        // where a release loads nothing.
        Engine.ReleaseMouse(0);
        Wait(0.1f);
        Engine.ReleaseMouse(0);
        Wait(0.1f);
        Assert.Equal(new[] { "load level: Dragon", "load level: Main" }, Engine.log.Where(l => l.StartsWith("load level")));
    }

    [Fact]
    public void AudienceNetworkSdkReportsItsBuild()
    {
        // The SDK's build string must equal the version the game is built against.
        Assert.Equal("4.28.0", AudienceNetwork.SdkVersion.Build);
    }
}
