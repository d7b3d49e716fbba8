/*
 * Shows the visible children of a parent display item as pages of a DevExpress tab control and
 * builds each page's display control only when that page is first selected. Initialize stores the
 * owning container and keeps the parent item in tabData.Tag. RefreshTabview then rebuilds the
 * pages from it, storing each child item in its page's Tag. On selection, the container creates
 * the control, which is initialised with connection state and language when it implements the
 * manager interfaces. Its help context id is passed back to the container. Initialize has to run
 * before any page is selected, because control creation and help updates go through m_Container.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTab;
using SELBERO.BaseUI;
using SELBERO.BaseUI.GenericControl;
using SELBERO.BaseUI.General;
using SELBERO.PF.BaseUi.Classes;
using SELBERO.PF.BaseUi.UI.Container;
using SELBERO.PF.BaseUi.UI.Display;
namespace SELBERO.PF.BaseUi.UI.Controls
{
    public class ctrlTabViewContainer : ctrlUIBase
    {
        
        /// <summary>
        /// container displaying the menu
        /// </summary>
        private ctrlBaseContainerWithTree m_Container;

        /// <summary>
        /// Padding put on both sides of every tab caption.
        /// </summary>
        private const string CTABCAPTIONSPACE = "     ";

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraTab.XtraTabControl tabData;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ctrlTabViewContainer()
        {
            this.InitializeComponent();
            this.tabData.SelectedPageChanged += this.tabData_SelectedPageChanged;
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    this.components.Dispose();
                }
                // Removes the display controls that were created on demand from every page.
                foreach(XtraTabPage ctab in this.tabData.TabPages)
                {
                     ctab.Controls.Clear();
                }
            }
            this.m_Container = null;
            base.Dispose( disposing );
        }

        /// <summary>
        /// Selected Display
        /// </summary>
        public ctrlBaseDisplayControl SelectedControl
        {
            get
            {
                ctrlBaseDisplayControl ctrl = null;
                // Yields null when no page is selected, when the selected page has not built its
                // control yet, or when its first control is of another type.
                if(this.tabData.SelectedTabPage!= null && this.tabData.SelectedTabPage.Controls.Count>0)
                {
                    ctrl = this.tabData.SelectedTabPage.Controls[0] as PF.BaseUi.UI.Display.ctrlBaseDisplayControl;      
                }
                return ctrl;
            }
        }

        public void UpdateDisplayItemCaption(clsDisplayItem item)
        {
            foreach (XtraTabPage ctab in this.tabData.TabPages)
            {
                clsDisplayItem displayitem = ctab.Tag as clsDisplayItem; 
                if(displayitem == item)
                {
                    // Doubles each ampersand so it is drawn literally instead of being taken as a
                    // mnemonic prefix; "In & Out" is shown as "In & Out" inside the padding.
                    ctab.Text = CTABCAPTIONSPACE + item.Caption.Replace("&","&&") + CTABCAPTIONSPACE;
                    break;
                }
            }
        }

        public void Initialize(clsDisplayItem parentitem, ctrlBaseContainerWithTree container)
        {
            this.m_Container = container;
            this.tabData.Tag = parentitem;
            this.RefreshTabview();  
        }

        public void RefreshTabview()
        {
            // The control stays hidden while its pages are rebuilt.
            this.tabData.Visible = false;
            // Also removes the two pages created by the designer.
            this.tabData.TabPages.Clear();
            clsDisplayItem parentitem = this.tabData.Tag as clsDisplayItem;
            foreach(clsDisplayItem item in parentitem.VisibleChildList)
            {
                this.tabData.TabPages.Add(item.Caption);
                // TabPages.Add(string) creates the page, which is then fetched as the last entry
                // to set it up.
                XtraTabPage ctab = this.tabData.TabPages[this.tabData.TabPages.Count -1];
                ctab.BackColor = this.tabData.AppearancePage.PageClient.BackColor;
                ctab.Text = CTABCAPTIONSPACE + item.Caption.Replace("&", "&&") + CTABCAPTIONSPACE;
                // The page Tag holds the child item; UpdateDisplayItemCaption and the selection
                // handler both find their item through it.
                ctab.Tag = item;
                ctab.Appearance.PageClient.BorderColor = System.Drawing.Color.White;
            }
            this.tabData.ResumeLayout();
            // Clearing the selection first makes assigning page 0 a real change, so
            // SelectedPageChanged fires and builds that page's control. Page 0 is read directly,
            // so the parent item needs at least one visible child.
            this.tabData.SelectedTabPage = null;
            this.tabData.SelectedTabPage = this.tabData.TabPages[0];
            this.tabData.Visible = true;
        }

        /// <summary>
        /// Tples umschaltem
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabData_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            // Page is null when the selection is cleared during RefreshTabview; that case is
            // ignored.
            if(e.Page != null)
            {
                ctrlBaseContainerWithTree container = this.m_Container;
                ctrlBaseDisplayControl ctrl;
                String helpContextId = "";
                // An empty page has never been shown, so its control is created once here and kept
                // on the page for later selections.
                if(e.Page.Controls.Count == 0)
                {
                    clsDisplayItem item = e.Page.Tag as clsDisplayItem;
                    if(container != null && item != null)
                    {
                        ctrl = container.CreateControlInstance(item);
                        if(ctrl != null)
                        {
                            ctrl.TabStop = true;
                            ctrl.Visible = true;
                            e.Page.Controls.Add(ctrl);

                            IBaseVariableManager baseVariableManager = ctrl as IBaseVariableManager;
                            if(baseVariableManager != null)
                            {
                                IBaseVariableManager2 baseVariableManager2 = ctrl as IBaseVariableManager2;
                                // InitializeControl runs before connection status and language are
                                // pushed, and those two are pushed only when the control
                                // implements IBaseVariableManager2 as well.
                                baseVariableManager.InitializeControl(container);
                                if(baseVariableManager2 != null)
                                {
                                    baseVariableManager2.OnConnectionStatusChange(this.m_Container.Connected);
                                    baseVariableManager2.OnLanguageIdChange(this.m_Container.CurrentLanguageId);
                                }
                            }
                            if(!string.IsNullOrEmpty(ctrl.HelpContextId))
                            {
                                helpContextId = ctrl.HelpContextId;
                            }
                        }
                    }
                }
                else
                {
                    ctrl = e.Page.Controls[0] as ctrlBaseDisplayControl;
                    if(ctrl != null && !string.IsNullOrEmpty(ctrl.HelpContextId))
                    {
                        helpContextId = ctrl.HelpContextId;
                    }
                }
                // The container is told the help id on every page change, so a page without one
                // resets it to an empty string.
                if(container != null)
                {
                    container.SetHelpContextId(helpContextId);
                }
            }
        }

        private void InitializeComponent()
        {
            this.tabData = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            ((System.ComponentModel.ISupportInitialize)(this.tabData)).BeginInit();
            this.tabData.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabData
            // 
            this.tabData.Appearance.BackColor = System.Drawing.Color.White;
            this.tabData.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(216)))), ((int)(((byte)(216)))));
            this.tabData.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabData.Appearance.ForeColor = System.Drawing.Color.White;
            this.tabData.Appearance.Options.UseBackColor = true;
            this.tabData.Appearance.Options.UseBorderColor = true;
            this.tabData.Appearance.Options.UseFont = true;
            this.tabData.Appearance.Options.UseForeColor = true;
            this.tabData.AppearancePage.Header.BackColor = System.Drawing.Color.White;
            this.tabData.AppearancePage.Header.BorderColor = System.Drawing.Color.Black;      
            this.tabData.AppearancePage.Header.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabData.AppearancePage.Header.Options.UseBackColor = true;
            this.tabData.AppearancePage.Header.Options.UseBorderColor = true;
            this.tabData.AppearancePage.Header.Options.UseFont = true;
            this.tabData.AppearancePage.HeaderActive.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(165)))), ((int)(((byte)(135)))));
            this.tabData.AppearancePage.HeaderActive.Options.UseForeColor = true;
            this.tabData.AppearancePage.PageClient.BackColor = System.Drawing.Color.White;
            this.tabData.AppearancePage.PageClient.Options.UseBackColor = true;
            this.tabData.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tabData.BorderStylePage = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.tabData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabData.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabData.Location = new System.Drawing.Point(0, 0);
            this.tabData.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.tabData.LookAndFeel.UseDefaultLookAndFeel = false;
            this.tabData.Margin = new System.Windows.Forms.Padding(0);
            this.tabData.Name = "tabData";
            this.tabData.SelectedTabPage = this.xtraTabPage1;
            this.tabData.Size = new System.Drawing.Size(554, 349);
            this.tabData.TabIndex = 1;
            this.tabData.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[]
            {
                this.xtraTabPage1,
                this.xtraTabPage2
            });
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Appearance.PageClient.BorderColor = System.Drawing.Color.White;
            this.xtraTabPage1.Appearance.PageClient.Options.UseBorderColor = true;
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(552, 322);
            this.xtraTabPage1.Text = "xtraTabPage1";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Appearance.Header.BorderColor = System.Drawing.Color.Black;
            this.xtraTabPage2.Appearance.Header.Options.UseBorderColor = true;
            this.xtraTabPage2.Appearance.PageClient.BorderColor = System.Drawing.Color.White;
            this.xtraTabPage2.Appearance.PageClient.Options.UseBorderColor = true;
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(900, 524);
            this.xtraTabPage2.Text = "xtraTabPage2";
            // 
            // ctrlTabViewContainer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tabData);
            this.Name = "ctrlTabViewContainer";
            this.Size = new System.Drawing.Size(554, 349);
            ((System.ComponentModel.ISupportInitialize)(this.tabData)).EndInit();
            this.tabData.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

}
