using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SELBERO.PF.BaseUi.Classes;
using SELBERO.PF.BaseUi.Classes.Events;
using SELBERO.PF.BaseUi.UI.Controls;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.BaseUi.General;
using SELBERO.BaseUI;
using SELBERO.BaseUI.Container;
using SELBERO.BaseUI.GenericControl;
using System.Resources;
using System.Runtime.InteropServices;

namespace SELBERO.PF.BaseUi.UI.Container
{
    /// <summary>
    /// The container relies on inherited members such as WriteValues, CloseUI,
    /// DiscardUnsavedChanges, ShowHelp, AddStatusBar, OnShowDisplay, Connected and
    /// CurrentLanguageId; this class only arranges when they are called.
    /// </summary>
    [ComVisible(true)]
    public class ctrlBaseContainerWithTree : FDTBaseContainerControl
    {
        #region ActiveX Registration Handling

        /// <summary>
        /// Runs during COM registration of the assembly, with the type being registered, and writes
        /// the extra subkeys a control host reads under that type's CLSID key.
        /// </summary>
        [ComRegisterFunction()]
        private static void ComRegister(Type t)
        {
            // The "B" format puts the GUID in braces, the form used for CLSID key names.
            string keyPath = @"CLSID\" + t.GUID.ToString("B");
            // The CLSID key must already exist when this runs. The code only adds subkeys under it
            // and never creates it.
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(keyPath, true))
            {
                // An empty "Control" subkey lists the class as an ActiveX control for COM
                // containers.
                key.CreateSubKey("Control").Close();

                // MiscStatus gets the fixed string shown as its default value.
                using (Microsoft.Win32.RegistryKey miscStatusKey = key.CreateSubKey("MiscStatus"))
                    miscStatusKey.SetValue("", "131457");
                using (Microsoft.Win32.RegistryKey typelibKey = key.CreateSubKey("TypeLib"))
                {
                    // The assembly must carry a GuidAttribute. Without one, GetCustomAttribute
                    // returns null and reading Value throws, so registration fails before the
                    // TypeLib value is written.
                    var typelibGuid = new Guid(((GuidAttribute)Attribute.GetCustomAttribute(t.Assembly, typeof(GuidAttribute))).Value);
                    // The type library is identified by the assembly's type library GUID, in
                    // braces.
                    typelibKey.SetValue("", typelibGuid.ToString("B"));
                }
                using (Microsoft.Win32.RegistryKey versionKey = key.CreateSubKey("Version"))
                {
                    var assemblyVersion = t.Assembly.GetName().Version;
                    var version = String.Format("{0}.{1}", assemblyVersion.Major, assemblyVersion.Minor);
                    if (version == "0.0")
                        version = "1.0";
                    versionKey.SetValue("", version);
                }
            }
        }

        [ComUnregisterFunction()]
        private static void ComUnregister(Type t)
        {
            // Built the same way as in ComRegister, so both functions address the same key.
            string keyPath = @"CLSID\" + t.GUID.ToString("B");
            // This removes the whole CLSID key tree, including the standard entries.
            // DeleteSubKeyTree throws if the key is absent.
            Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(keyPath);
        }

        #endregion


        #region Constructur and Initialization

        #region private const and variables

        private const string CTABCAPTIONSPACE = "     ";

        /// <summary>
        /// Name of the variable handed to the base validation; an empty string turns validation
        /// off, and the Apply and Close buttons then write without checking.
        /// </summary>
        private string m_LastValidateFailVariable = "";
        /// <summary>
        /// Stored from the singletab constructor argument.
        /// </summary>
        private bool m_SingleTab = true;
        /// <summary>
        /// Backing field for SupportDifferentStateIcon, kept equal to the tree's own setting by the
        /// property setter.
        /// </summary>
        private bool m_SupportDifferentStateIcon = true;
        /// <summary>
        /// Set by the first AddTreeItem call; nothing in this class sets it back to false, so the
        /// tree panel is made visible only once.
        /// </summary>
        private bool m_TreeVisible;
        /// <summary>
        /// Last factor passed to ScaleControl.
        /// </summary>
        private SizeF m_ScaleFactor = new SizeF(1f, 1f);
        /// <summary>
        /// Width given to panelLeft when the tree header raises ReduceTree.
        /// </summary>
        private int m_TreeReducedWidth = 70;
        /// <summary>
        /// Width restored by ExpandTree, taken in the constructor right after InitializeComponent.
        /// </summary>
        private int m_TreeExpandedWidth;
        /// <summary>
        /// Help id of the page now shown; when it is not empty, the visible help button is shown
        /// and btHelp_Click passes it to ShowHelp.
        /// </summary>
        string m_HelpContextId = "";
        /// <summary>
        /// True when SetTreeButttonVariables made at least one tree button visible; reduce and
        /// expand only toggle the buttons when it is set.
        /// </summary>
        private bool m_TreeButtonsVisible;
        /// <summary>
        /// Set by SetOnlineViewDisplay; m_OnlineView is null until then, so reduce and expand check
        /// this flag before touching it.
        /// </summary>
        private bool m_OnlineViewVisible;
        /// <summary>
        /// Name of the page OnInitialized shows first; empty means the first tree item.
        /// </summary>
        private string m_InitialDisplay = "";
        /// <summary>
        /// One delegate instance for the tile container's DisplaySelected event, so that -= in
        /// ShowDisplay removes exactly what += added.
        /// </summary>
        private EventHandler<DisplaySelectedEventArgs> m_DisplaySelectedCallback;

        /// <summary>
        /// Created on the first click of btAdditional and then reused by later clicks.
        /// </summary>
        private ctrlBaseDisplayExtendedFunctions m_ExtendedFunctionControl;
        /// <summary>
        /// Menu shown by both menu buttons; while null, neither menu button is visible.
        /// </summary>
        private ContextMenu m_HamburgerMenu;
        /// <summary>
        /// Optional view above the display area; its visibility per page comes from
        /// IsHeaderViewVisible.
        /// </summary>
        private BaseDisplayControl m_HeaderView;
        /// <summary>
        /// Optional view at the bottom of the tree panel, set through SetOnlineViewDisplay.
        /// </summary>
        private BaseDisplayControl m_OnlineView;
        /// <summary>
        /// When true, the online view is hidden while the tree is reduced.
        /// </summary>
        private bool m_OnlineViewHideReducedView;
        /// <summary>
        /// The item requested for display. When ShowDisplay skips a page with a single child and
        /// shows that child, this field still holds the requested outer item.
        /// </summary>
        private clsDisplayItem m_CurrentDisplayItem;
        /// <summary>
        /// The item whose visible children prev and next step through, and the item the overview
        /// button returns to.
        /// </summary>
        private clsDisplayItem m_ParentDisplayItem;
        #endregion private const and variables

        #region designer variables

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds the display items; ShowDisplay, GetControl and DisplayItemList read them from
        /// here.
        /// </summary>
        private SELBERO.PF.BaseUi.UI.Controls.ctrlTreeControl ctrlTreeControl;
        private System.Windows.Forms.Panel pnlButtons;
        private SELBERO.BaseUI.GenericControl.BaseButton btClose;
        private SELBERO.BaseUI.GenericControl.BaseButton btDiscard;
        private SELBERO.BaseUI.GenericControl.BaseButton btApply;
        private SELBERO.BaseUI.GenericControl.BaseButton btDefault;
        private System.Windows.Forms.Panel panelLeft;
        private SELBERO.PF.BaseUi.UI.Controls.ctrlTreeHeader ctrlTreeHeader;
        private SELBERO.PF.BaseUi.UI.Controls.ctrlUIBase panelTreeButtons;
        private SELBERO.BaseUI.GenericControl.BaseButton btUpload;
        private SELBERO.BaseUI.GenericControl.BaseButton btDownload;
        private SELBERO.PF.BaseUi.UI.Controls.ctrlUIBase panelOnlineView;
        private SELBERO.BaseUI.GenericControl.BaseButton btAdditional;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Label lblDisplayTitle;
        /// <summary>
        /// Bar with the overview, prev, next, help and menu buttons, shown when a child is
        /// displayed under a different parent or a tab set is shown.
        /// </summary>
        private System.Windows.Forms.Panel panelNavigation;
        private System.Windows.Forms.Button btShowOverview;
        private System.Windows.Forms.Button btPrev;
        private System.Windows.Forms.Button btNext;
        private System.Windows.Forms.Button btHelp1;
        private System.Windows.Forms.Button btHelp2;
        private System.Windows.Forms.Panel panelHeaderView;
        /// <summary>
        /// Holds the single page or container shown; ShowDisplay empties it before adding new
        /// content.
        /// </summary>
        private System.Windows.Forms.Panel panelDisplay;
        private System.Windows.Forms.Panel panelDisplayParent;
        private System.Windows.Forms.Panel panelDisplaySep;
        private System.Windows.Forms.Panel panelHeaderViewSep;
        /// <summary>
        /// Menu and help exist twice, once in the navigation bar and once in the header;
        /// UpdateButtonVisibleState shows only one pair.
        /// </summary>
        private System.Windows.Forms.Button btMenu1;
        private System.Windows.Forms.Button btMenu2;

        #endregion designer variables

        #region public properties

        /// <summary>
        /// Fallback help id for F1. While it is empty, ProcessKeyPreview leaves F1 to the base
        /// class.
        /// </summary>
        protected string MainHelpContextId { get; set; } = "";

        #endregion public properties

        /// <summary>
        /// Unlike the public constructors, this one uses single tab false.
        /// </summary>
        private ctrlBaseContainerWithTree() :
            this("", true, false)
        {
        }

