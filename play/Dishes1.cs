/*
 * Builds the placeholder contents of the biscuit bowl, biscuit oven, biscuit decoration, ice
 * cream, eclair and eating scenes. Each method runs after Build has reset the placement counter
 * and made the camera. Art and Plain put each new object at the next grid place in creation order,
 * and At moves only the few objects whose positions matter, such as the butter, shelf and bowl
 * stack. Script then points each controller's public fields at these objects, and any field left
 * out gets a placeholder named after it. Every scene here except Eating ends with Back.
 */
using OBTAVEL;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary> Biscuit, ice cream, eclairs and the eating scene. </summary>
    public static partial class SceneTable
    {
        static void BiscuitBowl()
        {
            GameObject peppa = Art("peppa", "peppa");
            // PepaAnimatorController sits on Peppa itself, and its pepaAnim field gets Peppa's own
            // Animator.
            Script<PepaAnimatorController>(peppa, ("pepaAnim", Anim(peppa)));
            // Because CircleCollider2D is passed as an extra type, Art skips its default
            // BoxCollider2D, so each egg has a round collider only.
            GameObject egg = Events(Art("яйцо", "egs", null, typeof(CircleCollider2D)));
            // These eggs go into no field. If egsList is an array or list, the 2 given below makes
            // two new placeholders named egsList and egsList (1).
            Events(Art("яйцо (1)", "egs", null, typeof(CircleCollider2D)));
            GameObject sugar = Events(Art("сахар", "sugar"));
            Art("sax");
            // Events adds the EventSoundController that receives this object's animation events,
            // and Biscuit gets the mixer's Animator as Mixer.
            GameObject mixer = Events(Art("mixer"));
            GameObject board = Events(Art("maslo"));
            // The butter rests on a shelf over the bowl; cutting it makes pieces that keep its tag.
            At(Art("масло", "bootter", null, typeof(PolygonCollider2D), typeof(Rigidbody2D)), 4, -1.9f);
            // The butter at y -1.9 rests over this shelf at -3, which is over the bowl at -5, all
            // in the column x = 4.
            At(Art("полка"), 4, -3);
            GameObject bowl = At(Events(Art("миска", "miska")), 4, -5);
            GameObject salt = Events(Art("соль", "sol"));
            GameObject flour = Events(Art("мука", "muka"));
            // This flour gets no event receiver and goes into no field; it stays at its grid place
            // with the flour tag.
            Art("мука в миске", "flour");
            GameObject soda = Events(Art("сода"));
            GameObject lime = Events(Art("лимон"));
            GameObject fridge = Events(Art("холодильник"));
            // The digits and buttons below keep their world positions when parented, so each child
            // stays at its own grid place rather than at the timer's.
            GameObject timer = Art("Timer");
            Art("нож").AddComponent<lookat>();
            // SodaEffect starts inactive. Named fields take exactly the value given, and every
            // other empty public object field of Biscuit gets a placeholder.
            Script<Biscuit>(new GameObject("Biscuit"), ("egsList", 2), ("SugarAnimator", Anim(sugar)), ("Mixer", Anim(mixer)),
                ("ButterAnimator", Anim(board)), ("Salt", Anim(salt)), ("Flour", Anim(flour)), ("Soda", Anim(soda)),
                ("Lime", Anim(lime)), ("Icebox", Anim(fridge)), ("Miska", Anim(bowl)), ("MiskaGameObject", bowl),
                ("LinePart", Art("LinePart", "Untagged", null, typeof(LineParticle))), ("SodaEffect", Hidden(Art("SodaEffect"))),
                ("Timer", timer), ("minute", Digits("minute", timer.transform)), ("secund", Digits("secund", timer.transform)),
                ("dot", Digits("dot", timer.transform)), ("plus", Art("plus", "Untagged", timer.transform)),
                ("minus", Art("minus", "Untagged", timer.transform)), ("enter", Art("enter", "Untagged", timer.transform)));
            Back();
        }

        static void BiscuitOven()
        {
            // Unlike in the bowl scene, the bowl stays at its grid place, and BiscuitOven gets its
            // Animator as miska.
            GameObject bowl = Events(Art("миска", "miska"));
            GameObject forms = Events(Art("формы", "forms"));
            GameObject biscuit = Events(Art("biscuit"));
            GameObject oven1 = Events(Art("oven1")), oven2 = Events(Art("oven2"));
            Art("противень");
            Art("противень1");
            Art("плита");
            GameObject board = Events(Art("доска_0"));
            // Both children of the board start inactive; they are attached to it but keep their
            // own grid places.
            Hidden(Art("машинка_8", "Untagged", board.transform));
            Hidden(Art("вырезаное тесто", "Untagged", board.transform));
            GameObject machine = Events(Art("машинка", "MachineDough"));
            Hidden(Art("машинка_9", "Untagged", machine.transform));
            GameObject timer = Art("timerOven");
            // The four biscuits and par are created inactive. The timer is wired as in the bowl
            // scene, with timerOven as the parent.
            Script<BiscuitOven>(new GameObject("BiscuitOven"), ("miska", Anim(bowl)), ("forms", Anim(forms)), ("oven1", Anim(oven1)),
                ("oven2", Anim(oven2)), ("biscuit", biscuit), ("bisc1", Hidden(Art("bisc1"))), ("bisc2", Hidden(Art("bisc2"))),
                ("bisc3", Hidden(Art("bisc3"))), ("bisc4", Hidden(Art("bisc4"))), ("par", Hidden(Art("par"))), ("timerOven", timer),
                ("minute", Digits("minute", timer.transform)), ("secund", Digits("secund", timer.transform)),
                ("dot", Digits("dot", timer.transform)), ("plus", Art("plus", "Untagged", timer.transform)),
                ("minus", Art("minus", "Untagged", timer.transform)), ("enter", Art("enter", "Untagged", timer.transform)));
            Back();
        }

        /// <summary> The finished biscuit is carried to the eating scene, with the slice eaten first. </summary>
        static void BiscuitDecoration()
        {
            // Plain adds no collider or animator, so 2D physics cannot hit the dish or the slice;
            // the dish is tagged DontDestroyFull and the slice DontDestroy.
            GameObject dish = Art("бисквит", "DontDestroyFull");
            Plain("кусок бисквита", "DontDestroy", dish.transform);
            // No values are given, so each empty public object field of BiscuitDecoration gets a
            // placeholder named after it.
            Script<BiscuitDecoration>(new GameObject("BiscuitDecoration"));
            Back();
        }

        static void IceCream()
        {
            GameObject peppa = Art("peppa", "peppa");
            Script<PepaAnimatorController>(peppa, ("pepaAnim", Anim(peppa)));
            GameObject blender = Events(Art("blender", "blender"));
            // The three drops are Plain children of the blender, so they have neither a collider
            // nor an animator.
            foreach (string drop in new[] { "капля", "капля (1)", "капля (2)" }) Plain(drop, "Untagged", blender.transform);
            GameObject[] glasses = new GameObject[6];
            for (int i = 0; i < 6; i++)
            {
                // The names run glass, glass (1) … glass (5). The first three are tagged glass and
                // the last three ice, so i = 4 gives glass (4) tagged ice.
                glasses[i] = Art(i == 0 ? "glass" : "glass (" + i + ")", i < 3 ? "glass" : "ice");
                foreach (string layer in new[] { "смузи_1", "смузи_1 (1)", "смузи_1 (2)" }) Plain(layer, "Untagged", glasses[i].transform);
                if (i >= 3) Plain("лолл_6", "Untagged", glasses[i].transform);
            }
            // The moulds' lollies are eaten in the eating scene.
            GameObject lollies = Art("мороженое", "DontDestroyFull");
            Plain("эскимо", "DontDestroy", lollies.transform);
            // The fruit, sugar and freezer are created inline and only their Animators are kept,
            // and the timer fields take the TextMesh component. If iceCream is an array or list,
            // the 3 given makes iceCream, iceCream (1) and iceCream (2).
            Script<IceCream>(new GameObject("IceCream"), ("QiwiAnimator", Anim(Events(Art("киви", "qiwi")))), ("OpenBleneder", Anim(blender)),
                ("SugarAnimator", Anim(Events(Art("сахар", "sugar")))), ("StrawberryAnimator", Anim(Events(Art("клубника", "strawberry")))),
                ("BananaAnimator", Anim(Events(Art("банан", "banana")))), ("IceBoxAnimator", Anim(Events(Art("морозилка", "icebox")))),
                ("QiwiInBlender", Hidden(Art("QiwiInBlender"))), ("StrawberryInBlender", Hidden(Art("StrawberryInBlender"))),
                ("BananaInBlender", Hidden(Art("BananaInBlender"))), ("Minutes", Digits("Minutes").GetComponent<TextMesh>()),
                ("Secund", Digits("Secund").GetComponent<TextMesh>()), ("Dot", Digits("Dot").GetComponent<TextMesh>()),
                ("glass", glasses), ("ducts", new[] { Art("трубочка", "ducts"), Art("трубочка (1)", "ducts"), Art("трубочка (2)", "ducts") }),
                ("stics", new[] { Art("палочка", "stics"), Art("палочка (1)", "stics"), Art("палочка (2)", "stics") }), ("iceCream", 3));
            Back();
        }

        /// <summary> Each step's object plays its clip; the clips' events go to EventSoundController. </summary>
        static void Ekler()
        {
            // Peppa gets no PepaAnimatorController here, unlike in the bowl and ice cream scenes.
            Art("peppa", "peppa");
            foreach (string step in new[] { "water", "glass", "mixer", "syringe", "tray", "oven", "cream", "glaze" }) Events(Art(step));
            GameObject board = Events(Art("maslo"));
            // The butter rests on a shelf over the pan, as in the biscuit bowl.
            At(Art("масло", "bootter", null, typeof(PolygonCollider2D), typeof(Rigidbody2D)), 4, -1.9f);
            At(Art("полка"), 4, -3);
            At(Art("сковорода", "pan"), 4, -5);
            Art("нож").AddComponent<lookat>();
            Events(Art("соль", "sol"));
            Events(Art("мука", "muka"));
            for (int i = 0; i < 3; i++)
            {
                // With i = 0 the egg gets the plain name, and with 1 or 2 a numbered one; all
                // three are tagged egs and each has two children.
                GameObject egg = Events(Art(i == 0 ? "яйцо" : "яйцо (" + i + ")", "egs"));
                Plain("egs1", "Untagged", egg.transform);
                Plain("egs2", "Untagged", egg.transform);
            }
            foreach (string dough in new[] { "DoughEler", "DoughEler (1)", "DoughEler (2)" }) Art(dough);
            // The dish with the eclairs is what the eating scene shows.
            GameObject dish = Art("Блюдо", "DontDestroyFull");
            Plain("эклер", "DontDestroy", dish.transform);
            GameObject[] slots = new GameObject[9];
            // Slots are numbered from 1, so index 0 holds место 1 and index 8 holds место 9.
            for (int i = 0; i < slots.Length; i++) slots[i] = Plain("место " + (i + 1), "Untagged", dish.transform);
            GameObject decorations = new GameObject("Decorations");
            for (int i = 1; i <= 3; i++) Art("посыпка " + i, "Untagged", decorations.transform);
            DragIngridientInEkler drag = Script<DragIngridientInEkler>(decorations, ("Button", UI("NextButton", null, typeof(Button))),
                ("ListEkler", new System.Collections.Generic.List<GameObject>(slots)));
            drag.Button.GetComponent<Button>().onClick.AddListener(drag.nextscene);
            drag.Button.SetActive(false);
            // Deactivating the group also deactivates its toppings and the DragIngridientInEkler
            // on it, and EklerDecoration receives the group while it is inactive.
            decorations.SetActive(false);
            Script<EklerDecoration>(new GameObject("EklerDecoration"), ("decorations", decorations));
            Script<Ekler>(new GameObject("Ekler"), ("ButterAnimator", Anim(board)));
            Back();
        }

        static void Eating()
        {
            GameObject peppa = Art("peppa");
            peppa.AddComponent<CakeController>();
            Art("plate_in");
            Art("2");
            Art("к 1 (1)");
            Art("банка (1)");
            // The three fields are named with null, so they get no placeholders and stay empty;
            // unlike the other scenes here, Eating adds no Back object.
            Script<EatingController>(new GameObject("EatingController"), ("peppa", Anim(peppa)), ("DontDest", null), ("Instans", null), ("FullDontDest", null));
        }
    }
}
