using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SELBERO.BaseUI;
using SELBERO.BaseUI.Classes;
using SELBERO.BaseUI.Container;
using SELBERO.PF.BaseUi.Classes;
using SELBERO.PF.BaseUi.Properties;
using SELBERO.PF.BaseUi.UI.Container;

namespace SELBERO.PF.BaseUi.UI.Controls
{
    /// <summary>
    /// The navigation tree of the display items: level 0 items with their level 1 children, each
    /// with the icon of its symbol and the label of its variable as caption. Invisible items are
    /// left out, displays with unapplied changes are marked, and a click shows the display in the
    /// container.
    /// </summary>
    [ComVisible(false)]
    public class ctrlTreeControl : ctrlUIBase, IBaseVariableManager
    {
        #region Members
        /// <summary>Icon resource names by symbol value; each has "Icon" and maybe "DuoToneIcon" (selected) appended.</summary>
        private static readonly string[] s_IconNames = { "SensorInformation", "Configuration", "SensorConfiguration", "OutputConfiguration", "Analysis", "Observe", "Information", "Maintanance", "Standard" };

        private readonly List<clsDisplayItem> m_DisplayItemList = new List<clsDisplayItem>();
        private readonly Dictionary<clsDisplayItem, string> m_IconNameList = new Dictionary<clsDisplayItem, string>();
        private readonly List<string> m_ChangedDisplayList = new List<string>();
        private readonly TreeView m_Tree = new TreeView();
        private IBaseDisplayManager m_DisplayManager;
        private clsDisplayItem m_SelectedItem;
        private clsDisplayItem m_ClickedItem;
        #endregion

        public ctrlTreeControl()
        {
            ImageList images = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(24, 24) };
            foreach (string name in s_IconNames)
            {
                foreach (string key in new[] { name + "Icon", name + "DuoToneIcon" })
                {
                    Image image = Resources.ResourceManager.GetObject(key) as Image;
                    if (image != null)
                    {
                        images.Images.Add(key, image);
                    }
                }
            }
            m_Tree.ImageList = images;
            m_Tree.Dock = DockStyle.Fill;
            m_Tree.BorderStyle = BorderStyle.None;
            m_Tree.FullRowSelect = true;
            m_Tree.HideSelection = false;
            m_Tree.ShowLines = false;
            m_Tree.ShowPlusMinus = false;
            m_Tree.ShowRootLines = false;
            m_Tree.ItemHeight = 32;
            m_Tree.NodeMouseClick += Tree_NodeMouseClick;
            Padding = new Padding(0, 0, 1, 0);
            Controls.Add(m_Tree);
        }

        #region Properties and events
        /// <summary>Raised with the display item as sender when its caption has changed.</summary>
        public event EventHandler LabelUpdate;

        /// <summary>All items in the order they were added.</summary>
        public List<clsDisplayItem> DisplayItemList
        {
            get { return m_DisplayItemList; }
        }

        public bool SupportDifferentStateIcon { get; set; }
        #endregion

        #region Public methods
        /// <summary>
        /// Adds an item; a level 1 item becomes a child of the level 0 item added before it.
        /// </summary>
        public clsDisplayItem Add(string variablename, int nodelevel, string displayname, enumTreeSymbol symbol, string helpcontextid, Type displaytype, params clsTileDescriptionItem[] tiledescriptionlist)
        {
            clsDisplayItem item = new clsDisplayItem(variablename, nodelevel, displayname, helpcontextid, displaytype, tiledescriptionlist);
            if (nodelevel > 0)
            {
                clsDisplayItem parent = m_DisplayItemList.FindLast(x => x.NodeLevel == 0);
                if (parent != null)
                {
                    parent.ChildList.Add(item);
                }
            }
            m_DisplayItemList.Add(item);
            m_IconNameList[item] = s_IconNames[(int)symbol];
            if (m_DisplayManager != null)
            {
                InitializeItem(item);
                BuildNodes();
            }
            return item;
        }

        /// <summary>
        /// The item of a display name: the item just clicked in the tree, else a level 0 item,
        /// else the first one; null if there is none.
        /// </summary>
        public clsDisplayItem GetBaseItem(string displayname)
        {
            if (m_ClickedItem != null && m_ClickedItem.DisplayName == displayname)
            {
                return m_ClickedItem;
            }
            clsDisplayItem found = null;
            foreach (clsDisplayItem item in m_DisplayItemList)
            {
                if (item.DisplayName == displayname)
                {
                    if (item.NodeLevel == 0)
                    {
                        return item;
                    }
                    if (found == null)
                    {
                        found = item;
                    }
                }
            }
            return found;
        }

