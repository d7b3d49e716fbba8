/*
 * Describes one node of a display tree: its variable, tree level, display name, child nodes and
 * the tile description items shown for it. Initialize works on its first call only: it initializes
 * each tile item, forwards each tile's ItemUpdated as this item's ItemUpdated, and then registers
 * for the variable's runtime visibility so that IsVisible follows it. VisibleChildList filters the
 * children by that flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using SELBERO.PF.BaseUi.UI.Controls;
using SELBERO.PF.BaseUi.General;
using SELBERO.PF.BaseUi.UI.Container;
using SELBERO.BaseUI.Classes;
using SELBERO.BaseUI;
using SELBERO.PF.BaseUi.UI.Display;

namespace SELBERO.PF.BaseUi.Classes {
    public class clsDisplayItem {

        public readonly string VariableName;
        public readonly int NodeLevel;
        public readonly string DisplayName;
        public readonly List<clsDisplayItem> ChildList;

        internal readonly List<clsTileDescriptionItem> TileDescriptionItemList;

        private string m_Caption = "";
        private bool m_DifferentState;
        private bool m_Initialized;
        private EventHandler m_DlgtTileDescriptionItemUpdated;
        public bool IsVisible { get; private set; } = true;

        internal clsDisplayItem(string variablename, int nodelevel, string displayname, string helpcontextid, Type displaytype, params clsTileDescriptionItem[] tiledescriptionlist) {
            VariableName = variablename;
            NodeLevel = nodelevel;
            HelpContextId = helpcontextid;
            // An empty display name falls back to the variable name; a null display name is stored
            // as null.
            if (displayname == "")
                DisplayName = variablename;
            else
                DisplayName = displayname;
            ChildList = new List<clsDisplayItem>();
            // The caption starts as the variable name framed by '#', for example "#Speed#", until
            // a caller sets it.
            m_Caption = "#" + variablename + "#";
            this.DisplayType = displaytype;
            TileDescriptionItemList = new List<clsTileDescriptionItem>();
            // A null or empty tile array leaves the list empty.
            if (tiledescriptionlist != null)
                if (tiledescriptionlist.Length > 0)
                    TileDescriptionItemList.AddRange(tiledescriptionlist);
        }

        public event EventHandler ItemUpdated;
        private void OnItemUpdated() {
            if (ItemUpdated != null)
                ItemUpdated(this, new EventArgs());
        }

        internal void Initialize(IBaseDisplayManager displaymanager) {
            if (!m_Initialized) {
                m_Initialized = true;
                // The same stored delegate is attached to every tile item.
                m_DlgtTileDescriptionItemUpdated = TileDescription_ItemUpdated;
                foreach (clsTileDescriptionItem item in TileDescriptionItemList) {
                    item.Initialize(displaymanager);
                    item.ItemUpdated += m_DlgtTileDescriptionItemUpdated;
                }
                // Only the Visibility attribute of the runtime variable is requested;
                // UIDatatItem_Update copies it into IsVisible.
                displaymanager.AddUIDataItem(enumDataset.RUNTIME, VariableName, UIDatatItem_Update, enumVarAttribute.Visibility);
            }
        }

        public string Caption {
            get { return m_Caption; }
            set { m_Caption = value; }
        }

        public bool DifferentState {
            get { return m_DifferentState; }
            set { m_DifferentState = value; }
        }

        public ctrlBaseDisplayControl DisplayControl { get; internal set; }

        public Type DisplayType { get; private set; }

        public string HelpContextId { get; private set; }

        /// <summary>
        /// Builds a new list on every read, so changing the returned list does not change
        /// ChildList. IsVisible starts true, so a child counts as visible until its first
        /// visibility update.
        /// </summary>
        public List<clsDisplayItem> VisibleChildList {
            get {
                List<clsDisplayItem> list = new List<clsDisplayItem>();
                foreach (clsDisplayItem item in this.ChildList) {
                    if (item.IsVisible)
                        list.Add(item);
                }
                return list;
            }
        }


        private void TileDescription_ItemUpdated(object sender, EventArgs e) {
            OnItemUpdated();
        }

        /// <summary>
        /// Sets IsVisible without raising ItemUpdated, so listeners see the new value only the next
        /// time they read it.
        /// </summary>
        private void UIDatatItem_Update(UIDataItem item, enumVarAttribute attribute) {
            this.IsVisible = item.IsVisible;
        }
    }
}
