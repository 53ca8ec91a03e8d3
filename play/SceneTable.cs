using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using OBTAVEL;
using OBTAVEL.ADS;
using OBTAVEL.Localization;
using PromoPlugin;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// What each scene holds, as the host's part: the game's scripts that run there, the objects they
    /// look up by name or tag, and what their Inspector fields point at. Blank placeholders stand for
    /// the art: a one-unit sprite with a 2D collider and an animator, laid out apart from each other.
    /// </summary>
    public static partial class SceneTable
    {
        public static readonly string[] Names =
        {
            "InitScene", "OBTAVEL_Splash", "Push", "MainMenu", "main", "Biscuit", "BiscuitOven", "BiscuitDecoration",
            "IceCream", "Ekler", "Jam", "JamStove", "JamInBank", "level1", "level2", "stolkeks", "level3", "stoltort",
            "level4", "Eating",
        };

        static int placed;

        public static bool Build(string name)
        {
            if (!Scenes.TryGetValue(name, out Action build)) return false;
            placed = 0;
            GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
            cam.transform.position = new Vector3(0, 0, -10);
            cam.AddComponent<Camera>();
            cam.AddComponent<SmartAspectRatio>();
            build();
            return true;
        }

        static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>
        {
            ["InitScene"] = InitScene,
            ["OBTAVEL_Splash"] = () => { },
            ["Push"] = () => { },
            ["MainMenu"] = MainMenu,
            ["main"] = RecipeBook,
            ["Biscuit"] = BiscuitBowl,
            ["BiscuitOven"] = BiscuitOven,
            ["BiscuitDecoration"] = BiscuitDecoration,
            ["IceCream"] = IceCream,
            ["Ekler"] = Ekler,
            ["Eating"] = Eating,
            ["Jam"] = Jam,
            ["JamStove"] = JamStove,
            ["JamInBank"] = JamInBank,
            ["level1"] = Pancakes,
            ["level2"] = CupcakeOven,
            ["stolkeks"] = CupcakeTable,
            ["level3"] = CakeOven,
            ["stoltort"] = CakeTable,
            ["level4"] = Eggs,
        };

        // ----- placeholders -----

        /// <summary> A blank piece of art at the next free place, optionally under a parent. </summary>
        public static GameObject Art(string name, string tag = "Untagged", Transform parent = null, params Type[] extra)
        {
            GameObject go = Plain(name, tag, parent);
            if (!extra.Any(t => typeof(Collider2D).IsAssignableFrom(t))) go.AddComponent<BoxCollider2D>();
            go.AddComponent<Animator>();
            foreach (Type t in extra) go.AddComponent(t);
            return go;
        }

        /// <summary> Art that is only seen: no collider, no animator. </summary>
        static GameObject Plain(string name, string tag = "Untagged", Transform parent = null)
        {
            GameObject go = new GameObject(name) { tag = tag };
            go.transform.position = new Vector3(-7 + placed % 8 * 2f, 3.5f - placed / 8 * 1.8f);
            placed++;
            if (parent != null) go.transform.SetParent(parent, true);
            go.AddComponent<SpriteRenderer>();
            return go;
        }

        static GameObject At(GameObject go, float x, float y)
        {
            go.transform.position = new Vector3(x, y, go.transform.position.z);
            return go;
        }

        static Animator Anim(GameObject go) => go.GetComponent<Animator>();

        /// <summary> An object whose clips fire animation events. </summary>
        static GameObject Events(GameObject go)
        {
            go.AddComponent<EventSoundController>();
            return go;
        }

        /// <summary> Timer digits and the like: text on a mesh. </summary>
        static GameObject Digits(string name, Transform parent = null) => Art(name, "Untagged", parent, typeof(TextMesh), typeof(MeshRenderer));

        static GameObject Prefab(string name, string tag, params Type[] extra) => Engine.MakePrefab(Art(name, tag, null, extra));

        static GameObject Hidden(GameObject go)
        {
            go.SetActive(false);
            return go;
        }

        /// <summary> The phone's back key leaves a recipe for the book. </summary>
        static void Back(Scenes target = OBTAVEL.Scenes.main) => Script<SwitchBackToScene>(new GameObject("Back"), ("target_scene", target));

        /// <summary> Art that 3D raycasts hit (the scripts that test Physics.Raycast by name). </summary>
        static GameObject Solid(GameObject go)
        {
            go.AddComponent<BoxCollider>();
            return go;
        }

        /// <summary> A UI element (no sprite, no collider). </summary>
        static GameObject UI(string name, Transform parent, params Type[] components)
        {
            GameObject go = new GameObject(name);
            go.AddComponent<RectTransform>();
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (Type t in components) go.AddComponent(t);
            return go;
        }

        static GameObject Button(string name, Transform parent, Action onClick)
        {
            GameObject go = UI(name, parent, typeof(Button), typeof(ButtonClickSound));
            go.GetComponent<Button>().onClick.AddListener(() => onClick());
            return go;
        }

        /// <summary>
        /// Adds a script and fills its public fields as the Inspector would: the given values first (a
        /// number for an array or list makes that many placeholders), then a placeholder named after
        /// the field for each empty object field. A field given as null stays empty (the script fills it).
        /// </summary>
        public static T Script<T>(GameObject go, params (string field, object value)[] set) where T : MonoBehaviour
        {
            T script = go.AddComponent<T>();
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                bool named = set.Any(s => s.field == f.Name);
                object given = set.FirstOrDefault(s => s.field == f.Name).value;
                Type element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.IsGenericType ? f.FieldType.GetGenericArguments()[0] : null;
                if (given is int count && element != null)
                {
                    IList items = f.FieldType.IsArray ? Array.CreateInstance(element, count) : (IList)Activator.CreateInstance(f.FieldType);
                    for (int i = 0; i < count; i++)
                    {
                        object item = Placeholder(element, i == 0 ? f.Name : f.Name + " (" + i + ")");
                        if (f.FieldType.IsArray) items[i] = item;
                        else items.Add(item);
                    }
                    given = items;
                }
                if (given != null || named) f.SetValue(script, given);
                else if (f.GetValue(script) == null && Placeholder(f.FieldType, f.Name) is object made) f.SetValue(script, made);
            }
            return script;
        }

        static object Placeholder(Type type, string name)
        {
            if (type == typeof(GameObject)) return Art(name);
            if (type == typeof(Sprite)) return new Sprite(name);
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = Art(name);
                return go.GetComponent(type) ?? go.AddComponent(type);
            }
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            return null;
        }

        // ----- framework scenes -----

        /// <summary> The first scene: the pause button with its settings panel, kept for the whole game. </summary>
        static void InitScene()
        {
            GameObject pause = new GameObject("Pause");
            GameObject mainPause = UI("MainPause", pause.transform);
            GameObject pannel = UI("pannel", mainPause.transform);
            GameObject blocker = UI("blocker", mainPause.transform, typeof(CanvasBlocker));
            foreach (AudioToggle.Toggles kind in Enum.GetValues(typeof(AudioToggle.Toggles)))
            {
                GameObject toggle = UI(kind.ToString(), pannel.transform, typeof(Toggle), typeof(ButtonClickSound));
                toggle.AddComponent<AudioToggle>().ToggleType = kind;
            }
            PauseController controller = Script<PauseController>(mainPause, ("pannel", pannel.transform), ("blocker", blocker));
            Button("PauseButton", mainPause.transform, controller.OpenSettingsPannel);
            Script<PauseInit>(pause, ("MainPause", mainPause));
        }

        static void MainMenu()
        {
            gui menu = Script<gui>(Art("gui"));
            Button("PlayButton", null, menu.playgame);
            UI("PlayLabel", null, typeof(Text)).AddComponent<LanguageText>().alias = LanguageText.AliasNames.play_btn;
            Button("InfoButton", null, menu.info);
            Button("SoundButton", null, menu.sound);
            Button("LangButton", null, menu.lang);
            Button("ExitButton", null, menu.exit);
            Button("MenuButton", null, menu.menu);
            Button("SiteButton", null, menu.sitecompany);

            GameObject promo = UI("Promo", null);
            Script<PromoAnimatedUI>(promo, ("promos", Enumerable.Range(1, 5).Select(i =>
                new PromoAnimatedUI.Promo { alias = "com.example.promo" + i, icon = new Sprite("promo" + i) }).ToArray()));
            RectTransform mask = UI("Mask", promo.transform).GetComponent<RectTransform>();
            mask.sizeDelta = new Vector2(300, 100);
            RectTransform strip = UI("Strip", mask, typeof(Image)).GetComponent<RectTransform>();
            for (int i = 0; i < 3; i++)
            {
                GameObject icon = UI("Icon" + (i + 1), strip, typeof(Image), typeof(Button));
                icon.AddComponent<PromoButton>().app_alias = "com.example.promo" + (i + 1);
                icon.GetComponent<RectTransform>().anchoredPosition = new Vector2(i * 100, 0);
            }
            Script<MovableIcon>(strip.gameObject, ("obj", strip), ("mask", mask));
            Plain("Target").AddComponent<MoveTargetDemo>();
        }

        /// <summary> The recipe book: one page per dish, and one page that sells the ad-free game. </summary>
        static void RecipeBook()
        {
            GameObject book = UI("Book", null);
            List<GameObject> pages = new List<GameObject>();
            foreach (string dish in new[] { "бисквит", "варенье", "еклеры", "блинчики", "кекс", "смузи", "торт", "яйцо", "без рекламы" })
            {
                GameObject page = UI("Page " + dish, book.transform, typeof(Button), typeof(Image), typeof(ButtonClickSound));
                page.GetComponent<Image>().sprite = new Sprite(dish);
                Script<BookPageController>(page, ("checkingImage", page.GetComponent<Image>()));
                pages.Add(page);
            }
            Script<Book>(book, ("purchasePages", new[] { pages.Last() }));
            Script<BannerPanelController>(UI("BannerPanel", null));
            Script<SwitchBackToScene>(new GameObject("Back"), ("target_scene", OBTAVEL.Scenes.MainMenu));
        }
    }
}
