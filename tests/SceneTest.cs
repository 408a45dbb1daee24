using System;
using System.Collections.Generic;
using ElleLia.Example;
using UnityEngine;

namespace ElleLia.Tests
{
    /// <summary>
    /// Each test runs in a newly loaded and started example scene, and sees what the program logged.
    /// </summary>
    public abstract class SceneTest : IDisposable
    {
        protected readonly ExampleScene _scene = ExampleScene.Load();
        protected readonly List<string> _log = new List<string>();

        protected SceneTest()
        {
            _scene.Start();
            Application.logMessageReceived += LogHandler;
        }

        public void Dispose()
        {
            Application.logMessageReceived -= LogHandler;
        }

        private void LogHandler(string p_message, string p_stackTrace, LogType p_type)
        {
            _log.Add(p_message);
        }
    }
}
