using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Floating toast messages, shown as log lines "[message] text".
    /// </summary>
    public class FloatMessage : TSingleton<FloatMessage>
    {
        public void ShowMsg(string msg)
        {
            Debug.Log("[message] " + msg);
        }
    }
}
