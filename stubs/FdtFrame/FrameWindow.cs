// Stands in for the FDT frame application's window: menus for the DTM, the opened GUI controls and the log.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Jigfdt.Fdt100;

namespace FdtFrameStub
{
	/// <summary>
	/// The frame's main window: the DTM's functions, device, project, documentation and language menus,
	/// one tab page per opened GUI control, modal forms for the GUIs the DTM asks for, and the frame's log.
	/// </summary>
	public class FrameWindow : Form
	{
		#region Fields
		readonly FdtFrame m_Frame;
		readonly ToolStripMenuItem m_DtmMenu = new ToolStripMenuItem("DTM");
		readonly ToolStripMenuItem m_LanguageMenu = new ToolStripMenuItem("Language");
		readonly TabControl m_Tabs = new TabControl { Dock = DockStyle.Fill };
		readonly ListBox m_Log = new ListBox { Dock = DockStyle.Bottom, Height = 140, HorizontalScrollbar = true, IntegralHeight = false };
		/// <summary>The opened GUI controls by invoke id.</summary>
		readonly Dictionary<string, Control> m_Guis = new Dictionary<string, Control>();
		string m_ProjectFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Project");
		int m_GuiCount;
		#endregion

		#region Construction
		public FrameWindow(FdtFrame frame)
		{
			m_Frame = frame;
			Text = "FDT Frame";
			Size = new Size(1260, 960);

			MenuStrip menu = new MenuStrip();
			menu.Items.Add(m_DtmMenu);
			menu.Items.Add(DropDown("Device",
				Item("Connect", () => Run("Connect", m_Frame.Connect)),
				Item("Disconnect", () => Run("Disconnect", m_Frame.Disconnect)),
				Item("Upload", () => Run("Upload", m_Frame.Upload)),
				Item("Download", () => Run("Download", m_Frame.Download)),
				new ToolStripSeparator(),
				Item("Parameters…", () => ShowText("Parameters", Indent(m_Frame.GetParameters()))),
				Item("Node id…", AskNodeId)));
			menu.Items.Add(DropDown("Project",
				Item("Save", () => { Directory.CreateDirectory(m_ProjectFolder); Run("Save " + m_ProjectFolder, () => m_Frame.Save(m_ProjectFolder)); }),
				Item("Load", () => Run("Load " + m_ProjectFolder, () => m_Frame.Load(m_ProjectFolder))),
				Item("Project folder…", ChooseProjectFolder)));
			menu.Items.Add(Item("Documentation", () => ShowText("Documentation", Indent(m_Frame.GetDocumentation(100)))));
			m_LanguageMenu.DropDownItems.Add(Item("English", () => SetLanguage(1033), 1033));
			m_LanguageMenu.DropDownItems.Add(Item("German", () => SetLanguage(1031), 1031));
			((ToolStripMenuItem)m_LanguageMenu.DropDownItems[0]).Checked = true;
			menu.Items.Add(m_LanguageMenu);

			Controls.Add(m_Tabs);
			Controls.Add(m_Log);
			Controls.Add(menu);
			MainMenuStrip = menu;

			m_Frame.Logged += Frame_Logged;
			m_Frame.DialogControlRequested += Frame_DialogControlRequested;
			m_Frame.CloseControlRequested += Frame_CloseControlRequested;
			if (m_Frame.DialogHandler == null)
			{
				m_Frame.DialogHandler = ShowMessage;
			}
		}
		#endregion

		#region Functions and GUI controls
		/// <summary>Opens the function's GUI control in a tab page (or selects its open page) or runs the action; returns the invoke id of the GUI.</summary>
		public string OpenFunction(int functionId)
		{
			if (m_Frame.GetGuiProgId(functionId) == null)
			{
				Run("InvokeFunction " + functionId, () => m_Frame.InvokeFunction(functionId));
				return null;
			}
			foreach (TabPage open in m_Tabs.TabPages)
			{
				if ((int)open.Tag == functionId)
				{
					m_Tabs.SelectedTab = open;
					return open.Name;
				}
			}
			Control gui = CreateGui(functionId);
			string invokeId = "Gui" + (++m_GuiCount);
			TabPage page = new TabPage(FunctionName(functionId)) { Name = invokeId, Tag = functionId, AutoScroll = true };
			gui.Dock = DockStyle.Fill;
			page.Controls.Add(gui);
			m_Tabs.TabPages.Add(page);
			m_Tabs.SelectedTab = page;
			InitGui(gui, functionId, invokeId);
			return invokeId;
		}