        /// <summary>Marks the node of a display as selected, without showing the display.</summary>
        public void SetSelectedDisplay(string displayname)
        {
            if (m_SelectedItem == null || m_SelectedItem.DisplayName != displayname)
            {
                m_SelectedItem = GetBaseItem(displayname);
            }
            SelectNode();
        }

        /// <summary>Marks the nodes of a display that has unapplied changes.</summary>
        public void SetChangeSign(string displayname, bool changeflag)
        {
            m_ChangedDisplayList.Remove(displayname);
            if (changeflag)
            {
                m_ChangedDisplayList.Add(displayname);
            }
            BuildNodes();
        }

        public void InitializeControl(IBaseDisplayManager displaymanager)
        {
            if (m_DisplayManager == null)
            {
                m_DisplayManager = displaymanager;
                foreach (clsDisplayItem item in m_DisplayItemList)
                {
                    InitializeItem(item);
                }
                if (m_DisplayItemList.Count > 0)
                {
                    m_SelectedItem = m_DisplayItemList[0];
                }
                BuildNodes();
            }
        }
        #endregion

        #region Private methods
        private void InitializeItem(clsDisplayItem item)
        {
            item.Initialize(m_DisplayManager);
            m_DisplayManager.AddUIDataItem(enumDataset.RUNTIME, item.VariableName, (uiitem, attribute) => Item_Update(item, uiitem, attribute), enumVarAttribute.Label, enumVarAttribute.Visibility);
        }

        private void Item_Update(clsDisplayItem item, UIDataItem uiitem, enumVarAttribute attribute)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => Item_Update(item, uiitem, attribute)));
                return;
            }
            if (attribute == enumVarAttribute.Label && uiitem.Label != "" && uiitem.Label != item.Caption)
            {
                item.Caption = uiitem.Label;
                if (LabelUpdate != null)
                {
                    LabelUpdate(item, EventArgs.Empty);
                }
            }
            BuildNodes();
        }

        /// <summary>Fills the tree anew from the visible items once the tree is bound.</summary>
        private void BuildNodes()
        {
            if (m_DisplayManager == null)
            {
                return;
            }
            m_Tree.BeginUpdate();
            m_Tree.Nodes.Clear();
            foreach (clsDisplayItem item in m_DisplayItemList)
            {
                if (item.NodeLevel == 0 && item.IsVisible)
                {
                    TreeNode node = AddNode(m_Tree.Nodes, item);
                    foreach (clsDisplayItem child in item.VisibleChildList)
                    {
                        AddNode(node.Nodes, child);
                    }
                }
            }
            m_Tree.ExpandAll();
            m_Tree.EndUpdate();
            SelectNode();
        }

        private TreeNode AddNode(TreeNodeCollection nodes, clsDisplayItem item)
        {
            string name = m_IconNameList[item];
            string selectedkey = m_Tree.ImageList.Images.ContainsKey(name + "DuoToneIcon") ? name + "DuoToneIcon" : name + "Icon";
            TreeNode node = nodes.Add(item.DisplayName, item.Caption + (m_ChangedDisplayList.Contains(item.DisplayName) ? " *" : ""), name + "Icon", selectedkey);
            node.Tag = item;
            return node;
        }

        private void SelectNode()
        {
            m_Tree.SelectedNode = FindNode(m_Tree.Nodes);
        }

        private TreeNode FindNode(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                TreeNode found = node.Tag == m_SelectedItem ? node : FindNode(node.Nodes);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Shows the display of the clicked node through the container; while it does so,
        /// GetBaseItem answers with the clicked item, so a child shows its own page.
        /// </summary>
        private void Tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            clsDisplayItem item = e.Node.Tag as clsDisplayItem;
            FDTBaseContainerControl container = m_DisplayManager as FDTBaseContainerControl;
            if (item != null && container != null && e.Button == MouseButtons.Left)
            {
                m_SelectedItem = item;
                m_ClickedItem = item;
                container.ShowDisplay(item.DisplayName);
                m_ClickedItem = null;
            }
        }
        #endregion
    }
}
