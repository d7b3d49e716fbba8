/*
 * Builds one labelled input row bound to a display manager variable. Setting VariableControlType
 * replaces the editor (text box, combo box, label or link label) and carries the last shown value
 * over. OnInitialised binds the row: the combo box gets the row's variable and binds itself, and
 * UIDataItem_Update is registered for value, label, visibility and units. Updates refresh the
 * editor, caption, read-only state or unit, while text box edits go back through Commit only when
 * the text differs from the last shown value. OnLayout packs the label, editor, unit and status
 * marker across the width.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SELBERO.BaseUI;
using SELBERO.BaseUI.Classes;
using SELBERO.BaseUI.GenericControl;

namespace SELBERO.PF.BaseUi.UI.Display
{
	/// <summary>
	/// One row bound to a DTM variable: its label, an editor chosen by VariableControlType, its
	/// unit and a marker for an unapplied edit. Edits are written by WriteValueMode when the user
	/// leaves a text field or presses Enter, or chooses an item; GetValue and SetValue read and
	/// fill the editor without writing.
	/// </summary>
	[ComVisible(false)]
	public class ctrlVariableControl : BaseVariableControl, IBaseVariable
	{
		/// <summary>
		/// Pixels reserved at the right edge for the "*" marker while the status is shown.
		/// </summary>
		const int CSTATUSWIDTH = 12;

		#region Members
		readonly Label m_Label = new Label();
		readonly Label m_Units = new Label();
		readonly Label m_Status = new Label();
		Control m_Editor;
		/// <summary>
		/// Holds the design text captured at initialisation and used as the caption template for
		/// BaseControlTools.Caption.
		/// </summary>
		string m_Text = "";
		string m_Unit = "";
		string m_UnitsValue = "";
		/// <summary>
		/// Holds the last shown value, which starts as "" and is kept non-null by ShowValue so
		/// Commit and the link handler can call ToString on it.
		/// </summary>
		object m_Value = "";
		/// <summary>
		/// Kept apart from the editor so that a text box created after a Visibility update still
		/// gets the read-only state.
		/// </summary>
		bool m_ReadOnly;
		bool m_LabelVisible = true;
		bool m_UnitsVisible;
		int m_LabelWidth = 150;
		int m_UnitsWidth = 40;
		/// <summary>
		/// 32767 matches the TextBox default MaxLength.
		/// </summary>
		int m_MaxLength = 32767;
		ComboBoxStyle m_DropDownStyle = ComboBoxStyle.DropDownList;
		EnumBaseLabelType m_LabelType;
		enumStatusVisibilty m_StatusVisible;
		enumVariableControlType m_VariableControlType;
		#endregion

		public ctrlVariableControl()
		{
			VariableName = "";
			LabelVariableName = "";
			WriteVariableName = "";
			ValidationVariableName = "";
			ComboBoxValidationVariableName = "";
			Dataset = enumDataset.Cache;
			ShowToBeWrittenState = true;
			m_Label.TextAlign = ContentAlignment.MiddleLeft;
			m_Label.UseMnemonic = false;
			m_Units.TextAlign = ContentAlignment.MiddleLeft;
			m_Units.Visible = false;
			m_Status.ForeColor = Color.Red;
			Controls.AddRange(new Control[] { m_Label, m_Units, m_Status });
			// This is set last, after the labels are added, so the first editor is created with
			// every field already set. Setting it again later replaces the editor.
			VariableControlType = enumVariableControlType.TextBox;
		}

		#region Properties
		public string VariableName { get; set; }
		/// <summary>The variable whose label is shown instead of VariableName's.</summary>
		public string LabelVariableName { get; set; }
		public string WriteVariableName { get; set; }
		public string ValidationVariableName { get; set; }
		public string ComboBoxValidationVariableName { get; set; }
		public enumDataset Dataset { get; set; }
		public enumWriteValueMode WriteValueMode { get; set; }
		public enumSDKShowEnumItems ShowEnumItems { get; set; }
		/// <summary>Marks an unapplied edit when the status is shown.</summary>
		public bool ShowToBeWrittenState { get; set; }

		public enumVariableControlType VariableControlType
		{
			get { return m_VariableControlType; }
			set { m_VariableControlType = value; CreateEditor(); }
		}

		/// <summary>The status marker is shown for Visible and VisibleNotSupported only.</summary>
		public enumStatusVisibilty StatusVisible
		{
			get { return m_StatusVisible; }
			// Layout is redone because showing the status column narrows the space left for the
			// editor.
			set { m_StatusVisible = value; m_Status.Visible = StatusShown; PerformLayout(); }
		}

		public bool LabelVisible
		{
			get { return m_LabelVisible; }
			set { m_LabelVisible = value; m_Label.Visible = value; PerformLayout(); }
		}

		public int LabelWidth
		{
			get { return m_LabelWidth; }
			set { m_LabelWidth = value; PerformLayout(); }
		}

		public ContentAlignment LabelTextAlign
		{
			get { return m_Label.TextAlign; }
			set { m_Label.TextAlign = value; }
		}

		public Color LabelBackColor
		{
			get { return m_Label.BackColor; }
			set { m_Label.BackColor = value; }
		}

		/// <summary>LBT_BOLD_TEXT_WITH_HELP shows the label bold.</summary>
		public EnumBaseLabelType LabelType
		{
			get { return m_LabelType; }
			set { m_LabelType = value; ApplyLabelFont(); }
		}

		public EnumEllipsisMode LabelEllipsisMode
		{
			get { return m_Label.AutoEllipsis ? EnumEllipsisMode.StartWithoutFixedLabelEnd : EnumEllipsisMode.None; }
			set { m_Label.AutoEllipsis = value != EnumEllipsisMode.None; }
		}

		public bool UnitsVisible
		{
			get { return m_UnitsVisible; }
			set { m_UnitsVisible = value; m_Units.Visible = value; PerformLayout(); }
		}

		public int UnitsWidth
		{
			get { return m_UnitsWidth; }
			set { m_UnitsWidth = value; PerformLayout(); }
		}

		/// <summary>Shown instead of the variable's unit unless it is a "#..#" or "Units" placeholder.</summary>
		public string UnitsValue
		{
			get { return m_UnitsValue; }
			// A null value is stored as "", so ShowUnits can call StartsWith safely.
			set { m_UnitsValue = value ?? ""; ShowUnits(); }
		}

		public int MaxLength
		{
			get { return m_MaxLength; }
			set
			{
				m_MaxLength = value;
				if (m_Editor is TextBox)
				{
					((TextBox)m_Editor).MaxLength = value;
				}
			}
		}

		public ComboBoxStyle DropDownStyle
		{
			get { return m_DropDownStyle; }
			set
			{
				m_DropDownStyle = value;
				if (m_Editor is ComboBox)
				{
					((ComboBox)m_Editor).DropDownStyle = value;
				}
			}
		}

		bool StatusShown
		{
			get { return m_StatusVisible == enumStatusVisibilty.Visible || m_StatusVisible == enumStatusVisibilty.VisibleNotSupported; }
		}
		#endregion

		#region Binding
		protected override void OnInitialised()
		{
			base.OnInitialised();
			m_Text = Text;
			// The caption is set before the name check, so an unbound row still shows its text.
			m_Label.Text = BaseControlTools.Caption(DisplayManager, m_Text, null);
			if (VariableName == "")
			{
				return;
			}
			BaseComboBox combo = m_Editor as BaseComboBox;
			if (combo != null)
			{
				combo.VariableName = VariableName;
				combo.Dataset = Dataset;
				combo.WriteValueMode = WriteValueMode;
				// The combo box gets the same variable, dataset and write mode and binds itself
				// with this display manager.
				combo.InitializeControl(DisplayManager);
			}
			DisplayManager.AddUIDataItem(Dataset, VariableName, UIDataItem_Update, enumVarAttribute.Value, enumVarAttribute.Label, enumVarAttribute.Visibility, enumVarAttribute.Units);
			if (LabelVariableName != "")
			{
				// A second registration for the label only; UIDataItem_Update tells the two apart
				// by variable name.
				DisplayManager.AddUIDataItem(Dataset, LabelVariableName, UIDataItem_Update, enumVarAttribute.Label);
			}
		}

		void UIDataItem_Update(UIDataItem item, enumVarAttribute attribute)
		{
			// When Marshal reports true, the call ends here so the update is not also applied on
			// the calling thread.
			if (BaseControlTools.Marshal(this, UIDataItem_Update, item, attribute))
			{
				return;
			}
			switch (attribute)
			{
				case enumVarAttribute.Value:
					ShowValue(item.Value);
					// The marker follows the manager's edited flag for VariableName at each value
					// update and stays empty when ShowToBeWrittenState is false.
					m_Status.Text = ShowToBeWrittenState && DisplayManager.IsEdited(VariableName) ? "*" : "";
					break;
				case enumVarAttribute.Label:
					// When a LabelVariableName is set, label updates for VariableName itself are
					// ignored, so the caption follows only the label variable.
					if (item.VariableName == (LabelVariableName != "" ? LabelVariableName : VariableName))
					{
						m_Label.Text = BaseControlTools.Caption(DisplayManager, m_Text, item);
					}
					break;
				case enumVarAttribute.Visibility:
					Visible = item.IsVisible;
					// A READONLY dataset forces read-only whatever the item says. Only a text box
					// takes the flag.
					m_ReadOnly = item.IsReadOnly || Dataset == enumDataset.READONLY;
					if (m_Editor is TextBox)
					{
						((TextBox)m_Editor).ReadOnly = m_ReadOnly;
					}
					break;
				case enumVarAttribute.Units:
					m_Unit = item.Unit;
					ShowUnits();
					break;
			}
		}
		#endregion

		#region Editor
		void CreateEditor()
		{
			if (m_Editor != null)
			{
				// The old editor is removed and disposed, so Controls never holds two editors.
				Controls.Remove(m_Editor);
				m_Editor.Dispose();
			}
			switch (m_VariableControlType)
			{
				case enumVariableControlType.ComboBox:
				case enumVariableControlType.SelectionList:
					m_Editor = new BaseComboBox { DropDownStyle = m_DropDownStyle };
					break;
				case enumVariableControlType.Label:
				case enumVariableControlType.enText:
					m_Editor = new Label { TextAlign = ContentAlignment.MiddleLeft, UseMnemonic = false };
					break;
				case enumVariableControlType.SDKWeblink:
				case enumVariableControlType.LinkLabel:
					LinkLabel link = new LinkLabel { TextAlign = ContentAlignment.MiddleLeft, UseMnemonic = false };
					link.LinkClicked += Link_LinkClicked;
					m_Editor = link;
					break;
				default:
					// Every type not listed above gets a text box, including the numeric types
					// that TextBox_KeyPress filters.
					TextBox box = new TextBox { MaxLength = m_MaxLength, ReadOnly = m_ReadOnly };
					box.KeyDown += TextBox_KeyDown;
					box.KeyPress += TextBox_KeyPress;
					box.Validated += TextBox_Validated;
					m_Editor = box;
					break;
			}
			Controls.Add(m_Editor);
			// Reapplies the previous value, so switching the editor type keeps what was shown.
			ShowValue(m_Value);
			PerformLayout();
		}

		/// <summary>Shows a value in the editor without writing it.</summary>
		void ShowValue(object value)
		{
			m_Value = value ?? "";
			BaseComboBox combo = m_Editor as BaseComboBox;
			if (combo != null)
			{
				combo.ShowValue(m_Value);
			}
			else
			{
				m_Editor.Text = m_Value.ToString();
			}
		}

		void ShowUnits()
		{
			// Example: a UnitsValue of "", "#u#" or "Units" shows the variable's unit m_Unit,
			// while "mm" shows "mm".
			bool placeholder = m_UnitsValue == "" || m_UnitsValue.StartsWith("#") || m_UnitsValue == "Units";
			m_Units.Text = placeholder ? m_Unit : m_UnitsValue;
		}

		void ApplyLabelFont()
		{
			// A null font makes the label inherit the row's font again. Because OnFontChanged
			// calls this method, the bold font follows font changes.
			m_Label.Font = m_LabelType == EnumBaseLabelType.LBT_BOLD_TEXT_WITH_HELP ? new Font(Font, FontStyle.Bold) : null;
		}

		/// <summary>Writes the text field's edit by WriteValueMode.</summary>
		void Commit()
		{
			TextBox box = (TextBox)m_Editor;
			// Nothing is written for a read-only box, for unchanged text, before the display
			// manager exists, or for an unbound row. The comparison is made as text against
			// m_Value.
			if (!box.ReadOnly && box.Text != m_Value.ToString() && DisplayManager != null && VariableName != "")
			{
				BaseControlTools.Write(DisplayManager, WriteValueMode, Dataset, VariableName, box.Text);
			}
		}

		void TextBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				Commit();
			}
		}

		void TextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			bool numeric = m_VariableControlType == enumVariableControlType.NumericInput || m_VariableControlType == enumVariableControlType.NumericUpDown;
			// Only numeric types filter keys: control keys, digits and '-', '.', ',' pass, and any
			// other character is dropped. Example: '5' passes, 'a' is dropped.
			e.Handled = numeric && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && "-.,".IndexOf(e.KeyChar) < 0;
		}

		void TextBox_Validated(object sender, EventArgs e)
		{
			Commit();
		}

		void Link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// The shown value is started as a process target, and any failure is swallowed, so
				// a bad link does nothing.
				Process.Start(m_Value.ToString());
			}
			catch (Exception)
			{
			}
		}
		#endregion

		#region Buffer
		/// <summary>The value the editor shows or the user has entered.</summary>
		public void GetValue(ref object value)
		{
			BaseComboBox combo = m_Editor as BaseComboBox;
			// A combo box answers with its Value and other editors with their text, so a text box
			// returns an unwritten edit as a string.
			value = combo != null ? combo.Value : m_Editor.Text;
		}

		/// <summary>Shows a value without writing it.</summary>
		public void SetValue(object value)
		{
			ShowValue(value);
		}
		#endregion

		#region Layout
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			// Setting Text replaces the caption, including one taken from a variable label, until
			// the next label update.
			m_Label.Text = Text;
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			ApplyLabelFont();
		}

		/// <summary>Label at the left, then the editor, the unit and the status marker.</summary>
		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			// Example: width 400, label 150, units 40 and status shown place the status at 388,
			// the units at 348, and the editor at 150 with width 348 - 150 - 2 = 196.
			int left = m_LabelVisible ? m_LabelWidth : 0;
			int right = Width;
			if (StatusShown)
			{
				right -= CSTATUSWIDTH;
				m_Status.SetBounds(right, 0, CSTATUSWIDTH, Height);
			}
			if (m_UnitsVisible)
			{
				right -= m_UnitsWidth;
				m_Units.SetBounds(right, 0, m_UnitsWidth, Height);
			}
			m_Label.SetBounds(0, 0, left, Height);
			if (m_Editor != null)
			{
				// Label editors span the full row height, while other editors keep their own
				// height and are centred vertically.
				int height = m_Editor is Label ? Height : m_Editor.Height;
				// Math.Max keeps the width from going negative when the row is narrower than the
				// label plus the right columns.
				m_Editor.SetBounds(left, (Height - height) / 2, Math.Max(0, right - left - 2), height);
			}
		}
		#endregion
	}
}
