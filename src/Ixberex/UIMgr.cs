using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Opens and closes panels by id. A panel is loaded once from Resources (its prefab name is
    /// the id's enum name unless registered), instantiated as a root object named after the
    /// prefab, deactivated when closed and reused when opened again. Open panels are kept in
    /// order from bottom to top; the back key goes to them from the top down.
    /// </summary>
    public class UIMgr : TMonoSingleton<UIMgr>
    {
        private readonly Dictionary<int, string> m_PrefabNames = new Dictionary<int, string>
        {
            { (int)EngineUI.MaskPanel, "MyMaskPanel" },
        };
        private readonly Dictionary<int, AbstractPanel> m_Panels = new Dictionary<int, AbstractPanel>();
        private readonly List<AbstractPanel> m_OpenPanels = new List<AbstractPanel>();

        /// <summary>
        /// The open panels, bottom first.
        /// </summary>
        public IList<AbstractPanel> openPanels
        {
            get { return m_OpenPanels.AsReadOnly(); }
        }

        public void RegisterPanel<T>(T uiID, string prefabName) where T : IConvertible
        {
            m_PrefabNames[Convert.ToInt32(uiID)] = prefabName;
        }

        public void OpenPanel<T>(T uiID) where T : IConvertible
        {
            OpenTopPanel(uiID, null);
        }

        /// <summary>
        /// Opens the panel on top of the others (or reopens it there); args reach its
        /// OnPanelOpen.
        /// </summary>
        public void OpenTopPanel<T>(T uiID, Action<AbstractPanel> listener = null, params object[] args) where T : IConvertible
        {
            AbstractPanel panel = GetOrCreatePanel(uiID);

            // Opened on its own, the panel no longer closes with former owners.
            foreach (AbstractPanel owner in panel.m_Owners)
            {
                owner.m_Dependents.Remove(panel);
            }
            panel.m_Owners.Clear();

            m_OpenPanels.Remove(panel);
            m_OpenPanels.Add(panel);
            Open(panel, args);
        }

        public void ClosePanelAsUIID<T>(T uiID) where T : IConvertible
        {
            AbstractPanel panel;
            if (m_Panels.TryGetValue(Convert.ToInt32(uiID), out panel))
            {
                ClosePanel(panel);
            }
        }

        /// <summary>
        /// The open panel with that id, else null.
        /// </summary>
        public AbstractPanel FindPanel<T>(T uiID) where T : IConvertible
        {
            AbstractPanel panel;
            if (m_Panels.TryGetValue(Convert.ToInt32(uiID), out panel) && panel.isOpen)
            {
                return panel;
            }
            return null;
        }

        /// <summary>
        /// A negative sortingOrder puts the panel just below its owner, else just above it.
        /// </summary>
        internal void OpenDependPanel<T>(AbstractPanel owner, T uiID, int sortingOrder, object[] args) where T : IConvertible
        {
            AbstractPanel panel = GetOrCreatePanel(uiID);
            if (panel == owner)
            {
                return;
            }

            if (!owner.m_Dependents.Contains(panel))
            {
                owner.m_Dependents.Add(panel);
                panel.m_Owners.Add(owner);
            }
            m_OpenPanels.Remove(panel);
            int index = m_OpenPanels.IndexOf(owner);
            m_OpenPanels.Insert(index < 0 ? m_OpenPanels.Count : (sortingOrder < 0 ? index : index + 1), panel);
            Open(panel, args);
        }

        internal void CloseDependPanel<T>(AbstractPanel owner, T uiID) where T : IConvertible
        {
            AbstractPanel panel;
            if (!m_Panels.TryGetValue(Convert.ToInt32(uiID), out panel))
            {
                return;
            }

            owner.m_Dependents.Remove(panel);
            panel.m_Owners.Remove(owner);
            if (panel.m_Owners.Count == 0)
            {
                ClosePanel(panel);
            }
        }

        /// <summary>
        /// Closes the panel, then each of its dependents that no other open owner holds.
        /// </summary>
        internal void ClosePanel(AbstractPanel panel)
        {
            if (!panel.isOpen)
            {
                return;
            }

            m_OpenPanels.Remove(panel);
            foreach (AbstractPanel owner in panel.m_Owners)
            {
                owner.m_Dependents.Remove(panel);
            }
            panel.m_Owners.Clear();

            panel.HandleClose();
            panel.gameObject.SetActive(false);

            List<AbstractPanel> dependents = new List<AbstractPanel>(panel.m_Dependents);
            panel.m_Dependents.Clear();
            foreach (AbstractPanel dependent in dependents)
            {
                dependent.m_Owners.Remove(panel);
                if (dependent.m_Owners.Count == 0)
                {
                    ClosePanel(dependent);
                }
            }
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnBackKey();
            }
        }

        /// <summary>
        /// Offers the back key to the open panels from the top down until one blocks it.
        /// </summary>
        private void OnBackKey()
        {
            List<AbstractPanel> panels = new List<AbstractPanel>(m_OpenPanels);
            for (int i = panels.Count - 1; i >= 0; i--)
            {
                if (panels[i].isOpen && panels[i].OnBackKeyDown() == BackKeyCodeResult.PROCESS_AND_BLOCK)
                {
                    return;
                }
            }
        }

        private AbstractPanel GetOrCreatePanel<T>(T uiID) where T : IConvertible
        {
            int id = Convert.ToInt32(uiID);
            AbstractPanel panel;
            if (m_Panels.TryGetValue(id, out panel))
            {
                return panel;
            }

            string prefabName;
            if (!m_PrefabNames.TryGetValue(id, out prefabName))
            {
                prefabName = uiID.ToString();
            }

            GameObject obj = Instantiate(Resources.Load<GameObject>(prefabName));
            obj.name = prefabName;
            panel = obj.GetComponent<AbstractPanel>();
            panel.Bind(this, id);
            m_Panels[id] = panel;
            panel.InitUIOnce();
            return panel;
        }

        private void Open(AbstractPanel panel, object[] args)
        {
            panel.gameObject.SetActive(true);
            panel.HandleOpen(args);
        }
    }
}
