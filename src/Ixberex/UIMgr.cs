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
        /// <summary>Sort key distance between panels opened on top, leaving room below each for its dependents.</summary>
        private const double TopStep = 1000;
        private const int MaxDependDepth = 32;

        private readonly Dictionary<int, string> m_PrefabNames = new Dictionary<int, string>
        {
            { (int)EngineUI.MaskPanel, "MyMaskPanel" },
        };
        private readonly Dictionary<int, AbstractPanel> m_Panels = new Dictionary<int, AbstractPanel>();
        private readonly List<AbstractPanel> m_OpenPanels = new List<AbstractPanel>();
        private double m_TopKey;
        private long m_OpenSeq;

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
        /// OnPanelOpen, and listener gets the panel once it is open.
        /// </summary>
        public void OpenTopPanel<T>(T uiID, Action<AbstractPanel> listener = null, params object[] args) where T : IConvertible
        {
            AbstractPanel panel = GetOrCreatePanel(uiID);
            if (panel == null)
            {
                return;
            }

            // Opened on its own, the panel no longer closes with former owners.
            foreach (AbstractPanel owner in panel.owners)
            {
                owner.dependents.Remove(panel);
            }
            panel.owners.Clear();

            Open(panel, args);
            if (listener != null)
            {
                listener(panel);
            }
        }

        public void ClosePanelAsUIID<T>(T uiID) where T : IConvertible
        {
            AbstractPanel panel;
            if (m_Panels.TryGetValue(Convert.ToInt32(uiID), out panel) && panel != null)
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
            if (m_Panels.TryGetValue(Convert.ToInt32(uiID), out panel) && panel != null && panel.isOpen)
            {
                return panel;
            }
            return null;
        }

        internal void OpenDependPanel<T>(AbstractPanel owner, T uiID, int sortingOrder, object[] args) where T : IConvertible
        {
            AbstractPanel panel = GetOrCreatePanel(uiID);
            if (panel == null || panel == owner)
            {
                return;
            }

            owner.dependents[panel] = sortingOrder;
            panel.owners.Remove(owner);
            panel.owners.Add(owner);
            Open(panel, args);
        }

        internal void CloseDependPanel<T>(AbstractPanel owner, T uiID) where T : IConvertible
        {
            AbstractPanel panel;
            if (!m_Panels.TryGetValue(Convert.ToInt32(uiID), out panel) || panel == null)
            {
                return;
            }

            owner.dependents.Remove(panel);
            panel.owners.Remove(owner);
            if (panel.owners.Count == 0)
            {
                ClosePanel(panel);
            }
            else if (panel.isOpen)
            {
                Place(panel, 0);
                SortOpenPanels();
            }
        }

        /// <summary>
        /// Closes the panel, then each of its dependents that no other open owner holds.
        /// </summary>
        internal void ClosePanel(AbstractPanel panel)
        {
            if (panel == null || !panel.isOpen)
            {
                return;
            }

            m_OpenPanels.Remove(panel);
            foreach (AbstractPanel owner in panel.owners)
            {
                owner.dependents.Remove(panel);
            }
            panel.owners.Clear();

            panel.HandleClose();
            if (panel != null)
            {
                panel.gameObject.SetActive(false);
            }

            List<AbstractPanel> dependents = new List<AbstractPanel>(panel.dependents.Keys);
            panel.dependents.Clear();
            foreach (AbstractPanel dependent in dependents)
            {
                dependent.owners.Remove(panel);
            }
            foreach (AbstractPanel dependent in dependents)
            {
                if (dependent.owners.Count == 0)
                {
                    ClosePanel(dependent);
                }
                else if (dependent.isOpen)
                {
                    Place(dependent, 0);
                }
            }
            SortOpenPanels();
        }

        /// <summary>
        /// A destroyed panel leaves the books without its hooks being called.
        /// </summary>
        internal void ForgetPanel(AbstractPanel panel)
        {
            m_OpenPanels.Remove(panel);
            AbstractPanel kept;
            if (m_Panels.TryGetValue(panel.uiID, out kept) && ReferenceEquals(kept, panel))
            {
                m_Panels.Remove(panel.uiID);
            }
            if (panel.owners != null)
            {
                foreach (AbstractPanel owner in panel.owners)
                {
                    owner.dependents.Remove(panel);
                }
                panel.owners.Clear();
            }
            if (panel.dependents != null)
            {
                foreach (AbstractPanel dependent in panel.dependents.Keys)
                {
                    dependent.owners.Remove(panel);
                }
                panel.dependents.Clear();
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
                AbstractPanel panel = panels[i];
                if (panel == null || !panel.isOpen)
                {
                    continue;
                }
                if (panel.OnBackKeyDown() == BackKeyCodeResult.PROCESS_AND_BLOCK)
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
                if (panel != null)
                {
                    return panel;
                }
                m_Panels.Remove(id);
            }

            string prefabName;
            if (!m_PrefabNames.TryGetValue(id, out prefabName))
            {
                prefabName = uiID.ToString();
            }

            GameObject prefab = Resources.Load<GameObject>(prefabName);
            if (prefab == null)
            {
                Log.e("UIMgr: no prefab " + prefabName);
                return null;
            }

            GameObject obj = Instantiate(prefab);
            obj.name = prefab.name;
            panel = obj.GetComponent<AbstractPanel>();
            if (panel == null)
            {
                Log.e("UIMgr: prefab " + prefabName + " has no panel");
                Destroy(obj);
                return null;
            }

            panel.Bind(this, id);
            m_Panels[id] = panel;
            panel.InitUIOnce();
            return panel;
        }

        private void Open(AbstractPanel panel, object[] args)
        {
            panel.openSeq = ++m_OpenSeq;
            if (!m_OpenPanels.Contains(panel))
            {
                m_OpenPanels.Add(panel);
            }
            Place(panel, 0);
            SortOpenPanels();

            panel.gameObject.SetActive(true);
            panel.HandleOpen(args);
        }

        /// <summary>
        /// Sets the panel's sort key: on top when nothing holds it, else by the sorting order its
        /// top-most owner asked for; its dependents follow it.
        /// </summary>
        private void Place(AbstractPanel panel, int depth)
        {
            AbstractPanel topOwner = null;
            foreach (AbstractPanel owner in panel.owners)
            {
                if (topOwner == null || Compare(owner, topOwner) > 0)
                {
                    topOwner = owner;
                }
            }

            if (topOwner == null)
            {
                m_TopKey += TopStep;
                panel.sortKey = m_TopKey;
            }
            else
            {
                int order;
                if (!topOwner.dependents.TryGetValue(panel, out order))
                {
                    order = -1;
                }
                panel.sortKey = topOwner.sortKey + (order < 0 ? order : order + 0.5);
            }

            if (depth >= MaxDependDepth)
            {
                return;
            }
            foreach (AbstractPanel dependent in new List<AbstractPanel>(panel.dependents.Keys))
            {
                if (dependent.isOpen)
                {
                    Place(dependent, depth + 1);
                }
            }
        }

        private void SortOpenPanels()
        {
            m_OpenPanels.Sort(Compare);
        }

        private static int Compare(AbstractPanel a, AbstractPanel b)
        {
            int result = a.sortKey.CompareTo(b.sortKey);
            return result != 0 ? result : a.openSeq.CompareTo(b.openSeq);
        }
    }
}
