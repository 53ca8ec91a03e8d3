/*
 * Builds the jam, jar, pancake, cupcake, cake and egg scenes in the same way, with helpers to
 * scale objects, to make plain prefabs and to make numbered digit rows. The jam scene depends on
 * positions and on scaled 2D colliders so that falling objects land on floors. The pancake, oven
 * and table scenes use Solid to add 3D BoxColliders. On the cupcake table, cake table and egg
 * scenes, a UI button's click is wired to a method of the table script after Script fills the
 * field; the cupcake and cake table buttons are also hidden at once.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary> Jam, pancakes, cupcakes, cake and eggs. </summary>
    public static partial class SceneTable
    {
        /// <summary>
        /// Sets x and y while keeping z at 1, and returns the same object so calls can chain. A
        /// one-unit placeholder scaled by 5 and 0.2 becomes a thin floor five units wide.
        /// </summary>
        static GameObject Scaled(GameObject go, float x, float y)
        {
            go.transform.localScale = new Vector3(x, y, 1);
            return go;
        }

        /// <summary>
        /// Each name becomes a new object with only a SpriteRenderer and an AudioSource, so it has
        /// no collider or animator; the prefabs come back in the order of the names.
        /// </summary>
        static List<GameObject> Prefabs(params string[] names)
        {
            return names.Select(name =>
            {
                GameObject item = new GameObject(name);
                item.AddComponent<SpriteRenderer>();
                item.AddComponent<AudioSource>();
                return Engine.MakePrefab(item);
            }).ToList();
        }

        /// <summary>
        /// The basket tips fruit and junk into the dish (which has a floor); fruit go to the jar (which
        /// has a bottom), junk into the bin; what falls past everything lands on the floor and goes.
        /// </summary>
        static void Jam()
        {
            GameObject peppa = Art("peppa", "peppa");
            Script<PepaAnimatorController>(peppa, ("pepaAnim", Anim(peppa)));
            GameObject dish = At(Art("Dish"), 0, -1);
            // The dish floor is a Plain child, so the BoxCollider2D added after scaling is its
            // only collider. At then sets its world position to 0, -2.2 under the dish.
            Scaled(At(Plain("дно тарелки", "Untagged", dish.transform), 0, -2.2f), 5, 0.2f).AddComponent<BoxCollider2D>();
            GameObject bank = At(Art("Bank", "bank"), 5, -1);
            // The jar bottom, 1.6 by 0.2 at 5, -1.9, sits just under the jar's centre at 5, -1.
            Scaled(At(Plain("дно банки", "Untagged", bank.transform), 5, -1.9f), 1.6f, 0.2f).AddComponent<BoxCollider2D>();
            GameObject bucket = At(Art("ведро", "Untagged", null, typeof(ButtonBin), typeof(AudioSource)), 3, -4);
            GameObject bin = Art("Bin", "Untagged", bucket.transform);
            // A 40-unit-wide floor at y -9, well below the dish, jar and bucket.
            Scaled(At(Art("пол", "Untagged", null, typeof(DropFruitDestroy)), 0, -9), 40, 1);
            GameObject tarakan = Hidden(Art("таракан", "Untagged", null, typeof(KillTarakan)));
            // The fruit list holds three prefabs and the other list two. The point above the dish
            // and the point in it are both placed at 0, 0, the two paths to the jar stay at grid
            // places, and the point above the jar is set 0.7 over its bottom.
            Script<Jam>(new GameObject("Jam"), ("FruitList", Prefabs("яблоко", "груша", "слива")), ("OtherList", Prefabs("камень", "ветка")),
                ("PointList", new List<GameObject> { At(Plain("над корзиной"), 2, 1.5f), At(Plain("над тарелкой"), 0, 0), At(Plain("в тарелке"), 0, 0) }),
                ("PointToBank", new List<GameObject> { Plain("к банке"), Plain("к банке (1)"), At(Plain("над банкой"), 5, -1.2f) }),
                ("basket", Art("basket")), ("Fruit", null), ("Other", null), ("Dish", dish), ("Bank", bank), ("Tarakan", tarakan), ("Bin", bin));
            Back();
        }

        /// <summary> The jar comes from the jam scene; the colander catches its fruit, the bowl takes them. </summary>
        static void JamStove()
        {
            GameObject colander = At(Art("дуршлаг1"), 2.426f, -0.258f);
            GameObject bubble = Prefab("пузырь", "bubble");
            // The particle child of the bubble prefab starts inactive.
            Hidden(Plain("Particle System", "Untagged", bubble.transform)).transform.SetParent(bubble.transform);
            GameObject stove = new GameObject("JamStove");
            stove.AddComponent<AudioSource>();
            // Bank and InstBubble are named with null, so they get no placeholders. ColanderHelp
            // has a PolygonCollider2D instead of a box, and Water starts inactive with a
            // ParticleSystem and an AudioSource.
            Script<JamStove>(stove, ("Bank", null), ("InstBubble", null), ("Colander", colander),
                ("ColanderHelp", Art("ColanderHelp", "Untagged", colander.transform, typeof(PolygonCollider2D))),
                ("ColanderUp", Hidden(Art("ColanderUp"))), ("Water", Hidden(Art("Water", "Untagged", null, typeof(AudioSource), typeof(ParticleSystem)))),
                ("Glass", Events(Art("Glass", "Untagged", null, typeof(AudioSource)))), ("Jug", Events(Art("Jug"))),
                ("SugarSpoon", Anim(Events(Art("ложка сахара")))), ("Spoon", Art("Spoon", "Untagged", null, typeof(PointEffector2D))),
                ("Bowl", At(Art("bowl"), -2.8f, -1.5f)), ("Fire", Hidden(Art("Fire"))), ("BubblePop", Hidden(Art("BubblePop"))),
                ("BubllesGameObject", bubble));
            Back();
        }

        static void JamInBank()
        {
            GameObject spoon = Events(Art("ложка"));
            Plain("water", "Untagged", spoon.transform);
            Plain("water (2)", "Untagged", spoon.transform);
            // The four lids share one name, so Host.Find picks among them by its touchable,
            // active, inactive order.
            for (int i = 0; i < 4; i++) Art("крышка");
            Script<JamInBank>(new GameObject("JamInBank"), ("spoonAnimator", Anim(spoon)), ("upBank", null),
                ("Bank", new List<GameObject> { Art("банка"), Art("банка (1)"), Art("банка (2)"), Art("банка (3)") }));
            Back();
        }

        /// <summary>
        /// The pancake (its parts named as the scripts find them) with the syrups to pour, which 3D
        /// raycasts pick, and toppings to drag onto it.
        /// </summary>
        static void Pancakes()
        {
            // The pancake and its four parts all sit at 0, -1, stacked on one point.
            GameObject pancake = At(Plain("блин", "DontDestroy"), 0, -1);
            foreach (string part in new[] { "блин1", "блин2", "блин21", "блин22" }) At(Plain(part, "Untagged", pancake.transform), 0, -1);
            // Only блин2 gets a 3D collider, and GameObject.Find looks it up by name right after
            // it is created.
            Solid(GameObject.Find("блин2"));
            GameObject[] syrups = new[] { "сгущеное молоко", "кленовый сироп", "мед", "ваниль", "ягодный сироп", "шоколадный сироп" }
                .Select(name => Solid(Plain(name))).ToArray();
            Art("тарелка", "Untagged", null, typeof(StolBlinCollider));
            for (int i = 1; i <= 3; i++) Script<DragAndDropIngridient>(Plain("ягода " + i), ("tarelka", null));
            GameObject pour = new GameObject("GetSirop");
            Script<GetSirop>(pour, ("SgMilk", syrups[0]), ("KlenSirop", syrups[1]), ("MedSirop", syrups[2]), ("VanilSirop", syrups[3]),
                ("MalinaSirop", syrups[4]), ("ShocoSirop", syrups[5]), ("blin", GameObject.Find("блин2")),
                ("InstGameObject", Prefab("сироп", "Untagged", typeof(LineParticle))), ("AudioLangSource", pour.AddComponent<AudioSource>()));
            pour.AddComponent<GetColor>();
            Script<Drawline>(new GameObject("Drawline"), ("blin2", GameObject.Find("блин2")));
            // Build makes Main Camera before it calls this method, so the name lookup finds it.
            Script<Cameras>(new GameObject("Cameras"), ("camerass", GameObject.Find("Main Camera")), ("blin", pancake));
            Script<stolblin>(new GameObject("stolblin"));
            Back();
        }

        /// <summary>
        /// Names are built from zero, so DigitsArray("text", 2) makes text 0 and text 1.
        /// </summary>
        static GameObject[] DigitsArray(string name, int count) => Enumerable.Range(0, count).Select(i => Digits(name + " " + i)).ToArray();

        static void CupcakeOven()
        {
            // This digit object and the minus below are created but passed to no field of duhovka.
            Digits("New Text (2)");
            Solid(Art("minus"));
            // If they are arrays or lists, the counts of 2 for testovforme, fire, kp and tes each
            // make two placeholders, and the two text digits are passed as objects.
            Script<duhovka>(new GameObject("duhovka"), ("miska", Anim(Solid(Art("миска")))), ("protven", Anim(Solid(Art("протвень")))),
                ("plus", Solid(Art("plus"))), ("start", Solid(Art("start"))), ("testovforme", 2), ("fire", 2), ("kp", 2), ("tes", 2),
                ("text", DigitsArray("text", 2)), ("minutes", Digits("minutes").GetComponent<TextMesh>()), ("hour", Digits("hour").GetComponent<TextMesh>()));
            Back();
        }

        /// <summary> The cupcakes (kept for the eating scene) and the toppings to drag onto them. </summary>
        static void CupcakeTable()
        {
            Art("кекс", "DontDestroy");
            GameObject cupcakes = Plain("кексы", "DontDestroyFull");
            // The four cupcakes, keks1 to keks4, are children of the DontDestroyFull group.
            for (int i = 1; i <= 4; i++) Plain("keks" + i, "Untagged", cupcakes.transform);
            GameObject toppings = new GameObject("Иггридиенты");
            for (int i = 1; i <= 3; i++) Art("посыпка " + i, "Untagged", toppings.transform);
            GameObject table = new GameObject("stolkeks");
            // The AudioSource is added to the same object that holds stolkeks.
            stolkeks script = Script<stolkeks>(table, ("button", UI("button", null, typeof(Button))), ("AudioLangSource", table.AddComponent<AudioSource>()));
            script.button.GetComponent<Button>().onClick.AddListener(script.butt);
            script.button.SetActive(false);
            Back();
        }

        static void CakeOven()
        {
            Digits("New Text (2)");
            Solid(Art("minus"));
            Script<duhovkatort>(new GameObject("duhovkatort"), ("miska", Anim(Solid(Art("миска")))), ("forms", Anim(Solid(Art("forma")))),
                ("plus", Solid(Art("plus"))), ("start", Solid(Art("start"))), ("tort", Art("tort")), ("fire", 2),
                ("text", DigitsArray("text", 2)), ("minutes", Digits("minutes").GetComponent<TextMesh>()), ("hour", Digits("hour").GetComponent<TextMesh>()));
            Back();
        }

        /// <summary>
        /// The cake on its dish (kept for the eating scene), its five pieces, the two nozzles, and the
        /// decorations that come out at the end.
        /// </summary>
        static void CakeTable()
        {
            GameObject dish = Plain("Блюдо", "DontDestroyFull");
            GameObject cake = Solid(At(Plain("торт", "DontDestroy", dish.transform), 0, -1));
            // Pairs of local-looking offsets, used as world x, y: x steps by 0.3 from -0.6 to 0.6
            // while y alternates -1 and -0.7, so kusok2 lands at -0.3, -0.7.
            float[][] pieces = { new[] { -0.6f, -1f }, new[] { -0.3f, -0.7f }, new[] { 0f, -1f }, new[] { 0.3f, -0.7f }, new[] { 0.6f, -1f } };
            for (int i = 0; i < pieces.Length; i++) At(Plain("kusok" + (i + 1), "Untagged", cake.transform), pieces[i][0], pieces[i][1]);
            Solid(Art("1ш"));
            Solid(Art("ш"));
            GameObject decorations = new GameObject("Decorations");
            for (int i = 1; i <= 3; i++) Art("посыпка " + i, "Untagged", decorations.transform);
            DragIngridientInEkler drag = Script<DragIngridientInEkler>(decorations, ("Button", UI("NextButton", null, typeof(Button))),
                ("ListEkler", Enumerable.Range(1, 5).Select(i => GameObject.Find("kusok" + i)).ToList()));
            drag.Button.GetComponent<Button>().onClick.AddListener(drag.nextscene);
            drag.Button.SetActive(false);
            decorations.SetActive(false);
            GameObject table = new GameObject("stoltort");
            // The cream and rose prefabs are tagged krem and roza, and ingridient is the
            // decorations group, which is inactive by the time the wiring runs.
            stoltort script = Script<stoltort>(table, ("kr", Prefab("крем", "krem")), ("roza", Prefab("роза", "roza")), ("tort", cake),
                ("nextbutton", UI("nextbutton", null, typeof(Button))), ("ingridient", decorations), ("AudioLangSource", table.AddComponent<AudioSource>()));
            script.nextbutton.GetComponent<Button>().onClick.AddListener(script.nexting);
            script.nextbutton.SetActive(false);
            Back();
        }

        /// <summary> The fried egg (kept for the eating scene), the ketchup and the table's edge. </summary>
        static void Eggs()
        {
            // The egg is solid and scaled to twice size, 2 by 2, at 0, -1.
            Solid(At(Plain("яйцо 1", "DontDestroy"), 0, -1)).transform.localScale = new Vector3(2, 2, 1);
            // The table edge is tagged gran and, as a Plain, has only the 3D box collider.
            Solid(Plain("край стола", "gran"));
            GameObject table = new GameObject("stolegs");
            stolegs script = Script<stolegs>(table, ("ketc", Anim(Solid(Art("л")))), ("objket", Prefab("кетчуп", "ketch")),
                ("btn", UI("btn", null, typeof(Button))), ("AudioLangSource", table.AddComponent<AudioSource>()));
            // Unlike the cupcake and cake tables, this button is left showing.
            script.btn.GetComponent<Button>().onClick.AddListener(script.NextScene);
            Back();
        }
    }
}
