/*
 * Variable control tied to fixed VAR enum names; the constructor sets the write and validation
 * variables, and read-only shadowing properties keep them from being edited.
 */
using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.BaseUi.UI;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.MWD25M.Dtm;
using System.ComponentModel;
using System.Windows.Forms;

namespace SELBERO.PF.MWD25M.UI.Controls {
    internal class ctrlDTMVariableControl : ctrlVariableControl
    {
        public ctrlDTMVariableControl()
        {
            // The names come from the VAR enum member names through ToString.
            base.WriteVariableName = VAR.VarWriteValue.ToString();
            base.ValidationVariableName = VAR.VarValidateVariable.ToString();
            this.ShowToBeWrittenState = false;
            this.StatusVisible = enumStatusVisibilty.ShowOnlyWhenError;
        }

        /// <summary>
        /// Hidden from the property grid and not serialized, so designer code cannot overwrite the
        /// constructor's values.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ValidationVariableName {
            get
            {
                return base.ValidationVariableName;
            }
        }

        /// <summary>
        /// Hides the base property by name only, so code typed as ctrlVariableControl still reaches
        /// the base member.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string WriteVariableName
        {
            get
            {
                return base.WriteVariableName;
            }
        }
    }
}