		/// <summary>Closes the GUI control of the invoke id (its tab page or its modal form).</summary>
		public bool CloseControl(string invokeId)
		{
			Control gui;
			if (!m_Guis.TryGetValue(invokeId, out gui))
			{
				return false;
			}
			TabPage page = gui.Parent as TabPage;
			if (page == null)
			{
				gui.FindForm().Close();
				return true;
			}
			ReleaseGui(invokeId);
			m_Tabs.TabPages.Remove(page);
			page.Dispose();
			return true;
		}

		/// <summary>Shows the function's GUI control in a modal form sized to the control.</summary>
		void ShowDialogControl(int functionId)
		{
			Control gui = CreateGui(functionId);
			string invokeId = "Gui" + (++m_GuiCount);
			using (Form dialog = new Form { Text = FunctionName(functionId), StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false })
			{
				dialog.ClientSize = gui.Size;
				gui.Dock = DockStyle.Fill;
				dialog.Controls.Add(gui);
				InitGui(gui, functionId, invokeId);
				dialog.ShowDialog(this);
				ReleaseGui(invokeId);
			}
		}

		/// <summary>Creates the function's GUI control by its ProgId.</summary>
		Control CreateGui(int functionId)
		{
			return (Control)m_Frame.CreateControl(m_Frame.GetGuiProgId(functionId));
		}

		/// <summary>Hands the hosted GUI control the DTM.</summary>
		void InitGui(Control gui, int functionId, string invokeId)
		{
			m_Guis[invokeId] = gui;
			bool ok = ((IDtmActiveXControl)gui).Init(invokeId, FdtFrame.FunctionCall(functionId), (IDtm)m_Frame.Dtm);
			m_Frame.AddLog("Init " + gui.GetType().Name + " (" + invokeId + "): " + ok);
		}

		void ReleaseGui(string invokeId)
		{
			Control gui = m_Guis[invokeId];
			m_Guis.Remove(invokeId);
			m_Frame.AddLog("PrepareToRelease (" + invokeId + "): " + ((IDtmActiveXControl)gui).PrepareToRelease());
			gui.Dispose();
		}

		string FunctionName(int functionId)
		{
			foreach (var function in m_Frame.GetFunctions())
			{
				if (function.Id == functionId)
				{
					return function.Name;
				}
			}
			return "Function " + functionId;
		}

		/// <summary>The DTM menu: one item per visible function, then Close for the selected tab page.</summary>
		void BuildDtmMenu()
		{
			m_DtmMenu.DropDownItems.Clear();
			foreach (var function in m_Frame.GetFunctions())
			{
				int id = function.Id;
				m_DtmMenu.DropDownItems.Add(Item(function.Name, () => OpenFunction(id)));
			}
			m_DtmMenu.DropDownItems.Add(new ToolStripSeparator());
			m_DtmMenu.DropDownItems.Add(Item("Close", () =>
			{
				if (m_Tabs.SelectedTab != null)
				{
					CloseControl(m_Tabs.SelectedTab.Name);
				}
			}));
		}
		#endregion

