using System;
using System.IO;
using System.Reflection;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the game as the host does (a GameObject carrying AppLoader, then frames), each run in
    /// its own save folder, and types the host's commands. Everything the game prints is captured.
    /// </summary>
    public sealed class GameHarness : IDisposable
    {
        private readonly StringWriter m_Out = new StringWriter();
        private readonly TextWriter m_OldOut;

        public string saveDir { get; private set; }

        public GameHarness(bool nonOrganic = true, bool adsReady = true, string saveDir = null)
        {
            this.saveDir = saveDir ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.saveDir);
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", this.saveDir);
            Environment.SetEnvironmentVariable("AF_NON_ORGANIC", nonOrganic ? "1" : "0");
            Environment.SetEnvironmentVariable("ADS_READY", adsReady ? "1" : "0");
            m_OldOut = Console.Out;
            Console.SetOut(m_Out);
        }

        public string output { get { return m_Out.ToString(); } }

        public GameHarness Start()
        {
            Clean();
            new GameObject("AppLoader").AddComponent<AppLoader>();
            Engine.Run(1f);
            return this;
        }

        /// <summary>Runs host commands, one a line, and returns what they printed.</summary>
        public string Type(string commands)
        {
            int from = m_Out.GetStringBuilder().Length;
            foreach (string line in commands.Split('\n'))
            {
                CommandInterpreter.Execute(line, m_Out);
            }
            return m_Out.ToString().Substring(from);
        }

        public string Screen()
        {
            return Type("screen");
        }

        public static GameData data { get { return DataClassHandler<GameData>.data; } }

        public void Quit()
        {
            Engine.Quit();
        }

        public void Dispose()
        {
            Clean();
            Console.SetOut(m_OldOut);
        }

        /// <summary>
        /// What a new start of the process gives: no objects, and the framework's singletons and the
        /// game's static state back to new.
        /// </summary>
        private static void Clean()
        {
            Engine.Reset();
            foreach (Type t in typeof(GameMgr).Assembly.GetTypes())
            {
                for (Type b = t.BaseType; b != null; b = b.BaseType)
                {
                    if (b.IsGenericType && !b.ContainsGenericParameters &&
                        (b.GetGenericTypeDefinition() == typeof(TSingleton<>) || b.GetGenericTypeDefinition() == typeof(TMonoSingleton<>)))
                    {
                        foreach (FieldInfo f in b.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
                        {
                            if (f.FieldType == b.GetGenericArguments()[0] && !f.IsInitOnly)
                            {
                                f.SetValue(null, null);
                            }
                        }
                    }
                }
            }
            typeof(MonoSingleton).GetField("m_IsApplicationQuit", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
            LongLevelBall.revivePoint = Vector3.zero;
            MessageCell.ResetRewardInfos();
        }
    }
}
