/*
 * Holds the live state of one labelled value shown on a tile: its label, raw value, enumeration
 * texts, unit and visibility, and the display text built from them. Initialize, on its first call
 * only, registers with the display manager for the attributes the value type needs. If a
 * visibility variable is given, it also registers for that variable's runtime value.
 * UIDatatItem_Update receives every change, updates the matching field, rebuilds DisplayValue
 * where the change affects it, and raises ItemUpdated.
 */
using System;
using System.Collections.Generic;
using SELBERO.PF.BaseUi.General;
using SELBERO.BaseUI.Classes;
using SELBERO.BaseUI;
using SELBERO.PF.BaseUi.UI.Container;
using System.Linq;

namespace SELBERO.PF.BaseUi.Classes {

    public class clsTileDescriptionItem {

        public const int CDEFAULTCOLUMNWIDTH = 100;

        private bool m_Initialized;
        public enumDataset Dataset { get; private set; }
        public string VariableName { get; private set; }
        public enumTileItemValueType LabelValueType { get; private set; }
        private bool m_IsValueVisible = true;
        /// <summary>
        /// The item is shown only when the variable's own visibility and the visibility variable's
        /// value both allow it.
        /// </summary>
        public bool IsVisible { get { return m_IsValueVisible && m_Visible; } }
        public string Unit { get; private set; }
        public string DisplayValue { get; private set; } = "";
        public string Value { get; private set; } = "";
        public Dictionary<string, string> EnumItemList { get; private set; } = new Dictionary<string, string>();
        public string Label { get; private set; } = "";
        public bool ShowTitleLabel { get; private set; } = true;
        public int ColumnWidth { get; set; }

        public string VisibleVariableName { get; private set; }

        public int? VisibleValue { get; private set; }

        /// <summary>
        /// Starts true and changes only when the visibility variable reports a value, so an item
        /// without a visibility variable stays visible.
        /// </summary>
        private bool m_Visible = true;

        /// <summary>
        /// With a visiblevar but no visiblevalue, every update of that variable hides the item.
        /// </summary>
        public clsTileDescriptionItem(enumDataset dataset, string variablename, enumTileItemValueType labelvaluetype, bool showtitlelabel = true, int columnwidth = CDEFAULTCOLUMNWIDTH, string visiblevar = null, int? visiblevalue = null) {
            this.Dataset = dataset;
            this.VariableName = variablename;
            this.LabelValueType = labelvaluetype;
            this.ShowTitleLabel = showtitlelabel;
            this.ColumnWidth = columnwidth;
            this.VisibleVariableName = visiblevar;
            this.VisibleValue = visiblevalue;
        }

        public event EventHandler ItemUpdated;
        private void OnItemUpdated() {
            if (ItemUpdated != null)
                ItemUpdated(this, new EventArgs());
        }

        public void Initialize(IBaseDisplayManager displaymanager) {
            if (!m_Initialized) {
                m_Initialized = true;
                List<enumVarAttribute> attributeList =
                    new List<enumVarAttribute> { enumVarAttribute.Label, enumVarAttribute.Value, enumVarAttribute.Visibility };
                // ValueEnum sets bits 1 and 2, so this exact test does not request enum items for
                // a plain Value type.
                if ((LabelValueType & enumTileItemValueType.ValueEnum) == enumTileItemValueType.ValueEnum)
                    attributeList.Add(enumVarAttribute.EnumItems);
                if ((LabelValueType & enumTileItemValueType.Unit) == enumTileItemValueType.Unit)
                    attributeList.Add(enumVarAttribute.Units);
                // Both registrations use the same handler, which tells them apart by variable
                // name.
                displaymanager.AddUIDataItem(this.Dataset, VariableName, "GLOBAL", UIDatatItem_Update, attributeList.ToArray());

                if (!string.IsNullOrEmpty(VisibleVariableName))
                    displaymanager.AddUIDataItem(enumDataset.RUNTIME, VisibleVariableName, "GLOBAL", UIDatatItem_Update, enumVarAttribute.Value);
            }
        }

        /// <summary>
        /// Example: the value "2" with enum items {2: Run} and the unit "rpm" gives "Run rpm"; a
        /// value that is not in the list is shown unchanged.
        /// </summary>
        private void UpdateDisplayValue() {
            DisplayValue = Value;
            // Any shared bit passes this test, so a Value-only type also looks up EnumItemList,
            // which stays empty unless enum items have arrived.
            if ((LabelValueType & enumTileItemValueType.ValueEnum) != 0) {
                if (EnumItemList.ContainsKey(Value))
                    DisplayValue = EnumItemList[Value];
            }
            if ((LabelValueType & enumTileItemValueType.Unit) != 0) {
                DisplayValue = DisplayValue + " " + Unit;
            }
        }

        // Fired by displaymanager
        private void UIDatatItem_Update(UIDataItem item, enumVarAttribute attribute) {
            // VariableName is checked first, so if both names are equal the visibility branch is
            // never reached.
            if (item.VariableName == this.VariableName) {
                switch (attribute) {
                    case enumVarAttribute.Value: {
                            // Values are compared as strings, so an update that renders the same
                            // text raises nothing.
                            if (Value != item.Value.ToString()) {
                                Value = item.Value.ToString();
                                UpdateDisplayValue();
                                OnItemUpdated();
                            }
                        }
                        break;
                    case enumVarAttribute.EnumItems: {
                            EnumItemList.Clear();
                            // Parses "key=text" pairs separated by '|'. Example: "0=Off|1=On=Auto"
                            // gives 0 → "Off" and 1 → "On=Auto", because only the first '=' splits
                            // the pair. A pair without '=' maps its key to an empty text, and a
                            // repeated key keeps the last text.
                            foreach (string enumitem in item.EnumItems.Split('|')) {
                                string[] enumitempair = enumitem.Split('=');
                                string displayvalue = "";
                                for (int index = 1; index < enumitempair.Length; index++)
                                    displayvalue = displayvalue + (index > 1 ? "=" : "") + enumitempair[index];
                                EnumItemList[enumitempair[0]] = displayvalue;
                            }
                            UpdateDisplayValue();
                            // Raised on every enum list update, even when the texts have not
                            // changed.
                            OnItemUpdated();
                        }
                        break;
                    case enumVarAttribute.Visibility: {
                            if (m_IsValueVisible != item.IsVisible) {
                                m_IsValueVisible = item.IsVisible;
                                OnItemUpdated();
                            }
                        }
                        break;
                    case enumVarAttribute.Label: {
                            if (Label != item.Label) {
                                Label = item.Label;
                                OnItemUpdated();
                            }
                        }
                        break;
                    case enumVarAttribute.Units: {
                            if (Unit != item.Unit) {
                                Unit = item.Unit;
                                UpdateDisplayValue();
                                OnItemUpdated();
                            }
                        }
                        break;
                }
            } else if (item.VariableName == this.VisibleVariableName) {
                //Wert im Systemvariablenobjekt ist ein Integer
                int itemvalue = Convert.ToInt32(item.Value);
                // Visible only when VisibleValue is set and equals the integer value;
                // Convert.ToInt32 throws if the value cannot be converted.
                bool visible = this.VisibleValue.HasValue && this.VisibleValue == itemvalue;
                if (m_Visible != visible) {
                    m_Visible = visible;
                    UpdateDisplayValue();
                    OnItemUpdated();
                }
            }
        }

    }
}