		#region Frame events
		void Frame_Logged(string line)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new Action<string>(Frame_Logged), line);
				return;
			}
			m_Log.Items.Add(line);
			m_Log.TopIndex = m_Log.Items.Count - 1;
		}

		/// <summary>Shows the modal GUI after the DTM's call has returned.</summary>
		bool Frame_DialogControlRequested(string functionCall)
		{
			int functionId = FdtFrame.GetFunctionId(functionCall);
			BeginInvoke(new Action(() => Guarded(() => ShowDialogControl(functionId))));
			return true;
		}

		bool Frame_CloseControlRequested(string invokeId)
		{
			if (!m_Guis.ContainsKey(invokeId))
			{
				return false;
			}
			BeginInvoke(new Action(() => CloseControl(invokeId)));
			return true;
		}

		string ShowMessage(string type, string buttons, string text)
		{
			if (InvokeRequired)
			{
				return (string)Invoke(new Func<string, string, string, string>(ShowMessage), type, buttons, text);
			}
			MessageBoxIcon icon = type == "error" ? MessageBoxIcon.Error : type == "question" ? MessageBoxIcon.Question : MessageBoxIcon.Information;
			if (buttons == "yesNo")
			{
				return MessageBox.Show(this, text, Text, MessageBoxButtons.YesNo, icon) == DialogResult.Yes ? "yes" : "no";
			}
			MessageBox.Show(this, text, Text, MessageBoxButtons.OK, icon);
			return "ok";
		}
		#endregion

		#region Menu actions
		/// <summary>Sets the DTM's language, checks its menu item and relabels the DTM menu.</summary>
		public void SetLanguage(int lcid)
		{
			Run("SetLanguage " + lcid, () => m_Frame.SetLanguage(lcid));
			foreach (ToolStripMenuItem item in m_LanguageMenu.DropDownItems)
			{
				item.Checked = (int)item.Tag == lcid;
			}
			BuildDtmMenu();
		}

		/// <summary>Runs a frame action and logs its result or its exception.</summary>
		public void Run(string name, Func<bool> action)
		{
			Guarded(() => m_Frame.AddLog(name + ": " + action()));
		}

		void AskNodeId()
		{
			using (Form ask = new Form { Text = "Node id", ClientSize = new Size(240, 70), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent })
			{
				TextBox value = new TextBox { Text = m_Frame.GetNodeId(), Bounds = new Rectangle(10, 10, 220, 20) };
				Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(70, 40, 75, 23) };
				Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(155, 40, 75, 23) };
				ask.Controls.AddRange(new Control[] { value, ok, cancel });
				ask.AcceptButton = ok;
				ask.CancelButton = cancel;
				if (ask.ShowDialog(this) == DialogResult.OK)
				{
					Run("SetNodeId " + value.Text, () => m_Frame.SetNodeId(value.Text));
				}
			}
		}

		void ChooseProjectFolder()
		{
			using (FolderBrowserDialog browser = new FolderBrowserDialog { SelectedPath = m_ProjectFolder })
			{
				if (browser.ShowDialog(this) == DialogResult.OK)
				{
					m_ProjectFolder = browser.SelectedPath;
					m_Frame.AddLog("Project folder: " + m_ProjectFolder);
				}
			}
		}

		void ShowText(string title, string text)
		{
			Form window = new Form { Text = title, Size = new Size(700, 600), Owner = this };
			TextBox box = new TextBox
			{
				Text = text.Replace("\r\n", "\n").Replace("\n", Environment.NewLine),
				Multiline = true,
				ReadOnly = true,
				WordWrap = false,
				ScrollBars = ScrollBars.Both,
				Dock = DockStyle.Fill,
				Font = new Font(FontFamily.GenericMonospace, 9f)
			};
			window.Controls.Add(box);
			window.Show();
			box.Select(0, 0);
		}
		#endregion

		#region Window
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Guarded(BuildDtmMenu);
		}

		/// <summary>Closes the GUI controls, asks the DTM to release its communication and waits briefly for its answer.</summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			foreach (string invokeId in new List<string>(m_Guis.Keys))
			{
				Guarded(() => CloseControl(invokeId));
			}
			if (m_Frame.Dtm != null)
			{
				Run("PrepareToReleaseCommunication", m_Frame.Release);
				DateTime end = DateTime.Now.AddSeconds(2);
				while (!m_Frame.Released && DateTime.Now < end)
				{
					Application.DoEvents();
					Thread.Sleep(20);
				}
			}
		}
		#endregion

		#region Helpers
		void Guarded(Action action)
		{
			try
			{
				action();
			}
			catch (Exception ex)
			{
				m_Frame.AddLog("Exception: " + ex);
			}
		}

		static ToolStripMenuItem DropDown(string text, params ToolStripItem[] items)
		{
			ToolStripMenuItem menu = new ToolStripMenuItem(text);
			menu.DropDownItems.AddRange(items);
			return menu;
		}

		ToolStripMenuItem Item(string text, Action click, object tag = null)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(text) { Tag = tag };
			item.Click += (s, e) => Guarded(click);
			return item;
		}

		/// <summary>XML indented for reading; other text as it is.</summary>
		static string Indent(string xml)
		{
			return string.IsNullOrEmpty(xml) || xml.TrimStart()[0] != '<' ? xml ?? "" : XDocument.Parse(xml).ToString();
		}
		#endregion
	}
}
