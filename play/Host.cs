using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// What the player and the device do to the game: start it, let time pass, touch, drag and click,
    /// press keys, and (since the scenes have no animation clips) fire the clips' events.
    /// </summary>
    public static class Host
    {
        /// <summary> Loads build scene 0 the way the player starts the game. </summary>
        public static void Start()
        {
            Engine.buildScenes = SceneTable.Names;
            Engine.SceneBuilder = SceneTable.Build;
            Engine.Boot(typeof(OBTAVEL.SceneLoader).Assembly);
        }

        public static void Wait(float seconds) => Engine.Wait(seconds);

        /// <summary> Runs one typed command (see Program's help); a command it cannot run throws ArgumentException. </summary>
        public static void Run(string line)
        {
            List<string> words = line.Split('"').SelectMany((part, i) => i % 2 == 1 ? new[] { part } : part.Split(' ', StringSplitOptions.RemoveEmptyEntries)).ToList();
            string rest = string.Join(" ", words.Skip(1));
            try
            {
                switch (words[0])
                {
                    case "wait": Wait(Number(words[1])); break;
                    case "tap": Tap(rest); break;
                    case "hold": Hold(words[1], Number(words[2])); break;
                    case "drag": Drag(words[1], words[2], words.Count > 3 ? Number(words[3]) : 0.5f); break;
                    case "move": Move(words[1], Number(words[2]), Number(words[3])); break;
                    case "click": Click(rest); break;
                    case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); break;
                    case "event": Event(words[1], words[2]); break;
                    case "scene": Scene(words[1]); break;
                    default: throw new ArgumentException("unknown command; type help");
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentOutOfRangeException || e is FormatException)
            {
                throw new ArgumentException("incomplete command: " + line);
            }
        }

        static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

        /// <summary>
        /// An object of the loaded scenes by name. Of several with one name, one that can still be
        /// touched comes first, then an active one, then an inactive one.
        /// </summary>
        public static GameObject Find(string name)
        {
            GameObject[] all = Engine.Objects().Where(o => o.name == name).ToArray();
            GameObject found = all.FirstOrDefault(o => o.activeInHierarchy && o.GetComponents<Collider2D>().Any(c => c.enabled))
                ?? all.FirstOrDefault(o => o.activeInHierarchy) ?? all.FirstOrDefault();
            if (found == null) throw new ArgumentException("no object named '" + name + "' in scene " + SceneManager.GetActiveScene().name);
            return found;
        }

        /// <summary> A screen point: an object's name, or world coordinates "x,y". </summary>
        static Vector3 ScreenPoint(string target)
        {
            string[] xy = target.Split(',');
            Vector3 world = xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                ? new Vector3(x, float.Parse(xy[1], CultureInfo.InvariantCulture)) : Find(target).transform.position;
            return Camera.main.WorldToScreenPoint(world);
        }

        public static void Tap(string target) => Hold(target, 0);

        /// <summary> Presses on the target, keeps pressing for the given time, then lets go. </summary>
        public static void Hold(string target, float seconds)
        {
            Input.mousePosition = ScreenPoint(target);
            Input.SetMouseButton(0, true);
            Engine.Frame();
            Engine.Wait(seconds);
            Input.SetMouseButton(0, false);
            Engine.Frame();
        }

        /// <summary> Presses on one target, moves to the other over the given time, then lets go. </summary>
        public static void Drag(string from, string to, float seconds = 0.5f)
        {
            Vector3 start = ScreenPoint(from), end = ScreenPoint(to);
            Input.mousePosition = start;
            Input.SetMouseButton(0, true);
            Engine.Frame();
            int frames = Math.Max(1, (int)(seconds / Time.fixedDeltaTime));
            for (int i = 1; i <= frames; i++)
            {
                Input.mousePosition = Vector3.Lerp(start, end, i / (float)frames);
                Engine.Frame();
            }
            Input.SetMouseButton(0, false);
            Engine.Frame();
        }

        /// <summary> Clicks a UI element: a button, a toggle or a click handler. </summary>
        public static void Click(string name)
        {
            GameObject go = Find(name);
            if (!go.activeInHierarchy) throw new ArgumentException(name + " is not shown");
            if (go.GetComponent<Button>() is Button button) button.onClick.Invoke();
            else if (go.GetComponent<Toggle>() is Toggle toggle) toggle.isOn = !toggle.isOn;
            else if (go.GetComponent<IPointerClickHandler>() is IPointerClickHandler handler) handler.OnPointerClick(new PointerEventData());
            else throw new ArgumentException(name + " cannot be clicked");
            Engine.Frame();
        }

        public static void Key(KeyCode key)
        {
            Input.PressKey(key);
            Engine.Frame();
        }

        /// <summary> Calls an animation event on an object's scripts, as its clip would. </summary>
        public static void Event(string name, string method)
        {
            Find(name).SendMessage(method);
            Engine.Frame();
        }

        /// <summary>
        /// Puts an object (or, for "#tag", every active object with that tag) at a world position, at
        /// rest, as an animation clip or a hand would put it there.
        /// </summary>
        public static void Move(string name, float x, float y)
        {
            GameObject[] moved = name.StartsWith("#") ? GameObject.FindGameObjectsWithTag(name.Substring(1)) : new[] { Find(name) };
            foreach (GameObject go in moved)
            {
                go.transform.position = new Vector3(x, y, go.transform.position.z);
                if (go.GetComponent<Rigidbody2D>() is Rigidbody2D body) body.velocity = Vector2.zero;
            }
            Engine.Frame();
        }

        /// <summary> Opens a scene directly, as the editor would. </summary>
        public static void Scene(string name)
        {
            SceneManager.LoadScene(name, LoadSceneMode.Single);
            Engine.Frame();
        }
    }
}