        /// <summary>
        /// Chains with singletab set to true.
        /// </summary>
        public ctrlBaseContainerWithTree(string lastvalidatefailvariable, bool handledisplays)
            : this(lastvalidatefailvariable, handledisplays, true)
        {
        }

        /// <summary>
        /// Chains with handledisplays set to true, and so also with singletab true.
        /// </summary>
        public ctrlBaseContainerWithTree(string lastvalidatefailvariable)
            : this(lastvalidatefailvariable, true)
        {
        }

        /// <summary>
        /// The other public constructors chain here; handledisplays is passed on to the base
        /// constructor.
        /// </summary>
        public ctrlBaseContainerWithTree(string lastvalidatefailvariable, bool handledisplays, bool singletab)
            : base(handledisplays)
        {
            // This must run first, since the lines below use the designer fields.
            InitializeComponent();
            // Text colour for the whole container comes from the shared UI constant.
            ForeColor = UiConsts.CCOLOR_TEXTCOLOR;
            m_LastValidateFailVariable = lastvalidatefailvariable;
            // UseValidity is switched off on the four bottom buttons.
            btClose.UseValidity = false;
            btApply.UseValidity = false;
            btDefault.UseValidity = false;
            btDiscard.UseValidity = false;
            // Keeps the title label and any overview captions in step when an item's caption
            // changes.
            ctrlTreeControl.LabelUpdate += new EventHandler(ctrlTreeControl_LabelUpdate);
            m_SingleTab = singletab;
            // Inherited call that adds the status bar to this container.
            AddStatusBar();
            // Reduce and expand only change widths and visibility; they do not rebuild the tree.
            ctrlTreeHeader.ExpandTree += new EventHandler(ctrlTreeHeader_ExpandTree);
            ctrlTreeHeader.ReduceTree += new EventHandler(ctrlTreeHeader_ReduceTree);
            // The navigation, help and menu buttons are wired here. InitializeComponent only wires
            // the four bottom buttons and btAdditional.
            btShowOverview.Click += new EventHandler(btShowOverview_Click);
            btPrev.Click += new EventHandler(btPrev_Click);
            btNext.Click += new EventHandler(btNext_Click);
            // Both help buttons share one handler, and both menu buttons share another.
            btHelp1.Click += new EventHandler(btHelp_Click);
            btHelp2.Click += new EventHandler(btHelp_Click);
            btMenu1.Click += new EventHandler(btMenu_Click);
            btMenu2.Click += new EventHandler(btMenu_Click);
            // The designer width of the tree panel becomes the expanded width.
            m_TreeExpandedWidth = panelLeft.Width;
            // Kept in a field so that the subscription and the removal in ShowDisplay use the same
            // delegate.
            m_DisplaySelectedCallback = new EventHandler<DisplaySelectedEventArgs>(ctrlTileButtonContainer_DisplaySelected);
        }

