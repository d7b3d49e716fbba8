/*
 * Counts how many variables in a named group differ between their two values. The constructor
 * builds one clsValue per name and subscribes to its updates, and Initialize registers each value
 * with the display manager on its first call only. Every value update recounts the Equal flag of
 * all values, and DifferentValueCountChanged is raised only when that count changes.
 */
using System;
using System.Collections.Generic;
using SELBERO.PF.BaseUi.UI.Container;
using SELBERO.BaseUI;
using SELBERO.BaseUI.Classes;

namespace SELBERO.PF.BaseUi.Classes {

	internal class clsDeviceValueStateList {

        public readonly string DisplayName = "";
        private List<clsValue> m_VariableList;
        private int m_DifferentValueCount;
        private bool m_Initialized;

        public event EventHandler DifferentValueCountChanged;
        protected void OnDifferentValueCountChanged(EventArgs e) {
            if (DifferentValueCountChanged != null)
                DifferentValueCountChanged(this, e);
        }

        public clsDeviceValueStateList(string displayname, params string[] variables) {
            DisplayName = displayname;
            m_VariableList = new List<clsValue>();
            foreach (string name in variables) {
                var value = new clsValue(name);
                value.ValueUpdated += Value_ValueUpdated;
                m_VariableList.Add(value);
            }
        }

        public void Initialize(IBaseDisplayManager displaymanager) {
            if (!m_Initialized) {
                // The flag is set before the loop, so a repeated call never registers the values
                // twice.
                m_Initialized = true;
                foreach (clsValue value in m_VariableList) {
                    value.Initialize(displaymanager);
                }
            }
        }

        public int DifferentValueCount {
            get { return m_DifferentValueCount; }
        }

        private void Value_ValueUpdated(object sender, EventArgs e) {
            int differentvalue = 0;
            foreach (clsValue value in m_VariableList) {
                if (!value.Equal) {
                    differentvalue++;
                }
            }
            // Example: if the count was one and an update leaves two of three values unequal, the
            // count becomes two and one event is raised; a recount that gives the same number
            // raises nothing.
            if (m_DifferentValueCount != differentvalue) {
                m_DifferentValueCount = differentvalue;
                OnDifferentValueCountChanged(new EventArgs());
            }
        }
	}
}
