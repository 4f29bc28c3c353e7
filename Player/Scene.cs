/*
 * Builds the first scene in code. A root named Scene is held inactive while the canvas, a
 * GameManager with its GameStats, a SoundManager with three AudioSources and named placeholder
 * clips, InAppPurchases and a MenuManager are added under it. One menu object per game state goes
 * under an inactive Prefabs holder. The root is then activated and each state change is written to
 * Engine.log. Every placeholder gets a distinct, readable name, because commands reach objects by
 * name through Program's search from Root.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using GAF.Core;
using GS = GameManager.GameState;

/// <summary>
/// Builds in code what the first scene holds: the managers, the canvas and one menu prefab per
/// GameState with blank placeholders for the objects its script reads.
/// </summary>
public static class Scene
{
    /// <summary>
    /// The scene root; every object of the scene (menu clones too, under the canvas) is below it.
    /// </summary>
    public static Transform Root { get; private set; }

    /// <summary>
    /// The steps keep this order: fields are set while the root is inactive, the root is activated,
    /// and the state logger is attached last, so a state change made during activation is not
    /// logged.
    /// </summary>
    public static void Build()
    {
        Engine.Reset();
        // Built inactive so that Awake runs once every field is set.
        GameObject root = new GameObject("Scene");
        root.SetActive(false);
        // Root is set before anything is added, and Program.Find searches from it.
        Root = root.transform;

        Canvas canvas = Add<Canvas>("Canvas", Root);
        canvas.gameObject.tag = "Canvas";

        GameObject gm = Obj("GameManager", Root);
        gm.tag = "GameManager";
        // GameStats is added to the GameManager object itself, and initialState starts the game at
        // MainMenu.
        GameManager game = gm.AddComponent<GameManager>();
        game.gameStats = gm.AddComponent<GameStats>();
        game.initialState = GS.MainMenu;
        game.uiRoot = canvas;
        game.taskCompleteParticle = Add<ParticleSystem>("TaskCompleteParticle", Root);

        SoundManager sound = Add<SoundManager>("SoundManager", Root);
        sound.gameObject.tag = "SoundManager";
        sound.BGM = Add<AudioSource>("BGM", sound.transform);
        sound.oneshot = Add<AudioSource>("oneshot", sound.transform);
        sound.otherLoop = Add<AudioSource>("otherLoop", sound.transform);
        // GetFields without binding flags returns only public fields, so only public AudioClip
        // fields get a blank clip, each named after its field (scene7EndVoiceOver, for example),
        // which lets the log show which clip played.
        foreach (FieldInfo field in typeof(SoundManager).GetFields())
        {
            if (field.FieldType == typeof(AudioClip))
            {
                field.SetValue(sound, new AudioClip { name = field.Name });
            }
        }

        Add<InAppPurchases>("InAppPurchases", Root);
        MenuManager menus = Add<MenuManager>("MenuManager", Root);
        // The holder is inactive: its prefabs stay out of FindObjectOfType and the frame loop.
        Transform prefabs = Obj("Prefabs", Root, false).transform;
        // There are 17 menus: DressupForDate is built twice with different states, CinemaScene is
        // a bare BaseMenu, and only CongratulationsPopup, Store, GDPRPopup and OptOutPopup are
        // flagged as popups.
        menus.menus = new BaseMenu[]
        {
            MainMenu(prefabs), MapScreen(prefabs), StoryLineScreen(prefabs),
            DressupForDate(prefabs, GS.DressupForDate), DinnerOrDriveScene(prefabs),
            Menu<RomanticDinnerScreen>(prefabs, GS.DinnerScene), CarScene(prefabs),
            Menu<CongratulationsPopup>(prefabs, GS.CongratulationsPopup, true), HealthCareScene(prefabs),
            PracticeScene(prefabs), FacialScene(prefabs), DressupForDate(prefabs, GS.DressupForDateFinalScene),
            ChatScene(prefabs), Menu<BaseMenu>(prefabs, GS.CinemaScene), Store(prefabs), GDPRPopup(prefabs),
            Menu<OptOutPanel>(prefabs, GS.OptOutPopup, true)
        };

        // Activation wakes every active object under the root; the menus stay asleep because their
        // holder is still inactive.
        root.SetActive(true);
        GameManager.Instance.GameStateChanged += g => Engine.log.Add("state: " + g);
    }

    /// <summary>
    /// SetParent with worldPositionStays false keeps the default local transform. An object whose
    /// own flag is active still counts as inactive in the hierarchy while any parent is inactive.
    /// </summary>
    static GameObject Obj(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The active flag is set before the component is added, so a component on an inactive object
    /// does not wake when it is added.
    /// </summary>
    static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// A BoxCollider2D makes the object touchable for Program.Find, which prefers it over
    /// same-named objects without an enabled collider, and lets it be passed as a contact argument.
    /// </summary>
    static GameObject Collider(string name, Transform parent, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    /// <summary>
    /// A blank sprite that carries only a name, so the sprite an Image shows can be told from the
    /// log or the hierarchy.
    /// </summary>
    static Sprite Spr(string name)
    {
        return new Sprite { name = name };
    }

    /// <summary>
    /// The tween is added to the given object and is not started unless runOnStart is true.
    /// </summary>
    static T Tween<T>(GameObject go, Vector3 from, Vector3 to, bool runOnStart = false) where T : TransitionVector
    {
        T tween = go.AddComponent<T>();
        tween.from = from;
        tween.to = to;
        tween.runOnStart = runOnStart;
        // Kept for the next play: the scripts play the same transitions again.
        tween.oneTime = false;
        return tween;
    }

    /// <summary>
    /// The range is taken from the local position at call time, so positions must be set before
    /// Move. For example, a tool at (200, 0, 0) moves between (200, 0, 0) and (200, 200, 0).
    /// </summary>
    static TransitionMove Move(GameObject go)
    {
        return Tween<TransitionMove>(go, go.transform.localPosition, go.transform.localPosition + new Vector3(0, 200, 0));
    }

    /// <summary>
    /// The object is named after the state (for example "MapScreen"), so a command can address a
    /// menu by its state name; its clone's "(Clone)" suffix is matched by Program.Find.
    /// </summary>
    static T Menu<T>(Transform prefabs, GS state, bool popup = false) where T : BaseMenu
    {
        T menu = Add<T>(state.ToString(), prefabs);
        menu.state = state;
        menu.isPopup = popup;
        return menu;
    }

    /// <summary>
    /// btns is ordered Home, Sound, Sfx. Only the Sound and Sfx buttons get Images, and both start
    /// on their "on" sprites.
    /// </summary>
    static MenuButtons Buttons(Transform parent)
    {
        MenuButtons buttons = Add<MenuButtons>("MenuButtons", parent);
        Transform t = buttons.transform;
        buttons.btns = new[] { Move(Obj("HomeBtn", t)), Move(Obj("SoundBtn", t)), Move(Obj("SfxBtn", t)) };
        buttons.soundBtn = buttons.btns[1].gameObject.AddComponent<Image>();
        buttons.sfxBtn = buttons.btns[2].gameObject.AddComponent<Image>();
        buttons.soundOnSprite = Spr("soundOn");
        buttons.soundOffSprite = Spr("soundOff");
        buttons.sfxOnSprite = Spr("sfxOn");
        buttons.sfxOffSprite = Spr("sfxOff");
        buttons.soundBtn.sprite = buttons.soundOnSprite;
        buttons.sfxBtn.sprite = buttons.sfxOnSprite;
        return buttons;
    }

    /// <summary>
    /// Only the first more-apps icon starts active, and the sound button starts showing the "on"
    /// sprite.
    /// </summary>
    static BaseMenu MainMenu(Transform prefabs)
    {
        MainMenu menu = Menu<MainMenu>(prefabs, GS.MainMenu);
        Transform t = menu.transform;
        menu.moreAppsIcon1 = Obj("MoreAppsIcon1", t);
        menu.moreAppsIcon2 = Obj("MoreAppsIcon2", t, false);
        menu.moreAppsIcon3 = Obj("MoreAppsIcon3", t, false);
        menu.soundBtn = Add<Image>("SoundBtn", t);
        menu.soundOnSprite = Spr("soundOn");
        menu.soundOffSprite = Spr("soundOff");
        menu.soundBtn.sprite = menu.soundOnSprite;
        return menu;
    }

    /// <summary>
    /// Seven levels with sprites named like "level3Locked" and "level3Unlocked". Only Level1 starts
    /// on its unlocked sprite, and the heart starts hidden.
    /// </summary>
    static BaseMenu MapScreen(Transform prefabs)
    {
        MapScreen map = Menu<MapScreen>(prefabs, GS.MapScreen);
        map.levels = new Image[7];
        map.lockSprites = new Sprite[7];
        map.unlockSprites = new Sprite[7];
        for (int i = 0; i < 7; i++)
        {
            map.lockSprites[i] = Spr("level" + (i + 1) + "Locked");
            map.unlockSprites[i] = Spr("level" + (i + 1) + "Unlocked");
            map.levels[i] = Add<Image>("Level" + (i + 1), map.transform);
            map.levels[i].sprite = i == 0 ? map.unlockSprites[i] : map.lockSprites[i];
        }
        map.heart = Obj("Heart", map.transform, false);
        return map;
    }

    static BaseMenu StoryLineScreen(Transform prefabs)
    {
        StoryLineScreen story = Menu<StoryLineScreen>(prefabs, GS.StoryLineScreen);
        story.story1 = Spr("story1");
        story.story2 = Spr("story2");
        story.story3 = Spr("story3");
        // The background starts inactive and shows the first story sprite. storyText holds one
        // page per story sprite.
        story.bg = Add<Image>("Bg", story.transform, false);
        story.bg.sprite = story.story1;
        story.storyText = new[] { "Page one.", "Page two.", "Page three." };
        GameObject label = Obj("StoryText", story.transform);
        // The Text is added before the UITextTypeWriter on the same label object.
        label.AddComponent<Text>();
        story.storyTextLabel = label.AddComponent<UITextTypeWriter>();
        return story;
    }

    /// <summary>
    /// Builds both dress-up states. The five category items share the collider-bearing Girl as
    /// their drop target, and each is named like its hint hand ("Hair" and "HairHand"), in index
    /// order.
    /// </summary>
    static BaseMenu DressupForDate(Transform prefabs, GS state)
    {
        DressupForDate dressup = Menu<DressupForDate>(prefabs, state);
        Transform t = dressup.transform;
        GameObject girl = Collider("Girl", t);
        dressup.hair = Add<Image>("GirlHair", girl.transform, false);
        dressup.dress = Add<Image>("GirlDress", girl.transform, false);
        dressup.shoes = Add<Image>("GirlShoes", girl.transform, false);
        dressup.bag = Add<Image>("GirlBag", girl.transform, false);
        dressup.lipStick = Add<Image>("GirlLipstick", girl.transform, false);
        dressup.mainGrid = Obj("MainGrid", t);
        string[] names = { "Hair", "Dress", "Shoes", "Bag", "Lipstick" };
        dressup.mainGridItems = new TransitionMove[5];
        dressup.hands = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject item = Obj(names[i], dressup.mainGrid.transform);
            item.AddComponent<DressupForDateItems>().myCollider = girl;
            dressup.mainGridItems[i] = Move(item);
            dressup.hands[i] = Obj(names[i] + "Hand", t);
        }
        // Each choice grid starts inactive and holds a ScrollRect child.
        dressup.subGridHair = SubGrid("HairGrid", t);
        dressup.subGridDress = SubGrid("DressGrid", t);
        dressup.subGridShoes = SubGrid("ShoesGrid", t);
        dressup.subGridBag = SubGrid("BagGrid", t);
        dressup.subGridLipstick = SubGrid("LipstickGrid", t);
        dressup.baseButtonsMenu = Buttons(t);
        return dressup;
    }

    static GameObject SubGrid(string name, Transform parent)
    {
        GameObject grid = Obj(name, parent, false);
        Add<ScrollRect>("Scroll", grid.transform);
        return grid;
    }

    /// <summary>
    /// The animation's Girl child gets a Move transition, which is not stored in any field.
    /// </summary>
    static GAFMovieClip StartAnim(Transform parent)
    {
        GAFMovieClip clip = Add<GAFMovieClip>("StartAnim", parent);
        Move(Obj("Girl", clip.transform));
        return clip;
    }

    static BaseMenu DinnerOrDriveScene(Transform prefabs)
    {
        DinnerOrDriveScene scene = Menu<DinnerOrDriveScene>(prefabs, GS.DinnerOrDriveScene);
        scene.blackScreen = Obj("BlackScreen", scene.transform);
        scene.startAnim = StartAnim(scene.transform);
        scene.choices_Hand = Obj("ChoicesHand", scene.transform, false);
        scene.baseButtonsMenu = Buttons(scene.transform);
        return scene;
    }

    /// <summary>
    /// Four road tiles stacked 1280 units apart: Tile1 at 0, Tile2 at 1280, Tile3 at 2560 and Tile4
    /// at 3840. temp equals that spacing, and lastTile is the topmost tile.
    /// </summary>
    static BaseMenu CarScene(Transform prefabs)
    {
        CarMiniGame car = Menu<CarMiniGame>(prefabs, GS.CarScene);
        Transform t = car.transform;
        Transform road = Obj("Road", t).transform;
        GameObject[] tiles = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            tiles[i] = Obj("Tile" + (i + 1), road);
            tiles[i].transform.localPosition = new Vector3(0, 1280 * i, 0);
        }
        car.bg = tiles[0];
        car.bg2 = tiles[1];
        car.bg3 = tiles[2];
        car.bg4 = tiles[3];
        car.lastTile = tiles[3];
        car.scroll_Speed = 500;
        car.temp = 1280;
        GameObject myCar = Collider("Car", t);
        myCar.transform.localPosition = new Vector3(-120, -431, 0);
        myCar.AddComponent<Car>();
        car.myCar = myCar.transform;
        // The hurdle rides on Tile2 and carries the tag "Hurdle" along with a collider, so it can
        // be delivered to the car as a contact.
        GameObject hurdle = Collider("Hurdle", tiles[1].transform);
        hurdle.tag = "Hurdle";
        car.gameOverPopUp = Obj("GameOverPopUp", t, false);
        car.gameCompletePopUp = Obj("GameCompletePopUp", t, false);
        car.timeComplete = 30;
        car.closeDoor = Obj("CloseDoor", t);
        car.closeDoor.AddComponent<Image>();
        car.closeDoor.AddComponent<AudioSource>();
        // The closing door carries two AudioSources; the second one is disabled.
        car.closeDoor.AddComponent<AudioSource>().enabled = false;
        car.openDoor = Spr("openDoor");
        car.gameStartCounterText = Add<Text>("GameStartCounter", t);
        car.baseButtonsMenu = Buttons(t);
        return car;
    }

    /// <summary>
    /// The nose collider is a child of the patient. The Tissue item targets the nose, and the other
    /// four items target the patient.
    /// </summary>
    static BaseMenu HealthCareScene(Transform prefabs)
    {
        HealthCareScene scene = Menu<HealthCareScene>(prefabs, GS.HealthCareScene);
        Transform t = scene.transform;
        GameObject patient = Collider("Patient", t);
        scene.nose = Collider("Nose", patient.transform).AddComponent<Image>();
        scene.tissueSprite = Spr("tissue");
        scene.tissueRollSprite = Spr("tissueRoll");
        scene.tissueRoll = Add<Image>("TissueRoll", t);
        scene.tissueRoll.sprite = scene.tissueRollSprite;
        scene.thermoMeter = Move(Obj("BigThermoMeter", t));
        scene.subGridThermoMeter = Obj("ThermoMeterGrid", t, false);
        scene.injectionPanel = Obj("InjectionPanel", t, false);
        scene.bpChecker = Obj("BpChecker", t, false);
        // The reading is the bp checker's first child, which ShowBPOperatorCounter activates by
        // index 0.
        Obj("BpReading", scene.bpChecker.transform, false);
        scene.soupPanel = Obj("SoupPanel", t, false);
        scene.soupPanel.AddComponent<Animator>().enabled = false;
        GameObject bowl = Collider("Bowl", scene.soupPanel.transform);
        foreach (string name in new[] { "1", "5", "7" })
        {
            // The three soup ingredients are named "1", "5" and "7", and each uses the bowl as its
            // drop target.
            Add<HealthCareSceneItems>(name, scene.soupPanel.transform).myCollider = bowl;
        }
        string[] names = { "Tissue", "ThermoMeter", "Injection", "BpOperator", "Soup" };
        Transform grid = Obj("MainGrid", t).transform;
        scene.mainGridItems = new HealthCareSceneItems[5];
        scene.hands = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject item = Obj(names[i], grid);
            Move(item);
            scene.mainGridItems[i] = item.AddComponent<HealthCareSceneItems>();
            scene.mainGridItems[i].myCollider = i == 0 ? scene.nose.gameObject : patient;
            // Only the Tissue hint hand starts active.
            scene.hands[i] = Obj(names[i] + "Hand", t, i == 0);
        }
        // The ThermoMeter item (index 1) and the Soup item (index 4) start disabled;
        // ShowBPOperatorCounter later enables the Soup item.
        scene.mainGridItems[1].enabled = false;
        scene.mainGridItems[4].enabled = false;
        scene.baseButtonsMenu = Buttons(t);
        return scene;
    }

    static BaseMenu PracticeScene(Transform prefabs)
    {
        // The choice panel and its hint hand start hidden, and the background is active.
        PracticeScene scene = Menu<PracticeScene>(prefabs, GS.PracticeScene);
        scene.bg = Obj("Bg", scene.transform);
        scene.choicePanel = Obj("ChoicePanel", scene.transform, false);
        scene.choiceHand = Obj("ChoiceHand", scene.transform, false);
        return scene;
    }

    static BaseMenu FacialScene(Transform prefabs)
    {
        Weeping scene = Menu<Weeping>(prefabs, GS.FacialScene);
        Transform t = scene.transform;
        Transform face = Obj("Face", t).transform;
        scene.firstWaterRemoveWithTissue = Add<Image>("Tears1", face).gameObject;
        scene.secondWaterRemoveWithTissue = Add<Image>("Tears2", face).gameObject;
        scene.messiHair = Collider("Hair", face);
        scene.messiHair.AddComponent<Image>();
        scene.goodHair = Add<Image>("GoodHair", face).gameObject;
        // The tidy hair starts fully transparent (alpha 0) over the messy hair.
        scene.goodHair.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        scene.firstEyeLinerRemoveWithCotton = Add<Image>("EyeLiner1", face).gameObject;
        scene.secondEyeLinerRemoveWithCotton = Add<Image>("EyeLiner2", face).gameObject;
        scene.thirdDirtRemoveWithSponge = Collider("Dirt", face);
        scene.thirdDirtRemoveWithSponge.AddComponent<Image>();
        // InteractableItem matches targets by name, so both eyes are "Eye"; the enabled collider
        // says which eye is being worked on.
        scene.eyeCollider1 = Collider("Eye", face);
        scene.eyeCollider2 = Collider("Eye", face);
        // Both eye objects share the name "Eye"; only the first starts with an enabled collider,
        // so Program.Find picks it.
        scene.eyeCollider2.GetComponent<BoxCollider2D>().enabled = false;
        scene.redEyeLeft = Obj("RedEyeLeft", face);
        scene.redEyeRight = Obj("RedEyeRight", face);
        scene.sadLips = Obj("SadLips", face);
        scene.happyLips = Obj("HappyLips", face, false);
        scene.levelCompleteButton = Obj("LevelCompleteBtn", t, false);
        scene.hand = Obj("Hand", t);
        scene.hand.AddComponent<Animator>();
        scene.eyeDropBottleCap = Obj("EyeDropBottleCap", t);
        Tween<TransitionRotate>(scene.eyeDropBottleCap, Vector3.zero, new Vector3(0, 0, 90));

        // A parent away from the origin shows any mix-up of world and local positions.
        Transform tools = Obj("Tools", t).transform;
        // Tools sit at 100-unit steps inside this parent, so Tool slot 3 has local x 300 and
        // world-relative x 600 from the scene.
        tools.localPosition = new Vector3(300, -200, 0);
        Rub(Tool("TissueDragable", tools, 0, true), scene.eyeCollider1, t);
        // The left eye-drop bottle starts with its script disabled and targets the first eye
        // collider.
        scene.dragableEyeDropBottleLeft = Drop(Tool("bottle Left", tools, 1, false), scene.eyeCollider1, t);
        // Shown by the left bottle's end; nothing enables its script, so it starts enabled.
        scene.dragableEyeDropBottle = Drop(Tool("bottle Right", tools, 2, true), scene.eyeCollider2, t);
        scene.dragableEyeDropBottle.SetActive(false);
        // The brush is hairBrush, shown after the eye drops; nothing enables its script either.
        scene.hairBrush = Rub(Tool("Brush", tools, 3, true), scene.messiHair, t);
        scene.hairBrush.SetActive(false);
        // Cotton and Sponge start with their scripts disabled. Cotton rubs the first eye, and
        // Sponge rubs the dirt.
        scene.cottonDragable = Rub(Tool("Cotton", tools, 4, false), scene.eyeCollider1, t);
        scene.spongeDragable = Rub(Tool("Sponge", tools, 5, false), scene.thirdDirtRemoveWithSponge, t);
        return scene;
    }

    /// <summary>
    /// Each tool goes in slot-based position x = 100 × slot before Move reads it, and its
    /// InteractableItem is enabled or disabled as given.
    /// </summary>
    static InteractableItem Tool(string name, Transform tools, int slot, bool enabled)
    {
        GameObject go = Obj(name, tools);
        go.transform.localPosition = new Vector3(100 * slot, 0, 0);
        go.AddComponent<Image>();
        Move(go);
        InteractableItem item = go.AddComponent<InteractableItem>();
        item.enabled = enabled;
        return item;
    }

    /// <summary>
    /// Rubbing completes after 0.1 s. The progress bar is named after the tool (for example "Cotton
    /// Bar"), sits under the scene rather than the tools, starts inactive, and its Fill image
    /// starts at zero.
    /// </summary>
    static GameObject Rub(InteractableItem item, GameObject target, Transform scene)
    {
        item.actionOnItem = InteractableItem.ActionOnItem.DragRubExit;
        item.itemToRub = target;
        item.timeToCompleteRubbing = 0.1f;
        item.barFiller = Obj(item.name + " Bar", scene, false);
        Add<Image>("Fill", item.barFiller.transform).fillAmount = 0;
        return item.gameObject;
    }

    static GameObject Drop(InteractableItem item, GameObject eye, Transform scene)
    {
        item.actionOnItem = InteractableItem.ActionOnItem.SimpleDragDrop;
        item.itemDropBase = eye;
        // What the drop shows is named after the tool (for example "bottle Left Drops") and starts
        // inactive under the scene.
        item.itemActiveOnCollision = Obj(item.name + " Drops", scene, false);
        return item.gameObject;
    }

    static BaseMenu ChatScene(Transform prefabs)
    {
        ChatScene scene = Menu<ChatScene>(prefabs, GS.ChatScene);
        scene.blackScreen = Obj("BlackScreen", scene.transform);
        scene.startAnim = StartAnim(scene.transform);
        // Both chat controllers are built alike and start inactive.
        scene.chattingControllerAngry = Chat("AngryChat", scene.transform);
        scene.chattingControllerNotAngry = Chat("CalmChat", scene.transform);
        return scene;
    }

    static GameObject Chat(string name, Transform parent)
    {
        ChattingController chat = Add<ChattingController>(name, parent, false);
        // The controller's hand rocks between 0 and 30 degrees about z.
        chat.hand = Tween<TransitionRotate>(Obj("Hand", chat.transform), Vector3.zero, new Vector3(0, 0, 30));
        chat.messagesForMovie = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Each message starts inactive and carries both a scale-in from zero and a 200-unit
            // Move.
            GameObject message = Obj("Message" + (i + 1), chat.transform, false);
            Tween<TransitionScale>(message, Vector3.zero, Vector3.one);
            Move(message);
            chat.messagesForMovie[i] = message;
        }
        // Zero-based: messages 2 and 4 are the girl's; the cinema opens after the last.
        chat.girlMsgNumber = new[] { 1, 3 };
        // startMapLevel is 4 for both chats.
        chat.startMapLevel = 4;
        return chat.gameObject;
    }

    static BaseMenu Store(Transform prefabs)
    {
        Store store = Menu<Store>(prefabs, GS.Store, true);
        // Opens on its own; the cross plays it back within the store's 0.55 s.
        store.bg = Tween<TransitionScale>(Obj("Bg", store.transform), Vector3.zero, Vector3.one, true);
        store.bg.duration = 0.5f;
        return store;
    }

    static BaseMenu GDPRPopup(Transform prefabs)
    {
        GDPRPopup popup = Menu<GDPRPopup>(prefabs, GS.GDPRPopup, true);
        popup.acceptBtn = Add<Button>("AcceptBtn", popup.transform);
        popup.okBtn = Add<Button>("OkBtn", popup.transform);
        // Persistent listeners make Button.onClick reach the callbacks when Program.Click invokes
        // it, the same way a click on screen would.
        popup.acceptBtn.onClick.AddPersistentListener(popup.AcceptBtnCallBack);
        popup.okBtn.onClick.AddPersistentListener(popup.OkBtnCallBack);
        return popup;
    }
}
