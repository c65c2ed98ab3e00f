using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ChaoShen.Tests
{
    /// <summary>Starts the game as the player does, on a new save, and drives it with the player's commands.</summary>
    public static class Play
    {
        /// <summary>
        /// Generic singleton bases. ForgetStatics closes each one over every game type to reach its
        /// static instance.
        /// </summary>
        private static readonly Type[] singletons = { typeof(Singleton<>), typeof(BaseInstance<>), typeof(BaseMonoInstance<>), typeof(Utils.SingleInstance<>) };

        /// <summary>The exceptions the game logged since the new save, with their stacks (the engine logs them and goes on).</summary>
        private static readonly List<string> exceptions = new List<string>();

        static Play()
        {
            // This handler is subscribed once per process and survives restarts. The list is
            // locked on every access.
            Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Exception) lock (exceptions) exceptions.Add(text + "\n" + stack); };
        }

        /// <summary>A new save folder, then a start.</summary>
        public static void NewSave()
        {
            string dir = Path.Combine(Path.GetTempPath(), "chaoshen-test-" + Guid.NewGuid().ToString("N"));
            // Each new save gets an unused folder, which is set before the boot reads it.
            Environment.SetEnvironmentVariable("CHAOSHEN_SAVE", dir);
            // The list is cleared here rather than in Restart, so exceptions logged before a
            // Restart in the same test still count.
            lock (exceptions) exceptions.Clear();
            Restart();
        }

        /// <summary>Quits and starts again on the same save, as a new process would.</summary>
        public static void Restart()
        {
            // Statics are cleared before Boot so the game starts as a fresh process would.
            ForgetStatics();
            Player.realTime = false;
            Application.logToConsole = false;
            Player.Boot();
            // A few frames run before the first command.
            Player.Run(20);
        }

        /// <summary>A player command, then a frame.</summary>
        public static string Do(string command)
        {
            string output = Player.Command(command);
            Player.Run(1);
            return output;
        }

        /// <summary>Fails on an exception the game logged, but those of the missing battle map where the test expects it.</summary>
        public static void NoExceptionLogged(bool mapMissing)
        {
            string[] unexpected;
            // The list is copied under the lock and checked outside it.
            lock (exceptions) unexpected = exceptions.Where(e => !(mapMissing && OfMissingMap(e))).ToArray();
            Assert.True(unexpected.Length == 0, string.Join("\n", unexpected));
        }

        /// <summary>
        /// Whether an exception comes of the missing battle map (an engine scene, not written): thrown on a line of the game
        /// that finds "GameMap 3", or in the Awake of the map's AllBuildMag, made without its map.
        /// </summary>
        private static bool OfMissingMap(string stack)
        {
            Match at = Regex.Match(stack, @" in (.+):line (\d+)");
            return stack.Contains("at AllBuildMag.Awake()")
                || at.Success && File.ReadLines(at.Groups[1].Value).ElementAt(int.Parse(at.Groups[2].Value) - 1).Contains("\"GameMap 3\"");
        }

        public static GameObject Find(string path) { return Engine.FindPath(path); }

        public static T Get<T>(string path) where T : Component { return Find(path).GetComponent<T>(); }

        public static bool Shown(string path) { GameObject go = Find(path); return go != null && go.activeInHierarchy; }

        /// <summary>The game's static state goes with the process: clear it, with the singletons of every type.</summary>
        private static void ForgetStatics()
        {
            Assembly game = typeof(GameEnter).Assembly;
            // Engine types are left alone.
            foreach (Type t in game.GetTypes().Where(t => t.Namespace == null || !t.Namespace.StartsWith("UnityEngine")))
            {
                // An open generic type has no static fields that can be read.
                if (t.ContainsGenericParameters) continue;
                Forget(t);
                foreach (Type g in singletons)
                {
                    // MakeGenericType throws ArgumentException when the type breaks the base's
                    // constraint, and those types are skipped.
                    try { Forget(g.MakeGenericType(t)); } catch (ArgumentException) { }
                }
            }
            // GetTypes lists only the open EventController<>, so this closed singleton is named by
            // hand.
            Forget(typeof(Utils.SingleInstance<Utils.EventController<GameEventEnum>>));
        }

        private static void Forget(Type t)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // Constants cannot be set.
                if (f.IsLiteral) continue;
                object v = f.GetValue(null);
                // Readonly dictionaries are cleared in place. References become null and bools
                // false, while other value types keep their values.
                if (f.IsInitOnly || v is System.Collections.IDictionary) (v as System.Collections.IDictionary)?.Clear();
                else if (!f.FieldType.IsValueType || f.FieldType == typeof(bool)) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            }
        }
    }

    /// <summary>A test of the game: it fails when the game logs an exception that the test does not expect.</summary>
    public abstract class GameTest : IDisposable
    {
        /// <summary>Whether the test opens the match screen from the player, whose battle map is missing.</summary>
        protected bool mapMissing;

        /// <summary>
        /// xUnit disposes the test class after each test, so every test ends with this check.
        /// </summary>
        public void Dispose() { Play.NoExceptionLogged(mapMissing); }
    }
}
