using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Base of every panel UIMgr opens. The manager's own work (open state, order, dependents,
    /// events) is done in internal methods around the virtual hooks, so overrides need not call
    /// base.
    /// </summary>
    public abstract class AbstractPanel : MonoBehaviour
    {
        private int m_UIID;
        private bool m_IsUIInited;
        private bool m_IsOpen;
        private List<KeyValuePair<int, Run>> m_Events;

        internal UIMgr m_Manager;
        /// <summary>Panels this one depends on; it closes when the last of them closes.</summary>
        internal List<AbstractPanel> m_Owners;
        /// <summary>Panels opened through OpenDependPanel.</summary>
        internal List<AbstractPanel> m_Dependents;

        /// <summary>
        /// This panel's id as an int.
        /// </summary>
        public int uiID
        {
            get { return m_UIID; }
        }

        public bool isOpen
        {
            get { return m_IsOpen; }
        }

        protected virtual void OnUIInit()
        {
        }

        protected virtual void OnOpen()
        {
        }

        protected virtual void OnPanelOpen(params object[] args)
        {
        }

        protected virtual void OnClose()
        {
        }

        protected virtual void BeforDestroy()
        {
        }

        /// <summary>
        /// The back key reached this panel; the default passes it on to the panel below.
        /// </summary>
        public virtual BackKeyCodeResult OnBackKeyDown()
        {
            return BackKeyCodeResult.NONE;
        }

        public void CloseSelfPanel()
        {
            m_Manager.ClosePanel(this);
        }

        public Sprite FindSprite(string name)
        {
            return Resources.Load<Sprite>(name);
        }

        /// <summary>
        /// Subscribes fun on the global event bus until this panel closes. The same key and
        /// handler registered again while open are kept once.
        /// </summary>
        public void RegisterEvent<T>(T key, Run fun) where T : IConvertible
        {
            int id = Convert.ToInt32(key);
            foreach (KeyValuePair<int, Run> pair in m_Events)
            {
                if (pair.Key == id && pair.Value.Equals(fun))
                {
                    return;
                }
            }
            m_Events.Add(new KeyValuePair<int, Run>(id, fun));
            TSingleton<EventSystem>.S.Register(id, fun);
        }

        /// <summary>
        /// Opens a panel tied to this one: it closes when this panel closes (a panel shared by
        /// several owners, like the mask, stays while any owner is open). A negative sortingOrder
        /// puts it below this panel, zero or more above it.
        /// </summary>
        protected void OpenDependPanel<T>(T uiID, int sortingOrder = -1, object[] args = null) where T : IConvertible
        {
            TMonoSingleton<UIMgr>.S.OpenDependPanel(this, uiID, sortingOrder, args);
        }

        protected void CloseDependPanel<T>(T uiID) where T : IConvertible
        {
            TMonoSingleton<UIMgr>.S.CloseDependPanel(this, uiID);
        }

        /// <summary>
        /// Activates the descendant object of that name.
        /// </summary>
        protected void ShowSubElements(string name)
        {
            SetSubElementActive(name, true);
        }

        /// <summary>
        /// Deactivates the descendant object of that name.
        /// </summary>
        protected void HideSubElements(string name)
        {
            SetSubElementActive(name, false);
        }

        private void SetSubElementActive(string name, bool active)
        {
            Transform element = FindDescendant(transform, name);
            if (element != null)
            {
                element.gameObject.SetActive(active);
            }
        }

        private static Transform FindDescendant(Transform parent, string name)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.name == name)
                {
                    return child;
                }
                Transform found = FindDescendant(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        internal void Bind(UIMgr mgr, int id)
        {
            m_Manager = mgr;
            m_UIID = id;
            m_IsOpen = false;
            m_IsUIInited = false;
            m_Events = new List<KeyValuePair<int, Run>>();
            m_Owners = new List<AbstractPanel>();
            m_Dependents = new List<AbstractPanel>();
        }

        internal void InitUIOnce()
        {
            if (m_IsUIInited)
            {
                return;
            }
            m_IsUIInited = true;
            OnUIInit();
        }

        internal void HandleOpen(object[] args)
        {
            m_IsOpen = true;
            OnOpen();
            OnPanelOpen(args ?? new object[0]);
            OnOpened();
        }

        internal void HandleClose()
        {
            m_IsOpen = false;
            OnClosing();
            OnClose();
            UnregisterEvents();
        }

        /// <summary>
        /// After OnOpen and OnPanelOpen, on every open.
        /// </summary>
        internal virtual void OnOpened()
        {
        }

        /// <summary>
        /// Before OnClose.
        /// </summary>
        internal virtual void OnClosing()
        {
        }

        private void UnregisterEvents()
        {
            if (m_Events == null || m_Events.Count == 0)
            {
                return;
            }
            List<KeyValuePair<int, Run>> events = new List<KeyValuePair<int, Run>>(m_Events);
            m_Events.Clear();
            foreach (KeyValuePair<int, Run> pair in events)
            {
                TSingleton<EventSystem>.S.UnRegister(pair.Key, pair.Value);
            }
        }

        private void OnDestroy()
        {
            UnregisterEvents();
            BeforDestroy();
        }
    }
}