        /// <summary>
        /// components owns the image list created in InitializeComponent, so disposing it releases
        /// that list.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. Docking follows z-order: pnlButtons, added last, docks first at the
        /// bottom, then panelLeft to the left, then the Top panels. panelDisplayParent, added
        /// first, fills what is left. Most panels start hidden, and AddTreeItem,
        /// SetButttonVariables, SetTreeButttonVariables, SetHeaderVariables and ShowDisplay make
        /// them visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlBaseContainerWithTree));
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btDefault = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.btApply = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.btDiscard = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.btClose = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.ctrlTreeControl = new SELBERO.PF.BaseUi.UI.Controls.ctrlTreeControl();
            this.panelOnlineView = new SELBERO.PF.BaseUi.UI.Controls.ctrlUIBase();
            this.ctrlTreeHeader = new SELBERO.PF.BaseUi.UI.Controls.ctrlTreeHeader();
            this.panelTreeButtons = new SELBERO.PF.BaseUi.UI.Controls.ctrlUIBase();
            this.btAdditional = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.btDownload = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.btUpload = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.panelHeader = new System.Windows.Forms.Panel();
            this.btMenu2 = new System.Windows.Forms.Button();
            this.btHelp2 = new System.Windows.Forms.Button();
            this.lblDisplayTitle = new System.Windows.Forms.Label();
            this.panelNavigation = new System.Windows.Forms.Panel();
            this.btMenu1 = new System.Windows.Forms.Button();
            this.btHelp1 = new System.Windows.Forms.Button();
            this.btPrev = new System.Windows.Forms.Button();
            this.btNext = new System.Windows.Forms.Button();
            this.btShowOverview = new System.Windows.Forms.Button();
            this.panelHeaderView = new System.Windows.Forms.Panel();
            this.panelDisplay = new System.Windows.Forms.Panel();
            this.panelDisplayParent = new System.Windows.Forms.Panel();
            this.panelDisplaySep = new System.Windows.Forms.Panel();
            this.panelHeaderViewSep = new System.Windows.Forms.Panel();
            this.pnlButtons.SuspendLayout();
            this.panelLeft.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.panelNavigation.SuspendLayout();
            this.panelDisplayParent.SuspendLayout();
            this.panelTreeButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btDefault);
            this.pnlButtons.Controls.Add(this.btApply);
            this.pnlButtons.Controls.Add(this.btDiscard);
            this.pnlButtons.Controls.Add(this.btClose);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 601);
            this.pnlButtons.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(1139, 44);
            this.pnlButtons.TabIndex = 40;
            this.pnlButtons.Visible = false;
            // 
            // btDefault
            // 
            this.btDefault.Enabled = false;
            this.btDefault.Location = new System.Drawing.Point(7, 10);
            this.btDefault.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btDefault.Name = "btDefault";
            this.btDefault.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btDefault.Size = new System.Drawing.Size(100, 27);
            this.btDefault.TabIndex = 41;
            this.btDefault.TabStop = false;
            this.btDefault.Text = "#Default#";
            this.btDefault.ValueColor = System.Drawing.SystemColors.Control;
            this.btDefault.VariableName = "ButtonDefault";
            this.btDefault.Click += new EventHandler(this.btDefault_Click);
            // 
            // btApply
            // 
            this.btApply.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btApply.Enabled = false;
            this.btApply.Location = new System.Drawing.Point(821, 10);
            this.btApply.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btApply.Name = "btApply";
            this.btApply.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btApply.Size = new System.Drawing.Size(100, 27);
            this.btApply.TabIndex = 42;
            this.btApply.TabStop = false;
            this.btApply.Text = "#Apply#";
            this.btApply.ValueColor = System.Drawing.SystemColors.Control;
            this.btApply.VariableName = "ButtonApply";
            this.btApply.Click += new EventHandler(this.btApply_Click);
            // 
            // btDiscard
            // 
            this.btDiscard.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btDiscard.Enabled = false;
            this.btDiscard.Location = new System.Drawing.Point(926, 10);
            this.btDiscard.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btDiscard.Name = "btDiscard";
            this.btDiscard.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btDiscard.Size = new System.Drawing.Size(100, 27);
            this.btDiscard.TabIndex = 43;
            this.btDiscard.TabStop = false;
            this.btDiscard.Text = "#Discard#";
            this.btDiscard.ValueColor = System.Drawing.SystemColors.Control;
            this.btDiscard.VariableName = "ButtonDiscard";
            this.btDiscard.Click += new EventHandler(this.btDiscard_Click);
            // 
            // btClose
            // 
            this.btClose.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btClose.Enabled = false;
            this.btClose.Location = new System.Drawing.Point(1034, 10);
            this.btClose.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btClose.Name = "btClose";
            this.btClose.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btClose.Size = new System.Drawing.Size(100, 27);
            this.btClose.TabIndex = 44;
            this.btClose.TabStop = false;
            this.btClose.Text = "#Close#";
            this.btClose.ValueColor = System.Drawing.SystemColors.Control;
            this.btClose.VariableName = "ButtonClose";
            this.btClose.Click += new EventHandler(this.btClose_Click);
            // 
            // panelLeft
            // 
            this.panelLeft.Controls.Add(this.ctrlTreeControl);
            this.panelLeft.Controls.Add(this.panelOnlineView);
            this.panelLeft.Controls.Add(this.ctrlTreeHeader);
            this.panelLeft.Controls.Add(this.panelTreeButtons);
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft.Location = new System.Drawing.Point(0, 0);
            this.panelLeft.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(233, 601);
            this.panelLeft.TabIndex = 0;
            this.panelLeft.Visible = false;
            // 
            // ctrlTreeControl
            // 
            this.ctrlTreeControl.AutoScroll = true;
            this.ctrlTreeControl.AutoSize = true;
            this.ctrlTreeControl.BackColor = System.Drawing.Color.White;
            this.ctrlTreeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlTreeControl.Font = new System.Drawing.Font("Arial Narrow", 9.75F);
            this.ctrlTreeControl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(66)))), ((int)(((byte)(85)))), ((int)(((byte)(99)))));
            this.ctrlTreeControl.Location = new System.Drawing.Point(0, 70);
            this.ctrlTreeControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ctrlTreeControl.Name = "ctrlTreeControl";
            this.ctrlTreeControl.RightBorder = true;
            this.ctrlTreeControl.ShowBorder = false;
            this.ctrlTreeControl.Size = new System.Drawing.Size(233, 335);
            this.ctrlTreeControl.SupportDifferentStateIcon = true;
            this.ctrlTreeControl.TabIndex = 0;
            this.ctrlTreeControl.TabStop = false;
            this.ctrlTreeControl.Visible = false;
            // 
            // panelOnlineView
            // 
            this.panelOnlineView.BackColor = System.Drawing.Color.White;
            this.panelOnlineView.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelOnlineView.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(66)))), ((int)(((byte)(85)))), ((int)(((byte)(99)))));
            this.panelOnlineView.Location = new System.Drawing.Point(0, 405);
            this.panelOnlineView.Name = "panelOnlineView";
            this.panelOnlineView.Padding = new System.Windows.Forms.Padding(5);
            this.panelOnlineView.RightBorder = true;
            this.panelOnlineView.ShowBorder = false;
            this.panelOnlineView.Size = new System.Drawing.Size(233, 156);
            this.panelOnlineView.TabIndex = 3;
            this.panelOnlineView.Visible = false;
            // 
            // ctrlTreeHeader
            // 
            this.ctrlTreeHeader.BackColor = System.Drawing.Color.White;
            this.ctrlTreeHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.ctrlTreeHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(68)))), ((int)(((byte)(80)))));
            this.ctrlTreeHeader.Location = new System.Drawing.Point(0, 0);
            this.ctrlTreeHeader.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ctrlTreeHeader.Name = "ctrlTreeHeader";
            this.ctrlTreeHeader.RightBorder = true;
            this.ctrlTreeHeader.ShowBorder = false;
            this.ctrlTreeHeader.Size = new System.Drawing.Size(233, 70);
            this.ctrlTreeHeader.TabIndex = 2;
            this.ctrlTreeHeader.Visible = false;
            // 
            // panelTreeButtons
            // 
            this.panelTreeButtons.BackColor = System.Drawing.Color.White;
            this.panelTreeButtons.Controls.Add(this.btAdditional);
            this.panelTreeButtons.Controls.Add(this.btDownload);
            this.panelTreeButtons.Controls.Add(this.btUpload);
            this.panelTreeButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelTreeButtons.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(66)))), ((int)(((byte)(85)))), ((int)(((byte)(99)))));
            this.panelTreeButtons.Location = new System.Drawing.Point(0, 561);
            this.panelTreeButtons.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panelTreeButtons.Name = "panelTreeButtons";
            this.panelTreeButtons.RightBorder = true;
            this.panelTreeButtons.ShowBorder = false;
            this.panelTreeButtons.Size = new System.Drawing.Size(233, 40);
            this.panelTreeButtons.TabIndex = 1;
            this.panelTreeButtons.Visible = false;
            // 
            // btAdditional
            // 
            this.btAdditional.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btAdditional.BackColor = System.Drawing.Color.White;
            this.btAdditional.Image = global::SELBERO.PF.BaseUi.Properties.Resources.ExtendedFunctions;
            this.btAdditional.LabelUsage = SELBERO.BaseUI.enumLabelUsage.SHORT_LABEL;
            this.btAdditional.Location = new System.Drawing.Point(103, 4);
            this.btAdditional.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.btAdditional.Name = "btAdditional";
            this.btAdditional.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btAdditional.Size = new System.Drawing.Size(30, 34);
            this.btAdditional.TabIndex = 46;
            this.btAdditional.TabStop = false;
            this.btAdditional.UseVisualStyleBackColor = false;
            this.btAdditional.ValueColor = System.Drawing.SystemColors.Control;
            this.btAdditional.Click += new EventHandler(this.btAdditional_Click);
            // 
            // btDownload
            // 
            this.btDownload.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btDownload.BackColor = System.Drawing.Color.White;
            this.btDownload.Enabled = false;
            this.btDownload.Image = ((System.Drawing.Image)(resources.GetObject("btDownload.Image")));
            this.btDownload.LabelUsage = SELBERO.BaseUI.enumLabelUsage.SHORT_LABEL;
            this.btDownload.Location = new System.Drawing.Point(144, 4);
            this.btDownload.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.btDownload.Name = "btDownload";
            this.btDownload.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btDownload.Size = new System.Drawing.Size(83, 34);
            this.btDownload.TabIndex = 45;
            this.btDownload.TabStop = false;
            this.btDownload.UseVisualStyleBackColor = false;
            this.btDownload.ValueColor = System.Drawing.SystemColors.Control;
            this.btDownload.Visible = false;
            // 
            // btUpload
            // 
            this.btUpload.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btUpload.BackColor = System.Drawing.Color.White;
            this.btUpload.Enabled = false;
            this.btUpload.Image = ((System.Drawing.Image)(resources.GetObject("btUpload.Image")));
            this.btUpload.LabelUsage = SELBERO.BaseUI.enumLabelUsage.SHORT_LABEL;
            this.btUpload.Location = new System.Drawing.Point(6, 4);
            this.btUpload.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.btUpload.Name = "btUpload";
            this.btUpload.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btUpload.Size = new System.Drawing.Size(84, 34);
            this.btUpload.TabIndex = 44;
            this.btUpload.TabStop = false;
            this.btUpload.UseVisualStyleBackColor = false;
            this.btUpload.ValueColor = System.Drawing.SystemColors.Control;
            this.btUpload.Visible = false;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "DeviceStadeValue");
            // 
            // panelHeader
            // 
            this.panelHeader.Controls.Add(this.btMenu2);
            this.panelHeader.Controls.Add(this.btHelp2);
            this.panelHeader.Controls.Add(this.lblDisplayTitle);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(233, 56);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(906, 70);
            this.panelHeader.TabIndex = 42;
            // 
            // btMenu2
            // 
            this.btMenu2.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btMenu2.BackColor = System.Drawing.Color.Transparent;
            this.btMenu2.FlatAppearance.BorderSize = 0;
            this.btMenu2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btMenu2.Image = global::SELBERO.PF.BaseUi.Properties.Resources.Hamburger;
            this.btMenu2.Location = new System.Drawing.Point(821, 17);
            this.btMenu2.Name = "btMenu2";
            this.btMenu2.Size = new System.Drawing.Size(32, 32);
            this.btMenu2.TabIndex = 16;
            this.btMenu2.UseVisualStyleBackColor = false;
            this.btMenu2.Visible = false;
            // 
            // btHelp2
            // 
            this.btHelp2.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btHelp2.BackColor = System.Drawing.Color.Transparent;
            this.btHelp2.FlatAppearance.BorderSize = 0;
            this.btHelp2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btHelp2.Image = global::SELBERO.PF.BaseUi.Properties.Resources.HelpIcon;
            this.btHelp2.Location = new System.Drawing.Point(859, 17);
            this.btHelp2.Name = "btHelp2";
            this.btHelp2.Size = new System.Drawing.Size(32, 32);
            this.btHelp2.TabIndex = 15;
            this.btHelp2.UseVisualStyleBackColor = false;
            this.btHelp2.Visible = false;
            // 
            // lblDisplayTitle
            // 
            this.lblDisplayTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblDisplayTitle.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblDisplayTitle.Location = new System.Drawing.Point(20, 17);
            this.lblDisplayTitle.Name = "lblDisplayTitle";
            this.lblDisplayTitle.Size = new System.Drawing.Size(491, 32);
            this.lblDisplayTitle.TabIndex = 0;
            // 
            // panelNavigation
            // 
            this.panelNavigation.BackColor = System.Drawing.Color.Transparent;
            this.panelNavigation.Controls.Add(this.btMenu1);
            this.panelNavigation.Controls.Add(this.btHelp1);
            this.panelNavigation.Controls.Add(this.btPrev);
            this.panelNavigation.Controls.Add(this.btNext);
            this.panelNavigation.Controls.Add(this.btShowOverview);
            this.panelNavigation.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelNavigation.Location = new System.Drawing.Point(233, 0);
            this.panelNavigation.Name = "panelNavigation";
            this.panelNavigation.Size = new System.Drawing.Size(906, 56);
            this.panelNavigation.TabIndex = 43;
            this.panelNavigation.Visible = false;
            // 
            // btMenu1
            // 
            this.btMenu1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btMenu1.BackColor = System.Drawing.Color.Transparent;
            this.btMenu1.FlatAppearance.BorderSize = 0;
            this.btMenu1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btMenu1.Image = global::SELBERO.PF.BaseUi.Properties.Resources.Hamburger;
            this.btMenu1.Location = new System.Drawing.Point(821, 19);
            this.btMenu1.Name = "btMenu1";
            this.btMenu1.Size = new System.Drawing.Size(32, 32);
            this.btMenu1.TabIndex = 15;
            this.btMenu1.UseVisualStyleBackColor = false;
            this.btMenu1.Visible = false;
            // 
            // btHelp1
            // 
            this.btHelp1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btHelp1.BackColor = System.Drawing.Color.Transparent;
            this.btHelp1.FlatAppearance.BorderSize = 0;
            this.btHelp1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btHelp1.Image = global::SELBERO.PF.BaseUi.Properties.Resources.HelpIcon;
            this.btHelp1.Location = new System.Drawing.Point(859, 19);
            this.btHelp1.Name = "btHelp1";
            this.btHelp1.Size = new System.Drawing.Size(32, 32);
            this.btHelp1.TabIndex = 14;
            this.btHelp1.UseVisualStyleBackColor = false;
            this.btHelp1.Visible = false;
            // 
            // btPrev
            // 
            this.btPrev.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btPrev.BackColor = System.Drawing.Color.Transparent;
            this.btPrev.FlatAppearance.BorderSize = 0;
            this.btPrev.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btPrev.Image = global::SELBERO.PF.BaseUi.Properties.Resources.PreviousDisplay;
            this.btPrev.Location = new System.Drawing.Point(745, 19);
            this.btPrev.Name = "btPrev";
            this.btPrev.Size = new System.Drawing.Size(32, 32);
            this.btPrev.TabIndex = 13;
            this.btPrev.UseVisualStyleBackColor = false;
            // 
            // btNext
            // 
            this.btNext.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btNext.BackColor = System.Drawing.Color.Transparent;
            this.btNext.FlatAppearance.BorderSize = 0;
            this.btNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btNext.Image = global::SELBERO.PF.BaseUi.Properties.Resources.NextDisplay;
            this.btNext.Location = new System.Drawing.Point(783, 19);
            this.btNext.Name = "btNext";
            this.btNext.Size = new System.Drawing.Size(32, 32);
            this.btNext.TabIndex = 12;
            this.btNext.UseVisualStyleBackColor = false;
            // 
            // btShowOverview
            // 
            this.btShowOverview.BackColor = System.Drawing.Color.Transparent;
            this.btShowOverview.FlatAppearance.BorderSize = 0;
            this.btShowOverview.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btShowOverview.Image = global::SELBERO.PF.BaseUi.Properties.Resources.ArrowLeft;
            this.btShowOverview.Location = new System.Drawing.Point(26, 19);
            this.btShowOverview.Name = "btShowOverview";
            this.btShowOverview.Size = new System.Drawing.Size(32, 32);
            this.btShowOverview.TabIndex = 11;
            this.btShowOverview.UseVisualStyleBackColor = false;
            // 
            // panelHeaderView
            // 
            this.panelHeaderView.BackColor = System.Drawing.Color.Transparent;
            this.panelHeaderView.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeaderView.Location = new System.Drawing.Point(233, 126);
            this.panelHeaderView.Name = "panelHeaderView";
            this.panelHeaderView.Size = new System.Drawing.Size(906, 56);
            this.panelHeaderView.TabIndex = 44;
            this.panelHeaderView.Visible = false;
            // 
            // panelDisplay
            // 
            this.panelDisplay.BackColor = System.Drawing.Color.Transparent;
            this.panelDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDisplay.Location = new System.Drawing.Point(20, 0);
            this.panelDisplay.Margin = new System.Windows.Forms.Padding(0);
            this.panelDisplay.Name = "panelDisplay";
            this.panelDisplay.Size = new System.Drawing.Size(886, 409);
            this.panelDisplay.TabIndex = 45;
            // 
            // panelDisplayParent
            // 
            this.panelDisplayParent.BackColor = System.Drawing.Color.Transparent;
            this.panelDisplayParent.Controls.Add(this.panelDisplay);
            this.panelDisplayParent.Controls.Add(this.panelDisplaySep);
            this.panelDisplayParent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDisplayParent.Location = new System.Drawing.Point(233, 192);
            this.panelDisplayParent.Margin = new System.Windows.Forms.Padding(0);
            this.panelDisplayParent.Name = "panelDisplayParent";
            this.panelDisplayParent.Size = new System.Drawing.Size(906, 409);
            this.panelDisplayParent.TabIndex = 47;
            // 
            // panelDisplaySep
            // 
            this.panelDisplaySep.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelDisplaySep.Location = new System.Drawing.Point(0, 0);
            this.panelDisplaySep.Name = "panelDisplaySep";
            this.panelDisplaySep.Size = new System.Drawing.Size(20, 409);
            this.panelDisplaySep.TabIndex = 47;
            // 
            // panelHeaderViewSep
            // 
            this.panelHeaderViewSep.BackColor = System.Drawing.Color.Transparent;
            this.panelHeaderViewSep.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeaderViewSep.Location = new System.Drawing.Point(233, 182);
            this.panelHeaderViewSep.Name = "panelHeaderViewSep";
            this.panelHeaderViewSep.Size = new System.Drawing.Size(906, 10);
            this.panelHeaderViewSep.TabIndex = 48;
            this.panelHeaderViewSep.Visible = false;
            // 
            // ctrlBaseContainerWithTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelDisplayParent);
            this.Controls.Add(this.panelHeaderViewSep);
            this.Controls.Add(this.panelHeaderView);
            this.Controls.Add(this.panelHeader);
            this.Controls.Add(this.panelNavigation);
            this.Controls.Add(this.panelLeft);
            this.Controls.Add(this.pnlButtons);
            this.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ctrlBaseContainerWithTree";
            this.Size = new System.Drawing.Size(1139, 645);
            this.pnlButtons.ResumeLayout(false);
            this.panelLeft.ResumeLayout(false);
            this.panelLeft.PerformLayout();
            this.panelHeader.ResumeLayout(false);
            this.panelNavigation.ResumeLayout(false);
            this.panelDisplayParent.ResumeLayout(false);
            this.panelTreeButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Constructur and Initialization


        #region Overrides

        /// <summary>
        /// The tree is filled before the initial page is chosen. With no initial page set, the
        /// first tree item is used; with an empty tree, nothing is shown.
        /// </summary>
        protected override
        void OnInitialized()
        {
            base.OnInitialized();
            // Subclasses add their items here, so the tree is filled before the first page is
            // chosen below.
            FillSelectionTree();
            // A name set earlier through SetInitialDisplay wins over the first tree item.
            if (String.IsNullOrEmpty(m_InitialDisplay) && ctrlTreeControl.DisplayItemList.Count > 0)
                m_InitialDisplay = ctrlTreeControl.DisplayItemList[0].DisplayName;
            if (!String.IsNullOrEmpty(m_InitialDisplay))
                ShowDisplay(m_InitialDisplay);
        }

        /// <summary>
        /// Gives F1 context help before the focused control sees the key.
        /// </summary>
        protected override
        bool ProcessKeyPreview(ref Message m)
        {
            bool handled = false;
            // 0x0100 is WM_KEYDOWN. F1 is only handled while MainHelpContextId is set. If ShowHelp
            // returns false, the key goes on to the base class.
            if (!handled && MainHelpContextId != "" && m.Msg == 0x0100 && ((int)m.WParam) == (int)Keys.F1)
            {
                // The anchor and the context are collected separately and joined below.
                string anchor = "";
                string helpcontextid = "";
                // The focused control's variable name is the default anchor. A help-aware control
                // may replace it with its own HelpAnchor and supply its own context id.
                if (this.ActiveControl is IBaseVariable)
                    anchor = ((IBaseVariable)this.ActiveControl).VariableName;
                if (this.ActiveControl is SELBERO.BaseUI.Interfaces.IBaseHelp)
                {
                    SELBERO.BaseUI.Interfaces.IBaseHelp active = this.ActiveControl as SELBERO.BaseUI.Interfaces.IBaseHelp;
                    if (active.HelpContextId != null)
                        helpcontextid = active.HelpContextId;
                    if (active.HelpAnchor != null)
                        anchor = active.HelpAnchor;
                }
                // With context "P1" and anchor "Speed" this gives "P1#Speed". With no context it
                // gives "#Speed", which is not empty, so the main id is only used when both are
                // empty.
                if (anchor != "")
                    helpcontextid += "#" + anchor;
                // Reached only when neither the focused control nor its anchor gave an id.
                if (String.IsNullOrEmpty(helpcontextid))
                    helpcontextid = MainHelpContextId;
                // F1 counts as handled only when ShowHelp reports success.
                handled = ShowHelp(helpcontextid);
            }
            if (!handled)
                handled = base.ProcessKeyPreview(ref m);
            return handled;
        }

        /// <summary>
        /// Hook for filling the tree with AddTreeItem. The base adds nothing, which leaves the tree
        /// empty and shows no page.
        /// </summary>
        protected virtual
        void FillSelectionTree()
        {
        }

        /// <summary>
        /// Returns an empty string when no item is current. It is used to put the tree selection
        /// back after a vetoed switch.
        /// </summary>
        private string GetDisplayName()
        {
            string ResultVal;
            ResultVal = "";
            if (m_CurrentDisplayItem != null)
                ResultVal = m_CurrentDisplayItem.DisplayName;
            return ResultVal;
        }

        /// <summary>
        /// Asks the page now shown whether it may be hidden. For tiles that is the first child, for
        /// tabs the selected page. With no page, or a child that is not a display control, the
        /// answer is true. A false result vetoes a page switch and an ActiveX release.
        /// </summary>
        private bool PrepareSetInvisible()
        {
            bool ResultVal;
            ResultVal = true;
            if (panelDisplay.Controls.Count > 0)
            {
                ctrlBaseDisplayControl AsCont;
                // For a tile overview, only the container's first child control is asked.
                if (panelDisplay.Controls[0] is ctrlTileButtonContainer)
                {
                    ctrlTileButtonContainer Tester;
                    Tester = (ctrlTileButtonContainer)panelDisplay.Controls[0];
                    AsCont = null;
                    if (Tester.Controls.Count > 0)
                        AsCont = Tester.Controls[0] as ctrlBaseDisplayControl;
                }
                else if (panelDisplay.Controls[0] is ctrlTabViewContainer)
                    AsCont = ((ctrlTabViewContainer)panelDisplay.Controls[0]).SelectedControl;
                else
                    AsCont = panelDisplay.Controls[0] as ctrlBaseDisplayControl;
                // Anything that is neither a display page nor a supported container gives no veto.
                if (AsCont != null)
                    ResultVal = AsCont.PrepareSetInvisible();
            }

            return ResultVal;
        }

        /// <summary>
        /// With no validation variable set, nothing is validated and the result is success.
        /// Otherwise the BeforeValidateValues hook runs first.
        /// </summary>
        private bool ValidateValues()
        {
            bool ResultVal;
            ResultVal = false;
            // Comparing with "" means a null variable name would also go to the base validation.
            if (m_LastValidateFailVariable == "")
                ResultVal = true;
            else
            {
                BeforeValidateValues();
                ResultVal = base.ValidateValues(m_LastValidateFailVariable);
            }

            return ResultVal;
        }

        /// <summary>
        /// Tiles use their own background colour and pages the normal one; the header view follows,
        /// so it always matches the control behind it.
        /// </summary>
        private void SetDisplayBackcolor(Color backcolor)
        {
            this.BackColor = backcolor;
            if (m_HeaderView != null)
                m_HeaderView.BackColor = backcolor;
        }
        #endregion Overrides


        #region Activex open and close

        /// <summary>
        /// The release is refused when the current page refuses to be hidden; the base class is
        /// only asked after the page agrees.
        /// </summary>
        protected override bool OnActiveXControlPrepareToRelease()
        {
            bool ResultVal;
            ResultVal = PrepareSetInvisible();
            if (ResultVal)
                ResultVal = base.OnActiveXControlPrepareToRelease();
            return ResultVal;
        }

        #endregion Activex open and close

        #region Resize

        /// <summary>
        /// Base scaling runs first; the factor is then remembered.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // Without this base call the child controls would not be scaled.
            base.ScaleControl(factor, specified);
            m_ScaleFactor = factor;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Any exception while moving the buttons is caught and ignored, so a resize never
            // fails because of the button row.
            try
            {
                // btClose is null until InitializeComponent has run, so resize events raised
                // before that are ignored.
                if (btClose != null)
                {
                    // This right-aligns Close 4 px from the edge, with Discard and Apply to its
                    // left and 4 px gaps. At width 1139 with 100 px buttons: Close 1035, Discard
                    // 931, Apply 827.
                    if (this.Width > btClose.Width + 8)
                        btClose.Left = this.Width - btClose.Width - 4;
                    else
                        btClose.Left = 4;
                    // Discard and Apply are placed from Close's position, whether or not they are
                    // visible.
                    btDiscard.Left = btClose.Left - btDiscard.Width - 4;
                    btApply.Left = btDiscard.Left - btApply.Width - 4;
                }
            }
            catch
            {
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// A request from outside is shown as its own parent, so the navigation bar stays hidden
        /// unless a tab set is built. The bool result is the one from the private ShowDisplay.
        /// </summary>
        public override bool ShowDisplay(string displayname)
        {
            return ShowDisplay(ctrlTreeControl.GetBaseItem(displayname), null);
        }
        
        /// <summary>
        /// Rebuilds the current page with force set, even though the item is unchanged. The page
        /// shown is still asked through PrepareSetInvisible and can refuse.
        /// </summary>
        public void RefreshDispay()
        {
            ShowDisplay(m_ParentDisplayItem, m_CurrentDisplayItem, true);
        }

        /// <summary>
        /// Stores the id and lays out the help and menu buttons again. ShowDisplay calls it on
        /// every rebuild.
        /// </summary>
        internal
        void SetHelpContextId(string helpcontextid)
        {
            m_HelpContextId = helpcontextid;
            UpdateButtonVisibleState();
        }

        /// <summary>
        /// The name is only read in OnInitialized, so it has to be set before that runs.
        /// </summary>
        protected
        void SetInitialDisplay(string displayname)
        {
            m_InitialDisplay = displayname;
        }

        /// <summary>
        /// Passing null hides both menu buttons at the next layout of the buttons.
        /// </summary>
        protected
        void SetHamburgerMenu(ContextMenu menu)
        {
            m_HamburgerMenu = menu;
            UpdateButtonVisibleState();
        }

        /// <summary>
        /// parentitem is the item whose children prev and next walk through; childitem, when not
        /// null, is what gets shown. Both fields are set before the veto check and restored if the
        /// current page refuses. force rebuilds even an unchanged item.
        /// </summary>
        private bool ShowDisplay(clsDisplayItem parentitem, clsDisplayItem childitem, bool force = false)
        {
            bool ResultVal;
            ResultVal = false;

            clsDisplayItem ShowItem;
            // The old state is kept so a veto can restore it.
            var previousdisplay = m_CurrentDisplayItem;
            var previousparent = m_ParentDisplayItem;
            if (childitem != null)
                ShowItem = childitem;
            else
                ShowItem = parentitem;
            m_ParentDisplayItem = parentitem;
            m_CurrentDisplayItem = ShowItem;

            // The page is only rebuilt when it changes or when forced. Otherwise the result is
            // true when a page is shown, and refresh and activation still run below.
            if (ShowItem != previousdisplay || force)
            {
                // This asks the page that is still shown, not the new one.
                ResultVal = PrepareSetInvisible();
                if (!ResultVal)
                {
                    // The shown page stays, so the tree goes back to its item.
                    m_ParentDisplayItem = previousparent;
                    m_CurrentDisplayItem = previousdisplay;
                    ctrlTreeControl.SetSelectedDisplay(GetDisplayName());
                }
                else
                {
                    // Reset here, because from this point success depends on content actually
                    // being added.
                    ResultVal = false;
                    string helpcontextid = "";
                    string displayname = "";
                    string caption = "";

                    // Layout is suspended while the panel is emptied and filled again, and resumed
                    // near the end, so docking is worked out once.
                    this.SuspendLayout();
                    panelDisplay.SuspendLayout();
                    // Only tile and tab containers are disposed here. Plain display pages are
                    // removed but kept alive, because they are cached in their item's
                    // DisplayControl and added back later; disposing them would break that
                    // reuse.
                    while (panelDisplay.Controls.Count > 0)
                    {
                        Control RemoveCont;
                        RemoveCont = panelDisplay.Controls[0];
                        panelDisplay.Controls.Remove(RemoveCont);
                        if (RemoveCont is ctrlTileButtonContainer)
                        {
                            RemoveCont.Dispose();
                            ctrlTileButtonContainer RemoveTileCont = RemoveCont as ctrlTileButtonContainer;
                            if (RemoveTileCont != null)
                            {
                                RemoveTileCont.DisplaySelected -= m_DisplaySelectedCallback;
                            }
                        }
                        else if (RemoveCont is ctrlTabViewContainer)
                        {
                            RemoveCont.Dispose();
                        }
                    }
                    // A null item leaves the display empty, keeps the normal background, and the
                    // result stays false.
                    if (ShowItem != null)
                    {
                        helpcontextid = ShowItem.HelpContextId;
                        // The navigation bar is shown only when a child is shown below a different
                        // parent item.
                        panelNavigation.Visible = m_ParentDisplayItem != null && m_ParentDisplayItem != ShowItem;

                        if (panelNavigation.Visible)
                        {
                            // The order of these calls sets the z-order, and that decides docking.
                            // The panel brought to front last is docked last. So the Top panels
                            // stack as navigation, header, header view, separator, and
                            // panelDisplayParent fills what is left.
                            panelNavigation.BringToFront();
                            panelHeader.BringToFront();
                            panelHeaderView.BringToFront();
                            panelHeaderViewSep.BringToFront();
                            panelDisplayParent.BringToFront();

                            List<clsDisplayItem> comparelist;
                            // Example: with parent P whose visible children are A, B and C, and B
                            // shown, both prev and next are enabled.
                            comparelist = m_ParentDisplayItem.VisibleChildList;
                            // Prev and next depend on the position among the parent's visible
                            // children. With 3 children and index 0 shown, prev is off and next is
                            // on. An item not found counts as index 0.
                            if (comparelist.Count > 1)
                            {
                                int comparepos = 0;
                                for (int i = 0; i < comparelist.Count; i++)
                                {
                                    if (comparelist[i] == ShowItem)
                                    {
                                        comparepos = i;
                                        break;
                                    }
                                }
                                btPrev.Enabled = comparepos > 0;
                                btNext.Enabled = comparepos < comparelist.Count - 1;
                            }
                            else
                            {
                                btPrev.Enabled = false;
                                btNext.Enabled = false;
                            }
                        }


                        List<clsDisplayItem> list;
                        // The caption is taken before any collapse, so the title names the outer
                        // item.
                        list = ShowItem.VisibleChildList;
                        caption = ShowItem.Caption;
                        // A page with exactly one visible child is skipped and its child is shown
                        // in its place. The caption was already taken from the outer item. Only
                        // one level is collapsed this way.
                        if (list.Count == 1)
                        {
                            // Example: item X has one visible child Y, and Y has three visible
                            // children. Y's children then decide the content, and Y's NodeLevel
                            // decides between tiles and tabs.
                            ShowItem = list[0];
                            list = ShowItem.VisibleChildList;
                        }

                        // Fewer than two visible children shows a single page. Two or more show an
                        // overview instead: tiles at node level 0, tabs below that.
                        if (list.Count < 2)
                        {
                            // A single page uses the normal background even after a tile overview.
                            SetDisplayBackcolor(UiConsts.CCOLOR_BACKCOLOR);
                            ctrlBaseDisplayControl NewCont = null;
                            // Without a DisplayType the page comes from the name-based factory,
                            // and the result is not cached here.
                            if (ShowItem.DisplayType == null)
                            {
                                // The base factory returns null, so such items show nothing unless
                                // a subclass overrides it.
                                NewCont = CreateControlInstance(ShowItem.DisplayName);
                            }
                            else if (ShowItem.DisplayControl == null)
                            {
                                // DisplayType must derive from ctrlBaseDisplayControl and have a
                                // parameterless constructor; otherwise this line throws.
                                NewCont = (ctrlBaseDisplayControl)Activator.CreateInstance(ShowItem.DisplayType);
                                ShowItem.DisplayControl = NewCont;
                                NewCont.AutoScroll = true;
                                // AutoScrollMinSize is taken from the page's designed size before
                                // Size is overwritten below. Scroll bars therefore appear once the
                                // panel is smaller than the designed page.
                                NewCont.AutoScrollMinSize = NewCont.Size;
                                NewCont.Dock = DockStyle.Fill;
                                NewCont.Location = new System.Drawing.Point(0, 0);
                                NewCont.Name = ShowItem.DisplayName;
                                // This size only serves until the page is added, because Dock Fill
                                // then sizes it to the panel.
                                NewCont.Size = new System.Drawing.Size(664, 332);
                                NewCont.TabIndex = 2;
                                // Subscribed only when the page is first created. A cached page
                                // reused below must not be subscribed again, or every change
                                // would be reported twice.
                                NewCont.OnChanged += new SELBERO.BaseUI.DelegateOnChanged(this.OnDisplayChanged);
                            }
                            else
                            {
                                // A cached page keeps its earlier state and its OnChanged
                                // subscription.
                                NewCont = ShowItem.DisplayControl;
                            }
                            if (NewCont != null)
                            {
                                // TabStop and Visible are set on every show, new or cached.
                                NewCont.TabStop = true;
                                NewCont.Visible = true;
                                panelDisplay.Controls.Add(NewCont);

                                IBaseVariableManager VariableManager;
                                VariableManager = NewCont;
                                IBaseVariableManager2 VariableManager2;
                                VariableManager2 = NewCont;
                                if (VariableManager != null)
                                {
                                    // Every show runs InitializeControl with this container,
                                    // including for a cached page.
                                    VariableManager.InitializeControl(this);
                                    if (VariableManager2 != null)
                                    {
                                        // This runs on every show, new or cached, so the page gets
                                        // the connection state and language current at that
                                        // moment.
                                        VariableManager2.OnConnectionStatusChange(Connected);
                                        VariableManager2.OnLanguageIdChange(CurrentLanguageId);
                                    }
                                }

                                // A page's own help id overrides the item's.
                                if (!String.IsNullOrEmpty(NewCont.HelpContextId))
                                    helpcontextid = NewCont.HelpContextId;

                                // Success only when a page was obtained. A null page from the
                                // factory leaves the display empty and returns false.
                                ResultVal = true;
                            }
                        }
                        else
                        {
                            if (ShowItem.NodeLevel == 0)
                            {
                                ctrlTileButtonContainer TileCont;
                                TileCont = new ctrlTileButtonContainer();
                                SetDisplayBackcolor(UiConsts.CCOLOR_TILEBACKCOLOR);

                                // The tile container gets the item whose visible children become
                                // tiles.
                                TileCont.Initialize(ShowItem);
                                // The container is anchored rather than docked, so it starts at
                                // the current panel size and follows later resizes.
                                TileCont.Size = panelDisplay.Size;
                                TileCont.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                                TileCont.TabStop = true;
                                TileCont.Visible = true;
                                // A tile click returns through
                                // ctrlTileButtonContainer_DisplaySelected and shows the tile's
                                // item as a child of the current parent.
                                TileCont.DisplaySelected += this.m_DisplaySelectedCallback;
                                panelDisplay.Controls.Add(TileCont);

                                // Tiles hide the navigation bar, even when they are shown under a
                                // different parent.
                                panelNavigation.Visible = false;
                            }
                            else
                            {
                                SetDisplayBackcolor(UiConsts.CCOLOR_BACKCOLOR);
                                ctrlTabViewContainer TabCont;

                                TabCont = new ctrlTabViewContainer();
                                TabCont.Initialize(ShowItem, this);
                                TabCont.Size = panelDisplay.Size;
                                TabCont.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                                TabCont.TabStop = true;
                                TabCont.Visible = true;
                                panelDisplay.Controls.Add(TabCont);

                                // The selected tab's own help id overrides the item's, like a
                                // single page's own id.
                                ctrlBaseDisplayControl selectedcontrol = TabCont.SelectedControl;
                                if (selectedcontrol != null && !String.IsNullOrEmpty(selectedcontrol.HelpContextId))
                                    helpcontextid = selectedcontrol.HelpContextId;

                                // A tab set always shows the navigation bar, even for an item
                                // shown as its own parent.
                                panelNavigation.Visible = true;
                            }
                            ResultVal = true;
                        }

                        // "&" is doubled so the label shows it literally instead of as a mnemonic,
                        // e.g. "Load & Save" becomes "Load && Save".
                        lblDisplayTitle.Text = caption.Replace("&", "&&");
                        // After a collapse this is the inner item's name, so IsHeaderViewVisible
                        // and OnShowDisplay receive the inner page's name.
                        displayname = ShowItem.DisplayName;
                    }
                    else
                        SetDisplayBackcolor(UiConsts.CCOLOR_BACKCOLOR);

                    // This must come after the navigation bar's visibility is decided, because
                    // button placement depends on it.
                    SetHelpContextId(helpcontextid);

                    if (m_HeaderView != null)
                    {
                        // Only asked when a header view exists. Otherwise panelHeaderView stays as
                        // SetHeaderViewDisplay left it.
                        bool HeaderViewVisible = IsHeaderViewVisible(displayname);
                        panelHeaderViewSep.Visible = HeaderViewVisible;
                        panelHeaderView.Visible = HeaderViewVisible;
                    }

                    panelDisplay.ResumeLayout();
                    this.ResumeLayout();

                    // Inherited notification, raised only after a rebuild that was not vetoed.
                    OnShowDisplay(displayname);
                }
            }
            else
            {
                // Unchanged item: nothing is rebuilt, and success only means that an item exists.
                ResultVal = ShowItem != null;
            }
            if (ResultVal)
            {
                // Only a single plain page is refreshed here; tile and tab containers are not.
                if (panelDisplay.Controls.Count == 1 &&
                    (panelDisplay.Controls[0] as ctrlBaseDisplayControl) != null)
                    (panelDisplay.Controls[0] as ctrlBaseDisplayControl).TriggerRefresh();
                // After a rebuild ShowItem is the item actually shown, possibly the collapsed
                // child. When nothing was rebuilt it is the requested item.
                OnActivateDisplay(ShowItem.DisplayName);
            }
            return ResultVal;
            
        }

        /// <summary>
        /// Only one set of help and menu buttons is visible: the navigation set when that bar is
        /// shown, the header set otherwise. Buttons are laid out right to left from a 15 px inset
        /// with 5 px gaps. At width 906 with 32 px buttons: help 859, menu 822, next 785, prev 748.
        /// </summary>
        private
        void UpdateButtonVisibleState()
        {
            // The navigation bar's visibility is decided in ShowDisplay before this runs, so the
            // right pair of buttons is chosen.
            if (panelNavigation.Visible)
            {
                btHelp2.Visible = false;
                btMenu2.Visible = false;
                btHelp1.Visible = !String.IsNullOrEmpty(m_HelpContextId);
                btMenu1.Visible = m_HamburgerMenu != null;
                // The running left edge moves from the right inset toward the left; each visible
                // button takes its width plus a 5 px gap.
                int left = panelNavigation.Width - 15;
                if (btHelp1.Visible)
                {
                    left -= btHelp1.Width;
                    btHelp1.Left = left;
                    left -= 5;
                }
                if (btMenu1.Visible)
                {
                    left -= btMenu1.Width;
                    btMenu1.Left = left;
                    left -= 5;
                }
                // Prev is only repositioned together with next.
                if (btNext.Visible)
                {
                    left -= btNext.Width;
                    btNext.Left = left;
                    left -= 5;

                    left -= btPrev.Width;
                    btPrev.Left = left;
                    left -= 5;
                }
            }
            else
            {
                // Help is shown only when there is an id to pass to ShowHelp, and the menu only
                // when one has been set.
                btHelp2.Visible = !String.IsNullOrEmpty(m_HelpContextId);
                btMenu2.Visible = m_HamburgerMenu != null;
                int left = panelHeader.Width - 15;
                if (btHelp2.Visible)
                {
                    left -= btHelp2.Width;
                    btHelp2.Left = left;
                    left -= 5;
                }
                if (btMenu2.Visible)
                {
                    left -= btMenu2.Width;
                    btMenu2.Left = left;
                    left -= 5;
                }
            }
        }

        /// <summary>
        /// Hook called after every successful ShowDisplay, rebuilt or not. The base does nothing.
        /// </summary>
        protected virtual
        void OnActivateDisplay(string displayname)
        {
        }

        /// <summary>
        /// Returns only a cached page, taking the first name match. It is null for a page never
        /// shown or one built by the name-based factory.
        /// </summary>
        protected 
        ctrlBaseDisplayControl GetControl(string displayname)
        {
            ctrlBaseDisplayControl ResultVal;
            ResultVal = null;
            // Items are searched in DisplayItemList order, so the first match is taken.
            foreach (clsDisplayItem Item in ctrlTreeControl.DisplayItemList)
                if (Item.DisplayName == displayname)
                {
                    ResultVal = Item.DisplayControl;
                    break;
                }
            return ResultVal;
        }

        /// <summary>
        /// Same three-way rule as in ShowDisplay: name-based factory, create and cache by type, or
        /// reuse the cache.
        /// </summary>
        internal virtual
        ctrlBaseDisplayControl CreateControlInstance(clsDisplayItem displayitem)
        {
            // Unlike ShowDisplay, this does not add the page to the panel, initialize it or pass
            // it the connection state.
            ctrlBaseDisplayControl ResultVal = null;

            if (displayitem.DisplayType == null)
            {
                ResultVal = CreateControlInstance(displayitem.DisplayName);
            }
            else if (displayitem.DisplayControl == null)
            {
                // Created pages are cached on the item, so a later ShowDisplay of that item reuses
                // this same page.
                ResultVal = (ctrlBaseDisplayControl)Activator.CreateInstance(displayitem.DisplayType);
                displayitem.DisplayControl = ResultVal;
                ResultVal.AutoScroll = true;
                ResultVal.AutoScrollMinSize = ResultVal.Size;
                ResultVal.Dock = DockStyle.Fill;
                ResultVal.Location = new System.Drawing.Point(0, 0);
                ResultVal.Name = displayitem.DisplayName;
                ResultVal.Size = new System.Drawing.Size(664, 332);
                ResultVal.TabIndex = 2;
                ResultVal.OnChanged += new SELBERO.BaseUI.DelegateOnChanged(this.OnDisplayChanged);
            }
            else
            {
                ResultVal = displayitem.DisplayControl;
            }
            return ResultVal;
        }

        /// <summary>
        /// Builds pages for items added without a display type. The base returns null, so those
        /// items show nothing.
        /// </summary>
        protected virtual
        ctrlBaseDisplayControl CreateControlInstance(string displayname)
        {
            return null;
        }

        /// <summary>
        /// The base returns null, so btAdditional does nothing unless a subclass supplies a
        /// control.
        /// </summary>
        protected virtual
        ctrlBaseDisplayExtendedFunctions GetExtendedFunctionsControl()
        {
            return null;
        }

        /// <summary>
        /// Passing null removes the header view. Controls.Clear does not dispose the view removed.
        /// </summary>
        protected
        void SetHeaderViewDisplay(BaseDisplayControl headerview)
        {
            m_HeaderView = headerview;
            // The panel is hidden first and shown again only if the current page wants a header
            // view.
            panelHeaderView.Visible = false;
            panelHeaderView.Controls.Clear();
            if (m_HeaderView != null)
            {
                panelHeaderView.Controls.Add(m_HeaderView);
                // The view takes the present background here; later changes come from
                // SetDisplayBackcolor.
                m_HeaderView.BackColor = BackColor;
                if (m_CurrentDisplayItem != null)
                {
                    bool HeaderViewVisible = IsHeaderViewVisible(m_CurrentDisplayItem.DisplayName);
                    panelHeaderViewSep.Visible = HeaderViewVisible;
                    panelHeaderView.Visible = HeaderViewVisible;
                }
            }
        }

        /// <summary>
        /// By default the header view is shown on every page.
        /// </summary>
        protected virtual
        bool IsHeaderViewVisible(string displayname)
        {
            return true;
        }

        /// <summary>
        /// onlineview must not be null. The panel takes the view's height, and the view is 5 px
        /// narrower than the panel. With hidereducedflag set, the view is hidden while the tree is
        /// reduced.
        /// </summary>
        protected
        void SetOnlineViewDisplay(BaseDisplayControl onlineview, bool hidereducedflag = true)
        {
            panelOnlineView.Controls.Clear();
            m_OnlineViewHideReducedView = hidereducedflag;
            m_OnlineView = onlineview;
            m_OnlineView.Location = new System.Drawing.Point(0, 0);
            // The panel takes the view's height, so the tree above it shrinks by that amount
            // inside panelLeft.
            panelOnlineView.Height = m_OnlineView.Height;
            onlineview.TabStop = false;
            // Example: with panelOnlineView 233 px wide, the view becomes 228 px wide.
            onlineview.Width = panelOnlineView.Width - 5;
            panelOnlineView.Controls.Add(onlineview);
            panelOnlineView.Visible = true;
            m_OnlineViewVisible = true;
        }

        /// <summary>
        /// Hook run right before the base validation, and only when a validation variable is set.
        /// </summary>
        protected virtual
        void BeforeValidateValues()
        {
        }

        /// <summary>
        /// Called by the Default button. The base does nothing.
        /// </summary>
        protected virtual
        void ResetToDefaults()
        {
        }

        /// <summary>
        /// Adds ctrl on top of the whole container and initializes it the way btAdditional
        /// initializes its control. It does not position the control or keep a reference to it.
        /// </summary>
        public
        void ShowExtendedControl(ctrlBaseDisplayExtendedFunctions ctrl)
        {
            this.Controls.Add(ctrl);
            IBaseVariableManager ExtVar;
            ExtVar = ctrl;
            if (ExtVar != null)
            {
                ExtVar.InitializeControl(this);
                if (ExtVar is IBaseVariableManager2)
                    ((IBaseVariableManager2)ExtVar).OnConnectionStatusChange(Connected);
            }
            ctrl.BringToFront();
        }

        public
        void SetDisplayChangeSign(string displayname, bool changeflag)
        {
            // The tree marks the item with this display name as changed or unchanged.
            ctrlTreeControl.SetChangeSign(displayname, changeflag);
        }

        /// <summary>
        /// variablename also serves as the display name.
        /// </summary>
        public
        clsDisplayItem AddTreeItem(string variablename, int nodelevel)
        {
            return AddTreeItem(variablename, nodelevel, variablename);
        }

        public
        clsDisplayItem AddTreeItem(string variablename, int nodelevel, string displayname)
        {
            // Adds no tree symbol, an empty help id and no display type.
            return AddTreeItem(variablename, nodelevel, displayname, enumTreeSymbol.None);
        }

        public
        clsDisplayItem AddTreeItem(string variablename, int nodelevel, string displayname, enumTreeSymbol symbol)
        {
            return AddTreeItem(variablename, nodelevel, displayname, symbol, "");
        }

        /// <summary>
        /// Items added here have no display type, so ShowDisplay builds their pages through
        /// CreateControlInstance(string). nodelevel 0 makes an item with several visible children
        /// show tiles.
        /// </summary>
        public
        clsDisplayItem AddTreeItem(string variablename, int nodelevel, string displayname, enumTreeSymbol symbol, string helpcontextid, params clsTileDescriptionItem[] tiledescriptionlist)
        {
            // The first item added makes the tree visible and brings tree and display to the
            // front.
            if (!m_TreeVisible)
            {
                m_TreeVisible = true;
                panelLeft.Visible = true;
                ctrlTreeControl.Visible = true;
                ctrlTreeControl.BringToFront();
                panelDisplay.BringToFront();
            }
            // Passing null as the type is what sends page creation to the name-based factory.
            return ctrlTreeControl.Add(variablename, nodelevel, displayname, symbol, helpcontextid, null, tiledescriptionlist);
        }

        /// <summary>
        /// Same as the overload above, except that pages for this item are created from displaytype
        /// and cached on the item.
        /// </summary>
        public
        clsDisplayItem AddTreeItem(string variablename, int nodelevel, string displayname, enumTreeSymbol symbol, string helpcontextid, Type displaytype, params clsTileDescriptionItem[] tiledescriptionlist)
        {
            if (!m_TreeVisible)
            {
                m_TreeVisible = true;
                panelLeft.Visible = true;
                ctrlTreeControl.Visible = true;
                ctrlTreeControl.BringToFront();
                panelDisplay.BringToFront();
            }
            // displaytype is stored on the returned item and read in ShowDisplay.
            return ctrlTreeControl.Add(variablename, nodelevel, displayname, symbol, helpcontextid, displaytype, tiledescriptionlist);
        }
        
        public
        void SetHeaderVariables(string varname, string vardevicefamily)
        {
            ctrlTreeHeader.VariableName = varname;
            // An empty variable name hides the tree header, so its reduce and expand controls are
            // hidden as well.
            ctrlTreeHeader.Visible = varname != "";
        }

        /// <summary>
        /// Only an empty string hides a button. The button panel is shown when at least one button
        /// is used.
        /// </summary>
        public
        void SetButttonVariables(string varclose, string varapply, string vardiscard, string vardefault)
        {
            bool ButtonsVisible;
            ButtonsVisible = false;

            if (varclose != "")
            {
                ButtonsVisible = true;
                btClose.VariableName = varclose;
                btClose.Visible = true;
            }
            else
                btClose.Visible = false;

            if (varapply != "")
            {
                ButtonsVisible = true;
                btApply.VariableName = varapply;
                btApply.Visible = true;
            }
            else
                btApply.Visible = false;

            if (vardiscard != "")
            {
                ButtonsVisible = true;
                btDiscard.VariableName = vardiscard;
                btDiscard.Visible = true;
            }
            else
                btDiscard.Visible = false;

            if (vardefault != "")
            {
                ButtonsVisible = true;
                btDefault.VariableName = vardefault;
                btDefault.Visible = true;
            }
            else
                btDefault.Visible = false;

            // Example: ("ButtonClose", "", "", "") shows only Close, and the button panel is shown
            // because one name was given.
            pnlButtons.Visible = ButtonsVisible;
        }

        /// <summary>
        /// The same rule as SetButttonVariables, applied to the three buttons under the tree.
        /// </summary>
        public
        void SetTreeButttonVariables(string varextendedfunctions, string varupload, string vardownload)
        {
            bool ButtonsVisible;
            ButtonsVisible = false;
            if (varextendedfunctions != "")
            {
                ButtonsVisible = true;
                btAdditional.VariableName = varextendedfunctions;
                btAdditional.Visible = true;
            }
            else
                btAdditional.Visible = false;
            if (varupload != "")
            {
                ButtonsVisible = true;
                btUpload.VariableName = varupload;
                btUpload.Visible = true;
            }
            else
                btUpload.Visible = false;

            if (vardownload != "")
            {
                ButtonsVisible = true;
                btDownload.VariableName = vardownload;
                btDownload.Visible = true;
            }
            else
                btDownload.Visible = false;

            // Remembered so reduce and expand know whether to toggle these buttons.
            panelTreeButtons.Visible = ButtonsVisible;
            // Reduce and expand read this flag to decide whether to hide or restore these buttons.
            m_TreeButtonsVisible = ButtonsVisible;
        }
        #endregion Public MEthods

        #region Public Properties

        /// <summary>
        /// The setter also passes the value to the tree control, so both always agree.
        /// </summary>
        public bool SupportDifferentStateIcon
        {
            get { return m_SupportDifferentStateIcon; }
            set
            {
                m_SupportDifferentStateIcon = value;
                ctrlTreeControl.SupportDifferentStateIcon = value;
            }
        }

        /// <summary>
        /// Lets subclasses read the tree's display item list.
        /// </summary>
        protected List<SELBERO.PF.BaseUi.Classes.clsDisplayItem> DisplayItemList
        {
            get { return ctrlTreeControl.DisplayItemList; }
        }

        #endregion
        #region Private methods

        /// <summary>
        /// source must be a BaseDisplayControl, or the cast throws.
        /// </summary>
        protected void OnDisplayChanged(object source, bool changeflag)
        {
            // Pages subscribe this in ShowDisplay and CreateControlInstance(clsDisplayItem); the
            // page's change flag becomes the change sign on its tree item.
            SetDisplayChangeSign(((BaseDisplayControl)source).DisplayName, changeflag);
        }

        /// <summary>
        /// LabelUpdate may be raised off the UI thread. In that case it is posted back with
        /// BeginInvoke and handled later. sender must be a clsDisplayItem.
        /// </summary>
        private void ctrlTreeControl_LabelUpdate(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new DoEventDelegate(ctrlTreeControl_LabelUpdate), sender, e);
                return;
            }
            clsDisplayItem Item = sender as clsDisplayItem;
            if (Item != null)
            {
                // The title only changes for the current item. An overview updates the caption of
                // any item it shows.
                if (Item == m_CurrentDisplayItem)
                {
                    lblDisplayTitle.Text = Item.Caption.Replace("&", "&&");
                }
                if (panelDisplay.Controls.Count > 0)
                {
                    if (panelDisplay.Controls[0] is ctrlTileButtonContainer)
                        ((ctrlTileButtonContainer)panelDisplay.Controls[0]).UpdateDisplayItemCaption(Item);
                    else if (panelDisplay.Controls[0] is ctrlTabViewContainer)
                        ((ctrlTabViewContainer)panelDisplay.Controls[0]).UpdateDisplayItemCaption(Item);
                }
            }
        }

        /// <summary>
        /// Matches the handler's signature so the handler can be posted through BeginInvoke.
        /// </summary>
        private delegate void DoEventDelegate(object sender, EventArgs e);

        /// <summary>
        /// The reduced width is a fixed 70 px. Expand restores the width panelLeft had right after
        /// InitializeComponent.
        /// </summary>
        private void ctrlTreeHeader_ReduceTree(object sender, EventArgs e)
        {
            panelLeft.Width = m_TreeReducedWidth;
            // The buttons are hidden without changing their variable names, so ExpandTree can
            // restore them.
            if (m_TreeButtonsVisible)
            {
                btDownload.Visible = false;
                btUpload.Visible = false;
                btAdditional.Visible = false;
            }
            if (m_OnlineViewVisible)
            {
                // Example: with the tree reduced to 70 px, the online view gets 65 px.
                m_OnlineView.Width = panelLeft.Width - 5;
                if (m_OnlineViewHideReducedView)
                {
                    panelOnlineView.Visible = false;
                }
            }
            this.Invalidate();
        }

        private void ctrlTreeHeader_ExpandTree(object sender, EventArgs e)
        {
            // Restores the width taken in the constructor, not the width before the last reduce.
            panelLeft.Width = m_TreeExpandedWidth;
            if (m_TreeButtonsVisible)
            {
                // Only buttons that were given a variable name come back.
                btDownload.Visible = btDownload.VariableName != "";
                btUpload.Visible = btUpload.VariableName != "";
                btAdditional.Visible = btAdditional.VariableName != "";
            }
            if (m_OnlineViewVisible)
            {
                // Example: at the designer width of 233 px the online view gets 228 px again.
                m_OnlineView.Width = panelLeft.Width - 5;
                if (m_OnlineViewHideReducedView)
                {
                    panelOnlineView.Visible = true;
                }
            }
            this.Invalidate();
        }

        private
        void ctrlTileButtonContainer_DisplaySelected(object sender, DisplaySelectedEventArgs e)
        {
            // The parent stays the same, so the chosen tile is shown as a child and the navigation
            // bar appears.
            ShowDisplay(m_ParentDisplayItem, e.DisplayItem);
        }

        private void btShowOverview_Click(object sender, EventArgs e)
        {
            // Shows the parent itself again. That rebuilds the overview, or returns to the
            // parent's page.
            if (m_ParentDisplayItem != null)
                ShowDisplay(m_ParentDisplayItem, null);
        }

        private void btPrev_Click(object sender, EventArgs e)
        {
            // Example: with visible children A, B and C and B shown, A is shown next.
            if (m_ParentDisplayItem != null)
            {
                List<clsDisplayItem> list;
                list = m_ParentDisplayItem.VisibleChildList;
                if (list.Count > 1)
                {
                    int comparepos = -1;
                    // Starts at 1 because the first child has no predecessor. A current item not
                    // found leaves -1, and nothing happens.
                    for (int i = 1; i < list.Count; i++)
                    {
                        if (list[i] == m_CurrentDisplayItem)
                        {
                            comparepos = i;
                            break;
                        }
                    }
                    if (comparepos > 0)
                        ShowDisplay(m_ParentDisplayItem, list[comparepos - 1]);
                }
            }
        }

        private void btNext_Click(object sender, EventArgs e)
        {
            // Example: with visible children A, B and C and A shown, B is shown next.
            if (m_ParentDisplayItem != null)
            {
                List<clsDisplayItem> list;
                list = m_ParentDisplayItem.VisibleChildList;
                if (list.Count > 1)
                {
                    int comparepos = 0;
                    for (int i = 0; i < list.Count - 1; i++)
                    {
                        if (list[i] == m_CurrentDisplayItem)
                        {
                            comparepos = i;
                            break;
                        }
                    }
                    if (comparepos < list.Count - 1)
                        ShowDisplay(m_ParentDisplayItem, list[comparepos + 1]);
                }
            }
        }

        /// <summary>
        /// Values are written only after validation passes.
        /// </summary>
        private void btApply_Click(object sender, EventArgs e)
        {
            // Validation may also run BeforeValidateValues first; see ValidateValues.
            if (ValidateValues())
                WriteValues();
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            // Close writes and closes only when validation passes. A failure keeps the UI open.
            if (ValidateValues())
            {
                WriteValues();
                CloseUI();
            }
        }

        /// <summary>
        /// The extended function control is created once, on first click, and placed 5 px above the
        /// tree buttons; later clicks just show it. A null from the factory means the next click
        /// tries again.
        /// </summary>
        private void btAdditional_Click(object sender, EventArgs e)
        {
            if (m_ExtendedFunctionControl == null)
            {
                m_ExtendedFunctionControl = GetExtendedFunctionsControl();
                if (m_ExtendedFunctionControl != null)
                {
                    this.Controls.Add(m_ExtendedFunctionControl);
                    // Example: with panelLeft.Top 0, panelTreeButtons.Top 561 and a control 100 px
                    // high, the top edge is 456.
                    int top = panelLeft.Top + panelTreeButtons.Top - m_ExtendedFunctionControl.Height - 5;
                    m_ExtendedFunctionControl.Location = new System.Drawing.Point(5, top);
                    IBaseVariableManager ExtVar;
                    ExtVar = m_ExtendedFunctionControl;
                    if (ExtVar != null)
                    {
                        ExtVar.InitializeControl(this);
                        if (ExtVar is IBaseVariableManager2)
                            ((IBaseVariableManager2)ExtVar).OnConnectionStatusChange(Connected);
                    }
                    m_ExtendedFunctionControl.BringToFront();
                }
            }
            else
            {
                // Show only makes the control visible again; it is not initialized a second time.
                m_ExtendedFunctionControl.Show();
            }
        }

        private void btDiscard_Click(object sender, EventArgs e)
        {
            // The inherited discard runs without validation and without asking the page.
            DiscardUnsavedChanges();
        }

        private void btDefault_Click(object sender, EventArgs e)
        {
            // Calls the subclass hook; the base version does nothing.
            ResetToDefaults();
        }

        /// <summary>
        /// Shared by both menu buttons, since only one of them is visible at a time.
        /// </summary>
        private void btMenu_Click(object sender, EventArgs e)
        {
            if (m_HamburgerMenu != null)
            {
                // The menu opens at the cursor, converted to this control's coordinates.
                Point menupos = PointToClient(Cursor.Position);
                m_HamburgerMenu.Show(this, menupos);
            }
        }

        /// <summary>
        /// Uses the current page's help id, not MainHelpContextId and not the focused control's
        /// anchor as F1 does.
        /// </summary>
        private void btHelp_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(m_HelpContextId))
                ShowHelp(m_HelpContextId);
        }

        #endregion private methods

    }
}
