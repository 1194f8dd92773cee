/*
 * Build lays out either the menu or the game scene from plain objects, wires every field the game
 * scripts read, and adds a Sounds object to both. Host calls it after unloading and before sending
 * Awake and Start, so every reference is set before any script starts. Objects made inactive here,
 * such as popups, get no messages from Host until they become active. Add makes a new named object
 * for each component. The shop slots are made one per balance entry so that the shop's index loops
 * line up.
 */
using System.Linq;
using BraroLia;
using BraroLia.LanridorShop;
using BraroLia.LanridorShop.SkillsShop;
using BraroLia.Localization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the Menu and Game scenes in code, as their scene files would hold them. Sprites and clips
/// are blank placeholders.
/// </summary>
public static class Scenes
{
    public static void Build(string name)
    {
        // Any name other than Menu builds the game scene, so every level shares this one layout.
        if (name == "Menu") Menu(); else Game();
        Sounds sounds = Add<Sounds>("Sounds");
        // PlaySound uses source without a check, so both scenes need it set.
        sounds.source = sounds.gameObject.AddComponent<AudioSource>();
        sounds.warning = new AudioClip { name = "warning" };
        // There is one clip, so PlayExplosion's Random.Range(0, 1) always picks index 0.
        sounds.explosions = new[] { new AudioClip { name = "explosion" } };
    }

