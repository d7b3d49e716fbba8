/*
 * Shows a header strip with two labels bound to cache variables, the device family and the device
 * name. Both variable names must be set before InitializeControl, which registers Variable_Update
 * with the display manager for each non-empty name. Updates may arrive on any thread and are moved
 * to the UI thread before a label changes. An empty variable name leaves its label blank.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SELBERO.BaseUI;
using SELBERO.BaseUI.Classes;

namespace SELBERO.PF.BaseUi.UI.Controls
{
    /// <summary>
    /// The 30 px strip above a single page: the device family (the value of VariableDeviceFamily,
    /// or its label when it has no value) followed by the device name (the value of
    /// VariableDeviceName).
    /// </summary>
    [ComVisible(false)]
    public class ctrlHeaderControl : ctrlUIBase, IBaseVariableManager
    {
        #region Members
        private readonly Label m_DeviceFamily = new Label();
        private readonly Label m_DeviceName = new Label();
        #endregion

        public ctrlHeaderControl()
        {
            VariableDeviceFamily = "";
            VariableDeviceName = "";
            Size = new Size(600, 30);
            Padding = new Padding(10, 0, 0, 0);
            m_DeviceFamily.Font = new Font("Arial", 9.75F, FontStyle.Bold);
            // Both labels dock Left, and the control added last is docked first, so m_DeviceFamily
            // takes the leftmost slot and the device name follows it.
            foreach (Label label in new[] { m_DeviceName, m_DeviceFamily })
            {
                label.AutoSize = true;
                label.Dock = DockStyle.Left;
                label.Padding = new Padding(0, 7, 10, 0);
                label.BackColor = Color.Transparent;
                Controls.Add(label);
            }
        }

        #region Properties
        public string VariableDeviceFamily { get; set; }

        public string VariableDeviceName { get; set; }
        #endregion

        public void InitializeControl(IBaseDisplayManager displaymanager)
        {
            if (VariableDeviceFamily != "")
            {
                // The family is registered for both Value and Label, so either attribute refreshes
                // it.
                displaymanager.AddUIDataItem(enumDataset.Cache, VariableDeviceFamily, Variable_Update, enumVarAttribute.Value, enumVarAttribute.Label);
            }
            if (VariableDeviceName != "")
            {
                displaymanager.AddUIDataItem(enumDataset.Cache, VariableDeviceName, Variable_Update, enumVarAttribute.Value);
            }
        }

        private void Variable_Update(UIDataItem item, enumVarAttribute attribute)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new SELBERO.BaseUI.General.Action<UIDataItem, enumVarAttribute>(Variable_Update), item, attribute);
                return;
            }
            string value = item.Value.ToString();
            // Updates are told apart only by variable name; any item that is not the device name
            // is treated as the family.
            if (item.VariableName == VariableDeviceName)
            {
                m_DeviceName.Text = value;
            }
            else
            {
                // Example: a family value "" with label "Sensor" shows "Sensor", while a value "X"
                // shows "X".
                m_DeviceFamily.Text = value != "" ? value : item.Label;
            }
        }
    }
}
