using System;
using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// Reports pressed keys (Escape is Android's back key). Subscribing creates the agent that checks
    /// the keys every frame.
    /// </summary>
    public class KeyListener : AgentObject<KeyListener>
    {
        private static Action<KeyCode> keyPressed;

        public static event Action<KeyCode> OnKeyPressed
        {
            add
            {
                CheckAgent();
                keyPressed += value;
            }
            remove { keyPressed -= value; }
        }

        private void Update()
        {
            foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
            {
                if (Input.GetKeyDown(key) && keyPressed != null)
                    keyPressed(key);
            }
        }
    }
}