    static void Menu()
    {
        MenuManager menu = Add<MenuManager>("MenuManager");
        // MenuManager's own object stands in for the canvas that parents the menu's popups.
        Transform canvas = menu.transform;
        menu.popupMainMenu = Obj("popupMainMenu", canvas);
        // These are made inactive, so Host skips them until something shows them.
        menu.popupLevels = Obj("popupLevels", canvas, false);
        menu.popupOptions = Obj("popupOptions", canvas, false);
        menu.textLoading = Obj("textLoading", canvas, false);
        menu.textLoadingLevel = Obj("textLoadingLevel", canvas, false);
        menu.popupNoMoney = Obj("popupNoMoney", canvas, false);
        // This is a root object rather than a canvas child, so its visibility does not depend on
        // the menu canvas.
        menu.canvasLoading = Obj("canvasLoading", null, false);
        Transform options = menu.popupOptions.transform;
        menu.controlTypeImage = new[] { Add<Image>("controlTilt", options), Add<Image>("controlJoystick", options) };
        menu.imageSoundButton = Add<Image>("btnSound", options);
        menu.soundEnabled = Sprite("soundOn");
        menu.soundDisabled = Sprite("soundOff");
        menu.soundSlider = Add<Slider>("sliderSound", options);
        menu.imageMusicButton = Add<Image>("btnMusic", options);
        menu.musicEnabled = Sprite("musicOn");
        menu.musicDisabled = Sprite("musicOff");
        menu.musicSlider = Add<Slider>("sliderMusic", options);
        menu.senseSlider = Add<Slider>("sliderSense", options);
        menu.senseMin = 0.1f;

        menu.panelLevel = Add<GridLayoutGroup>("panelLevel", menu.popupLevels.transform);
        // Integer division on the stub's 1920 by 1080 screen puts the panel at (960, 540, 0).
        // SwipePanelLevel records 960 at Start as its right limit, so drags move the panel between
        // leftBorderX, 0 by default, and 960.
        menu.panelLevel.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        menu.panelLevelSwipe = menu.panelLevel.gameObject.AddComponent<SwipePanelLevel>();
        menu.panelLevels = menu.panelLevel.gameObject;

        LevelButton button = Add<LevelButton>("btnLevel1", menu.panelLevels.transform);
        button.levelNumber = 1;
        button.gameObject.AddComponent<Image>();
        button.gameObject.AddComponent<Button>();
        button.textLevelNumber = Add<Text>("number", button.transform);
        button.title = Label("title", button.transform);
        button.spriteButtonOpened = Sprite("levelOpened");
        button.spriteButtonLocked = Sprite("levelLocked");
        button.locker = Add<Image>("locker", button.transform);
        button.needInfo = Obj("needInfo", button.transform);
        button.buyLevel = Obj("buyLevel", button.transform);
        button.starsBack = Obj("starsBack", button.transform);
        button.starsOpened = Many("starOpened", 3, button.starsBack.transform, true);
        button.starsLocked = Many("starLocked", 3, button.starsBack.transform, true);
        // These arrays are sized by MenuManager's levelMax, so the menu must be made first; they
        // hold one false entry per level.
        button.needInfoFlags = new bool[menu.levelMax];
        button.buyLevelFlags = new bool[menu.levelMax];
        menu.levelButton = button.gameObject;

        // It is made after MenuManager, so with Host sending Start in build order, MenuManager has
        // started before this object raises CLOUD_LOADED.
        Add<GBNHZinit>("GBNHZinit");

        GameObject shop = Obj("shop", canvas);
        LanridorShopBalance balance = shop.AddComponent<LanridorShopBalance>();
        // Two characters in slot order; their variable names follow CharacterBalance, for example
        // %NAUTILUS_COST% and NAUTILUS_HAS_CHARACTER.
        balance.characters = new[] { new CharacterBalance { name = "NAUTILUS", cost = 60 }, new CharacterBalance { name = "TRITON", cost = 250 } };
        balance.skills = new[] {
            new SkillBalance { skillName = "SPEED", minLevel = 1, maxLevel = 4, costs = new[] { 10, 20, 30, 40 } },
            new SkillBalance { skillName = "ARMOR", minLevel = 0, maxLevel = 3, costs = new[] { 15, 25, 35 } } };
        shop.AddComponent<LanridorSkillsIcons>().icons = new[] { Sprite("iconSpeed"), Sprite("iconArmor") };
        LanridorSkillsShop controller = shop.AddComponent<LanridorSkillsShop>();
        // There is one slot per character in balance order, because LanridorSkillsShop.Start pairs
        // characterSlots[i] with characters[i].
        controller.characterSlots = balance.characters.Select(character => {
            LanridorCharacterSlot slot = Add<LanridorCharacterSlot>("slot" + character.name, shop.transform);
            slot.titleText = Label("title", slot.transform);
            slot.costText = Label("cost", slot.transform);
            slot.buttonBuyItem = Obj("btnBuy", slot.transform);
            return slot;
        }).ToArray();
        // There is one slot per skill: ShowCharacter fills skillSlots[i] for each skills[i], so
        // fewer slots than skills would throw an IndexOutOfRangeException.
        controller.skillSlots = balance.skills.Select(skill => {
            LanridorSkillSlot slot = Add<LanridorSkillSlot>("slot" + skill.skillName, shop.transform);
            slot.activeLevel = Sprite("levelActive");
            slot.availableLevel = Sprite("levelAvailable");
            slot.disabledLevel = Sprite("levelDisabled");
            slot.skillIcon = Add<Image>("icon", slot.transform);
            // Each slot gets five indicators, level1 to level5, whatever the skill's maxLevel,
            // which here is 4 or 3.
            slot.levelIndicators = Enumerable.Range(1, 5).Select(i => Add<Image>("level" + i, slot.transform)).ToArray();
            slot.descriptionText = Label("description", slot.transform);
            slot.costObject = Obj("cost", slot.transform);
            slot.costText = Label("costText", slot.costObject.transform);
            slot.buyButton = Obj("btnUpgrade", slot.transform);
            return slot;
        }).ToArray();
    }

