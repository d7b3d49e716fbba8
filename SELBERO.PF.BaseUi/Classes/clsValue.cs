/*
 * Compares one variable's runtime-dataset value with its temp-dataset value. Initialize, on its
 * first call only, registers for the runtime value and visibility and for the temp value.
 * UIDatatItem_Update stores a changed value on the matching side and raises ValueUpdated. Equal
 * reports whether the two sides match, and it treats the pair as equal while the visibility flag
 * is false.
 */
using System;
using SELBERO.BaseUI;
using SELBERO.BaseUI.Classes;

namespace SELBERO.PF.BaseUi.Classes {

	internal class clsValue {

        public readonly string VariableName = "";
        private object m_OfflineValue;
        private object m_OnlineValue;
        /// <summary>
        /// Follows the runtime visibility and starts false, so Equal is true until the variable
        /// becomes visible.
        /// </summary>
        private bool m_Validity;
        private bool m_Initialized;

        public event EventHandler ValueUpdated;
        protected void OnValueUpdated(EventArgs e) {
            if (ValueUpdated != null)
                ValueUpdated(this, e);
        }

        public clsValue(string variablename) {
            VariableName = variablename;
        }

        public void Initialize(IBaseDisplayManager displaymanager) {
            if (!m_Initialized) {
                m_Initialized = true;
                displaymanager.AddUIDataItem(enumDataset.RUNTIME, VariableName, "GLOBAL", UIDatatItem_Update, enumVarAttribute.Value, enumVarAttribute.Visibility);
                displaymanager.AddUIDataItem(enumDataset.TEMP, VariableName, "GLOBAL", UIDatatItem_Update, enumVarAttribute.Value);
            }
        }

        public object OfflineValue {
            get { return m_OfflineValue; }
            set { m_OfflineValue = value; }
        }

        public object OnlineValue {
            get { return m_OnlineValue; }
            set { m_OnlineValue = value; }
        }

        /// <summary>
        /// Example: a runtime value of 5 and a temp value of "5" match because both render as "5";
        /// one null side and one set side differ; two null sides match.
        /// </summary>
        public bool Equal {
            get {
                bool equal = false;
                if (!m_Validity) {
                    equal = true;
                } else {
                    if (m_OfflineValue != null && m_OnlineValue != null) {
                        equal = (m_OfflineValue.ToString() == m_OnlineValue.ToString());
                    } else {
                        if (m_OfflineValue == null && m_OnlineValue == null)
                            equal = true;
                    }
                }
                return equal;
            }
        }

        private void UIDatatItem_Update(UIDataItem item, enumVarAttribute attribute) {
            switch (attribute) {
                case enumVarAttribute.Value: {
                        if (item.Dataset == enumDataset.RUNTIME) {
                            // Runtime values go to m_OfflineValue; every other dataset, here TEMP,
                            // goes to m_OnlineValue.
                            if (m_OfflineValue == null || m_OfflineValue.ToString() != item.Value.ToString()) {
                                m_OfflineValue = item.Value;
                                OnValueUpdated(new EventArgs());
                            }
                        } else {
                            if (m_OnlineValue == null || m_OnlineValue.ToString() != item.Value.ToString()) {
                                m_OnlineValue = item.Value;
                                OnValueUpdated(new EventArgs());
                            }
                        }
                    }
                    break;
                case enumVarAttribute.Visibility: {
                        // A visibility change also raises ValueUpdated, so listeners recount
                        // Equal.
                        if (m_Validity != item.IsVisible) {
                            m_Validity = item.IsVisible;
                            OnValueUpdated(new EventArgs());
                        }
                    }
                    break;
            }
        }

    }
}
