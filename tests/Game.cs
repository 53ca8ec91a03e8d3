using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>
    /// One game for all tests, started once as the player starts it (the game's static state lives as
    /// long as the process, as on a phone). Tests go on from wherever the previous one left the game.
    /// </summary>
    public sealed class GameFixture
    {
        public readonly List<string> boot;

        public GameFixture()
        {
            PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "cooking-tests-" + System.Guid.NewGuid() + ".json");
            Random.generator = new System.Random(7);
            Host.Start();
            Host.Wait(5);
            boot = Engine.records.ToList();
        }
    }

    [CollectionDefinition("game")]
    public sealed class GameCollection : ICollectionFixture<GameFixture> { }

    /// <summary> Helpers every test class shares. </summary>
    public abstract class GameTest
    {
        int mark;

        /// <summary> Records reported since the last call. </summary>
        protected List<string> Since()
        {
            List<string> lines = Engine.records.Skip(mark).ToList();
            mark = Engine.records.Count;
            return lines;
        }

        protected static string Scene => SceneManager.GetActiveScene().name;

        /// <summary> Opens a scene directly, as the editor would, and lets it start. </summary>
        protected List<string> Open(string scene)
        {
            Host.Scene(scene);
            Host.Wait(0.5f);
            return Since();
        }

        /// <summary> Plays typed commands, as in the start program. </summary>
        protected static void Play(params string[] lines)
        {
            foreach (string line in lines) Host.Run(line);
        }

        /// <summary> Lets the carried dish be eaten, which ends in the recipe book. </summary>
        protected static void EatAndGoBack()
        {
            Play("wait 3", "event peppa EndEat", "wait 3");
            Assert.Equal("main", Scene);
            Assert.Empty(GameObject.FindGameObjectsWithTag("DontDestroyFull"));
        }

        /// <summary> Fires a clip's animation events on an object, in order. </summary>
        protected static void Fire(string target, params string[] events)
        {
            foreach (string e in events) Host.Event(target, e);
        }

        protected static string At(Vector3 p) => p.x.ToString(CultureInfo.InvariantCulture) + "," + p.y.ToString(CultureInfo.InvariantCulture);

        /// <summary> Opens a scene the way the game does, through its scene loader. </summary>
        protected List<string> SwitchTo(OBTAVEL.Scenes scene)
        {
            OBTAVEL.SceneLoader.SwitchToScene(scene);
            Host.Wait(2);
            Assert.Equal(scene.ToString(), Scene);
            return Since();
        }
    }
}