    static void Game()
    {
        GameManager game = Add<GameManager>("GameManager");
        Transform canvas = game.transform;
        game.popupPause = Obj("popupPause", canvas, false);
        game.popupWin = Obj("popupWin", canvas, false);
        game.popupLose = Obj("popupLose", canvas, false);
        game.popupShop = Obj("popupShop", canvas, false);
        // The enabled stars start active and the disabled ones inactive, but all sit under the
        // inactive win popup, so none is active in hierarchy until the popup is shown.
        game.starsEnabled = Many("starEnabled", 3, game.popupWin.transform, true);
        game.starsDisabled = Many("starDisabled", 3, game.popupWin.transform, false);
        game.textScores = Add<Text>("textScores", canvas);
        Add<AudioSource>("click");
        Add<WarningSound>("WarningSound");
        Add<WarningLamp>("WarningLamp").activeLamp = Obj("lampLight", null, false);

        // The water sits at y -50, and every ship sits below it at y -60.
        Collider water = Add<Collider>("water");
        water.gameObject.tag = "Water";
        water.transform.position = new Vector3(0, -50, 0);

        // The player and the enemy each carry HitDetector and Health on the same object as their
        // collider, with Health starting at 100 of 100.
        HitDetector player = Ship("shipPlayer", new Vector3(0, -60, 0)).gameObject.AddComponent<HitDetector>();
        player.health = player.gameObject.AddComponent<Health>();
        HitDetector enemy = Ship("shipEnemy", new Vector3(30, -60, 40)).gameObject.AddComponent<HitDetector>();
        enemy.health = enemy.gameObject.AddComponent<Health>();

        // The bot starts at (-40, -60, 0) and heads for (-40, -60, 40). BotAi's Update moves it 5
        // × 0.1 = 0.5 units a frame along z until ReachWayPoint is called with that point.
        BotAi bot = Ship("shipBot", new Vector3(-40, -60, 0)).gameObject.AddComponent<BotAi>();
        bot.wayPoints = new[] { new Vector3(-40, -60, 40), new Vector3(0, -60, 80) }.Select((position, i) => {
            WayPoint point = Add<WayPoint>("wayPoint" + (i + 1));
            point.gameObject.AddComponent<Collider>();
            point.transform.position = position;
            return point.transform;
        }).ToArray();

        Torpeda torpedo = Add<Torpeda>("torpedo");
        // The torpedo starts at the player's position. Euler(10, 20, 0) pitches it 10 degrees
        // down, then turns it 20 degrees toward +x, so its forward is about (0.34, -0.17, 0.93).
        torpedo.transform.position = player.transform.position;
        torpedo.transform.rotation = Quaternion.Euler(10, 20, 0);
        torpedo.damage = 40;
        torpedo.whoShotMe = player;
        // The explosion is active itself but sits under an inactive prefabs root, so it stays
        // inactive in hierarchy and gets no messages from Host.
        torpedo.possibleExplosions = new[] { Obj("explosion", Obj("prefabs", null, false).transform) };
        torpedo.airParticles = Add<ParticleSystem>("trail", torpedo.transform);
        Add<TorpedeAutoAim>("autoAim", torpedo.transform).torpeda = torpedo;
    }

    static Collider Ship(string name, Vector3 position)
    {
        Collider ship = Add<Collider>(name);
        ship.gameObject.tag = "Ship";
        ship.transform.position = position;
        return ship;
    }

    static GameObject Obj(string name, Transform parent, bool active = true)
    {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(parent);
        // Objects are active unless told otherwise; an active object under an inactive parent
        // still counts as hidden in hierarchy.
        obj.SetActive(active);
        return obj;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        return Obj(name, parent).AddComponent<T>();
    }

    static GameObject[] Many(string name, int count, Transform parent, bool active)
    {
        // Names count from 1, so a count of 3 with starOpened makes starOpened1 to starOpened3.
        return Enumerable.Range(1, count).Select(i => Obj(name + i, parent, active)).ToArray();
    }

    // A string field of a scene object is empty until set, never null.
    static LANRIDORTextLocalizator Label(string name, Transform parent)
    {
        // The Text goes on the same object because the localizator writes to GetComponent<Text>()
        // on every Update.
        LANRIDORTextLocalizator label = Add<Text>(name, parent).gameObject.AddComponent<LANRIDORTextLocalizator>();
        label.textKey = "";
        return label;
    }

    static Sprite Sprite(string name)
    {
        // A blank sprite that carries only its name, which Program checks when it counts level
        // indicators.
        return new Sprite { name = name };
    }
}
