/*
 * Builds the header of the navigation tree column: a bold, ellipsis-trimmed label shows the device
 * name read from a cache variable, and a borderless toggle button switches between a reduced and a
 * full state. VariableName must be set before InitializeControl registers the update callback, and
 * updates are moved to the UI thread. Each click inverts m_Reduced, hides or shows the name, swaps
 * the icon and raises ReduceTree or ExpandTree so the owner can resize the column. The control
 * never changes its own width.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SELBERO.BaseUI;
using SELBERO.BaseUI.Classes;
using SELBERO.PF.BaseUi.Properties;

namespace SELBERO.PF.BaseUi.UI.Controls
{
    /// <summary>
    /// The header above the tree: the device name (the value of VariableName) and a button that
    /// narrows the tree column (ReduceTree) or widens it again (ExpandTree).
    /// </summary>
    [ComVisible(false)]
    public class ctrlTreeHeader : ctrlUIBase, IBaseVariableManager
    {
        #region Members
        private readonly Label m_DeviceName = new Label();
        private readonly Button m_Toggle = new Button();
        /// <summary>
        /// Starts false, matching the ReduceTree icon set in the constructor, so the icon always
        /// shows what the next click will do.
        /// </summary>
        private bool m_Reduced;
        #endregion

        public ctrlTreeHeader()
        {
            VariableName = "";
            Size = new Size(233, 70);
            m_DeviceName.Location = new Point(10, 10);
            // Positions come from the 233 px default width: the label gets 183 px, and the button
            // sits at x 197 and y 19, centred in the 70 px height with a 4 px right margin. The
            // anchors keep these gaps when the owner resizes the header.
            m_DeviceName.Size = new Size(Width - 50, 50);
            m_DeviceName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_DeviceName.TextAlign = ContentAlignment.MiddleLeft;
            m_DeviceName.AutoEllipsis = true;
            m_DeviceName.Font = new Font("Arial", 11F, FontStyle.Bold);
            m_Toggle.Size = new Size(32, 32);
            m_Toggle.Location = new Point(Width - 36, 19);
            m_Toggle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_Toggle.FlatStyle = FlatStyle.Flat;
            m_Toggle.FlatAppearance.BorderSize = 0;
            m_Toggle.BackColor = Color.Transparent;
            m_Toggle.Image = Resources.ReduceTree;
            m_Toggle.TabStop = false;
            m_Toggle.Click += Toggle_Click;
            Controls.Add(m_DeviceName);
            Controls.Add(m_Toggle);
        }

        #region Properties and events
        /// <summary>The variable whose value is the device name.</summary>
        public string VariableName { get; set; }

        public event EventHandler ExpandTree;
        public event EventHandler ReduceTree;
        #endregion

        public void InitializeControl(IBaseDisplayManager displaymanager)
        {
            // An empty VariableName registers nothing, so the label stays blank.
            if (VariableName != "")
            {
                displaymanager.AddUIDataItem(enumDataset.Cache, VariableName, Variable_Update, enumVarAttribute.Value);
            }
        }

        private void Variable_Update(UIDataItem item, enumVarAttribute attribute)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new SELBERO.BaseUI.General.Action<UIDataItem, enumVarAttribute>(Variable_Update), item, attribute);
                return;
            }
            m_DeviceName.Text = item.Value.ToString();
        }

        private void Toggle_Click(object sender, EventArgs e)
        {
            // Hiding the name in the reduced state keeps the narrowed column showing only the
            // button.
            m_Reduced = !m_Reduced;
            m_DeviceName.Visible = !m_Reduced;
            m_Toggle.Image = m_Reduced ? Resources.ExpandTree : Resources.ReduceTree;
            // The event is chosen after the flip, so the first click raises ReduceTree and the
            // second raises ExpandTree. Copying the handler to a local keeps the null check and
            // the call on the same delegate.
            EventHandler handler = m_Reduced ? ReduceTree : ExpandTree;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
