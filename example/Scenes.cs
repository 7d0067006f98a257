/*
 * Builds every scene of the game in code. Setup makes one shared GameInfo of name-only sounds and
 * sprites plus break-effect prefabs, then registers four builders in Engine.Scenes. Levels "1" and
 * "2" use one builder and differ only in the scene that follows and in whether a Reset object is
 * added. Each builder creates objects with the Make helpers and fills the fields of the game's
 * scripts. Engine runs a builder with Awake held back and then wakes every root, so those fields
 * are set before any script wakes. Objects given to Engine.MakePrefab leave the root list and only
 * serve as templates to clone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EZCameraShake;
using RTLTMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// It is made once in Setup and handed to scripts in every scene, so they all hold the same
    /// GameInfo object.
    /// </summary>
    static GameInfo Info;

    public static void Setup()
    {
        Info = MakeInfo();
        // Level "1" names "2" as its next scene and "2" names Menu, so play runs Menu, 1, 2 and
        // back to Menu.
        Engine.Scenes["Menu"] = Menu;
        Engine.Scenes["1"] = () => Level("2", true);
        Engine.Scenes["2"] = () => Level("Menu", false);
        Engine.Scenes["Rank"] = Rank;
    }

    static GameInfo MakeInfo()
    {
        // This runs before any scene exists. Its pieces are taken out of Roots by MakePrefab, and
        // scene loads remove only root objects that are not kept, so the pieces outlive every
        // scene change.
        return new GameInfo
        {
            name = "GameInfo",
            fireSound = Clip("fire"),
            Power = 0.5f,
            BottleBreaked_Green = Piece("BottleBreaked_Green"),
            SoundBreak_Green = Clip("green bottle breaks"),
            LampBreaked_White = Piece("LampBreaked_White"),
            LampBreakSprite_White = Art("lamp broken"),
            SoundBreak_Lamp_White = Clip("lamp breaks"),
            BottleBreaked_Red = Piece("BottleBreaked_Red"),
            SoundBreak_Red = Clip("red bottle breaks"),
            EXP = Piece("EXP"),
            EXP_Sound = Clip("explosion"),
            BottleBreaked_Blue = Piece("BottleBreaked_Blue"),
            SoundBreak_Blue = Clip("blue bottle breaks"),
            SoundEnergy_Blue = Clip("energy"),
            SeparSound = Clip("board"),
            ClickSound = Clip("click"),
            EndMenuSound = Clip("game over"),
            GariSound = Clip("cart"),
            Health = 5
        };
    }

    static GameObject Piece(string name)
    {
        // Each break piece gets a sprite of its own name, a Rigidbody2D and a Break_F with F set
        // to (60, 300). It is then made a prefab, so it is never itself part of a scene.
        var piece = new GameObject(name);
        piece.AddComponent<SpriteRenderer>().sprite = Art(name);
        piece.AddComponent<Rigidbody2D>();
        piece.AddComponent<Break_F>().F = new Vector2(60, 300);
        Engine.MakePrefab(piece);
        return piece;
    }

    static AudioClip Clip(string name)
    {
        // Sounds and sprites carry only a name, which is what Program's show prints.
        return new AudioClip { name = name };
    }

    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    static GameObject Make(string name, Transform parent, float x, float y)
    {
        var g = new GameObject(name);
        // The position is set after parenting and in world terms, so children below are placed by
        // absolute coordinates, not offsets from their parent.
        g.transform.SetParent(parent);
        g.transform.position = new Vector3(x, y);
        return g;
    }

    static T Make<T>(string name, Transform parent, float x, float y) where T : Component, new()
    {
        return Make(name, parent, x, y).AddComponent<T>();
    }

    static RTLTextMeshPro Label(string name, Transform parent, float x, float y)
    {
        return Make<RTLTextMeshPro>(name, parent, x, y);
    }

    static Button Button(string name, Transform parent, float x, float y, Action onClick, PlayerController player = null)
    {
        // Every button gets a sprite named after it, plus an Animator, an AudioSource and a UIAnim
        // that shares Info.
        var button = Make<Button>(name, parent, x, y);
        button.onClick = onClick;
        button.gameObject.AddComponent<Image>().sprite = Art(name);
        button.gameObject.AddComponent<Animator>();
        button.gameObject.AddComponent<AudioSource>();
        button.gameObject.AddComponent<UIAnim>().info = Info;
        // Only buttons given the player get Hover. Pointer enter and exit on those buttons then
        // reach the player's Selected and DeSelected.
        if (player != null)
        {
            button.gameObject.AddComponent<Hover>().player = player;
        }
        return button;
    }

    static Slider Slider(string name, float y, Action onValueChanged)
    {
        // Sliders have no parent and sit at x 4. They start at 0.5, which is set before the
        // callback is attached.
        var slider = Make<Slider>(name, null, 4, y);
        slider.value = 0.5f;
        slider.onValueChanged = onValueChanged;
        return slider;
    }

    static AudioSource Music(GameObject g, string clip)
    {
        var source = g.AddComponent<AudioSource>();
        source.clip = Clip(clip);
        // At the end of each frame, Engine calls Hear on every looped source of an active object.
        source.loop = true;
        return source;
    }

    static GameObject MainCamera()
    {
        var g = Make("Main Camera", null, 0, 0);
        g.transform.position = new Vector3(0, 0, -10);
        // The tag lets Camera.main find this camera, which show and click use to convert
        // positions.
        g.tag = "MainCamera";
        g.AddComponent<Camera>();
        g.AddComponent<camera>();
        return g;
    }

    static LevelLoader Loader()
    {
        var loader = Make<LevelLoader>("LevelLoader", null, 0, 0);
        loader.animator = loader.gameObject.AddComponent<Animator>();
        return loader;
    }

    static GameObject Hidden(GameObject g)
    {
        // It returns the same object for chaining. An inactive object and its children are skipped
        // by Engine's frames and by show until the object is made active again.
        g.SetActive(false);
        return g;
    }

    static void Menu()
    {
        MainCamera();
        var loader = Loader();
        Button("Play", null, 0, 2, () => loader.SceneChange("1"));
        Button("Exit", null, 0, -1, loader.Exit_Btn);

        var manager = Make<MenuManager>("MenuManager", null, 0, 0);
        manager.SignUpPanel = Make("SignUpPanel", null, 0, 0);
        manager.input = Make<InputField>("Name", manager.SignUpPanel.transform, 0, 1);
        manager.Message = Label("Message", manager.SignUpPanel.transform, 0, 0);
        Button("Confirm", manager.SignUpPanel.transform, 0, -1, manager.Confirm);
        // The panel is hidden only after its input, message and Confirm button are built under it,
        // so they appear together when it is shown.
        Hidden(manager.SignUpPanel);
        manager.darkpanel = Hidden(Make("DarkPanel", null, 0, 0));
        manager.Footer = Hidden(Make("Footer", null, 0, -4));
        manager.Content = Make("Content", manager.Footer.transform, 0, -2);
        var item = Make<GameItem>("Item", null, 0, 0);
        item.gameObject.AddComponent<RawImage>();
        // A method group is used rather than a lambda. When the prefab is cloned, Engine's Remap
        // finds this delegate's target among the copied components and rebinds it to the clone's
        // GameItem, whereas a lambda's target would keep pointing at the template.
        item.gameObject.AddComponent<Button>().onClick = item.ClickOn;
        Engine.MakePrefab(item.gameObject);
        manager.Item = item.gameObject;
        Button("LeaderBoard", null, 0, 0.5f, manager.LeaderBoard);

        var setting = Make<SliderSetting>("SliderSetting", null, 0, 0);
        setting.info = Info;
        // Speed sits at y 3 and Sound at y 2, each with its label beside it at x 6.
        setting.slider = Slider("Speed", 3, setting.Check);
        setting.Speed = Label("SpeedText", null, 6, 3);
        setting.sliderSound = Slider("Sound", 2, setting.CheckSound);
        setting.SpeedSound = Label("SoundText", null, 6, 2);

        var music = Make<MenuMusic>("MenuMusic", null, 0, 0);
        music.AS = Music(music.gameObject, "menu music");
        Make<TapsellManager>("TapsellManager", null, 0, 0);
    }

    static void Rank()
    {
        MainCamera();
        var loader = Loader();
        Button("Back", null, -7, 4, () => loader.SceneChange("Menu"));
        var rank = Make<RankManager>("RankManager", null, 0, 0);
        rank.Username_txt = Make<Text>("Username", null, -4, 3.5f);
        rank.Score_txt = Label("BestScore", null, 0, 3.5f);
        rank.Rank_txt = Label("Rank", null, 4, 3.5f);
        rank.Content = Make("Content", null, 0, 0);
        // The row template gets an Id label holding a hidden child m, a Name text and a Score
        // label. It leaves Roots only after all of these are attached, so clones carry them.
        rank.Item = Make("Row", null, 0, 0);
        Hidden(Make("m", Label("Id", rank.Item.transform, -3, 0).transform, -3.5f, 0));
        Make<Text>("Name", rank.Item.transform, 0, 0);
        Label("Score", rank.Item.transform, 3, 0);
        Engine.MakePrefab(rank.Item);
        rank.loading = Make("Loading", null, 0, 0);
        rank.Message = Label("Message", rank.loading.transform, 0, 0);
        // Try again reloads Rank itself, which rebuilds the whole scene. The button starts hidden
        // inside Loading.
        rank.TryAgainBtn = Hidden(Button("TryAgain", rank.loading.transform, 0, -1, () => loader.SceneChange("Rank")).gameObject);
    }

    static void Level(string next, bool first)
    {
        // The shaker's Awake, run after the scene is built, sets it as the static instance.
        MainCamera().AddComponent<CameraShaker>();
        var music = Make<SoundController>("Music", null, 0, 0);
        music.info = Info;
        music.AS = Music(music.gameObject, "game music");

        var manager = Make<GameManager>("GameManager", null, 0, 0);
        manager.gameObject.AddComponent<AudioSource>();
        manager.info = Info;
        manager.NextScene = next;
        // Five hearts are placed 0.6 apart starting at x -8.5, so the fifth (i = 4) sits at -6.1.
        manager.Health_Img = Enumerable.Range(0, 5).Select(Heart).ToArray();
        manager.Score_txt = Label("Score", null, 6.5f, 4.6f);
        manager.NewRecord = Hidden(Make("NewRecord", null, 0, 4.6f));

        var player = Make<PlayerController>("Player", null, 0, -3.8f);
        player.Manager = manager;
        player.info = Info;
        player.gameObject.AddComponent<Animator>().events["fire"] = "Ray";
        player.gameObject.AddComponent<AudioSource>();
        // The marker is not parented to the player; it only starts at the player's position.
        player.Gun_Marker = Make("GunMarker", null, 0, -3.8f);

        // The end menu is filled while it is active and hidden last. AdBox inside it is hidden as
        // well, so showing the menu alone keeps the ad button out of view.
        manager.End_Menu = Make("EndMenu", null, 0, 0);
        Label("Message", manager.End_Menu.transform, 0, 2.5f);
        manager.ScoreText_EndMenu = Label("ScoreText", manager.End_Menu.transform, 0, 1.5f);
        manager.BestScoreText_EndMenu = Label("BestScoreText", manager.End_Menu.transform, 0, 1);
        manager.AdBox = Make("AdBox", manager.End_Menu.transform, 0, -0.5f);
        Button("Ad", manager.AdBox.transform, 0, -0.5f, manager.Ad_Btn, player);
        Hidden(manager.AdBox);
        Button("Back", manager.End_Menu.transform, -2, -2, manager.Back_Btn, player);
        Button("Again", manager.End_Menu.transform, 2, -2, manager.Again_Btn, player);
        Hidden(manager.End_Menu);

        // The arguments are colour, ID, x, y, move type, and the min and max of the movement
        // range.
        manager.Bottles_Green = new List<GameObject>
        {
            Balloon("Green", 0, -5, 3, MoveType.Type1, -6.5f, -3.5f),
            Balloon("Green", 1, 4, 3, MoveType.Type2, 2.5f, 5.5f),
            Balloon("Green", 2, -2, 0.5f, MoveType.Type3, -8, 0.5f)
        };
        manager.Bottles_Red = new List<GameObject> { Balloon("Red", 0, 7.5f, 1, MoveType.Type1, 6.5f, 8) };
        manager.Bottles_Blue = new List<GameObject> { Balloon("Blue", 0, -0.5f, 4, MoveType.Type1, -2, 1) };
        // This matches the bottles listed: three green, one red and one blue make five.
        manager.Bottles_Number = 5;

        var lamp = Make("Lamp", null, -8, 2);
        lamp.tag = "lamp_white";
        // The lamp has a circle collider of radius 0.4 and a glow child on the same spot.
        lamp.AddComponent<CircleCollider2D>().radius = 0.4f;
        lamp.AddComponent<SpriteRenderer>().sprite = Art("lamp");
        lamp.AddComponent<ID>();
        Make<SpriteRenderer>("nor", lamp.transform, -8, 2).sprite = Art("glow");
        manager.Lamps_White = new List<GameObject> { lamp };

        // The board moves with Type3 between y -2.5 and -1, starting inside that range at -1.5.
        var board = Make<ModelsMovement>("Board", null, -6, -1.5f);
        board.gameObject.tag = "separ";
        board.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 2);
        board.moveType = MoveType.Type3;
        board.MinY = -2.5f;
        board.MaxY = -1;
        board.Speed = 0.5f;

        var cart = Make<GariMovement>("Cart", null, 0, -2.5f);
        cart.gameObject.tag = "gari";
        cart.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 0.8f);
        cart.Speed = 1;
        cart.SpeedRotate = 90;
        cart.MinX = -4.5f;
        cart.MaxX = 4.5f;
        // The wheels hang under the cart at world y -2.9, which is 0.4 below its centre, and at x
        // minus and plus 0.5.
        cart.Wheel1 = Make("Wheel", cart.transform, -0.5f, -2.9f);
        cart.Wheel2 = Make("Wheel", cart.transform, 0.5f, -2.9f);

        var floor = Make<BoxCollider2D>("Floor", null, 0, -5);
        floor.gameObject.tag = "floor";
        floor.size = new Vector2(20, 1);

        // The button is created with no handler because the toggle needs the button's Image first.
        // Its onClick is set once the toggle exists.
        var mute = Button("Mute", null, 8.5f, 4.6f, null, player);
        var toggle = mute.gameObject.AddComponent<MusicStopOrPlay>();
        toggle.Img = mute.GetComponent<Image>();
        toggle.sprites = new[] { Art("sound on"), Art("sound off") };
        mute.onClick = toggle.Music_Btn;
        Loader();
        if (first)
        {
            Make<Reset>("Reset", null, 0, 0);
        }
    }

    static Image Heart(int i)
    {
        // Heart i sits at x -8.5 + 0.6 i, with a Lost child on the same spot.
        var heart = Make<Image>("Heart", null, -8.5f + i * 0.6f, 4.6f);
        heart.sprite = Art("heart");
        Make<Image>("Lost", heart.transform, -8.5f + i * 0.6f, 4.6f).sprite = Art("heart lost");
        return heart;
    }

    static GameObject Balloon(string colour, int id, float x, float y, MoveType type, float min, float max)
    {
        var balloon = Make<Baloon>("Balloon_" + colour, null, x, y);
        var g = balloon.gameObject;
        g.AddComponent<BoxCollider2D>();
        // Zero gravity stops the balloon's body from falling.
        g.AddComponent<Rigidbody2D>().gravityScale = 0;
        balloon.AS = g.AddComponent<AudioSource>();
        balloon.AS.clip = Clip("balloon pops");
        var move = g.AddComponent<ModelsMovement>();
        move.moveType = type;
        move.Speed = 0.5f;
        // The same min and max fill both axes.
        move.MinX = move.MinY = min;
        move.MaxX = move.MaxY = max;
        // The bottle hangs 1.8 below the balloon. A green balloon at (-5, 3) has its bottle at
        // (-5, 1.2) and its strings at (-5.2, 2) and (-4.8, 2).
        balloon.Bottle = Make("Bottle_" + colour, g.transform, x, y - 1.8f);
        balloon.Bottle.tag = "bottle_" + colour.ToLower();
        balloon.Bottle.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.8f);
        balloon.Bottle.AddComponent<SpriteRenderer>().sprite = Art("bottle " + colour.ToLower());
        balloon.Bottle.AddComponent<ID>().id = id;
        // Any colour other than Green or Red gets the blue break prefab.
        balloon.Break = colour == "Green" ? Info.BottleBreaked_Green : colour == "Red" ? Info.BottleBreaked_Red : Info.BottleBreaked_Blue;
        balloon.d = new[] { Make("String", g.transform, x - 0.2f, y - 1), Make("String", g.transform, x + 0.2f, y - 1) };
        // This returns the GameObject, not the Baloon, to fill the manager's bottle lists.
        return g;
    }
}

/// <summary>
/// Lets in-game buttons tell the player when the pointer is over them. The player field must be
/// set, and Scenes.Button adds this only when given a player.
/// </summary>
public class Hover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public PlayerController player;

    public void OnPointerEnter(PointerEventData eventData)
    {
        player.Selected();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        player.DeSelected();
    }
}
