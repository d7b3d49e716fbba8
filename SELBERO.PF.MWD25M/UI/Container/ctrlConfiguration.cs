/*
 * Builds a tree-navigated configuration container for the device. The constructor reads a registry
 * switch and names the button, header and help variables. It then registers tree entries in
 * display order, each with an optional help page and tile items bound to device variables.
 * OnInitialized attaches an online view, builds the localized hamburger menu and opens the
 * information entry. When an entry is selected, CreateControlInstance creates its display page
 * once and caches it by name. Clicking a menu item writes that item's name into the write-menu
 * variable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SELBERO.PF.MWD25M.UI.Display;
using SELBERO.PF.BaseUi.Classes;
using SELBERO.PF.BaseUi.UI.Container;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.DTM;
using SELBERO.PF.MWD25M.Dtm;
using System.Drawing;
using SELBERO.PF.BaseUi.UI.Controls;
using SELBERO.BaseUI;
using SELBERO.DTM.General;


namespace SELBERO.PF.MWD25M.UI.Container
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid(DtmConsts.CGUI_CLASSID_CONFIGURATION)]
    [System.Runtime.InteropServices.ProgId(DtmConsts.CGUI_PROGID_CONFIGURATION)]
    public class ctrlConfiguration : ctrlBaseContainerWithTree
        {
        #region ComRegisterFunction, ComUnregisterFunction
        [System.Runtime.InteropServices.ComRegisterFunction()]
        private static void ComRegister(System.Type t)
        {
            SELBERO.BaseUI.Container.FDTGuiContainerControl.ComRegisterGui(t);
        }
        [System.Runtime.InteropServices.ComUnregisterFunction()]
        private static void ComUnregister(System.Type t)
        {
            SELBERO.BaseUI.Container.FDTGuiContainerControl.ComUnregisterGui(t);
        }
        #endregion

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Holds display pages keyed by display name. Only CreateControlInstance fills it, so each
        /// name gets at most one page instance for the container's lifetime.
        /// </summary>
        private Dictionary<string, ctrlBaseDisplayControl> m_ControlList = null;

       public ctrlConfiguration() : base("", true, true)
        {
            // Required for Windows.Forms Class Composition Designer support
            InitializeComponent();

            this.BackColor = DtmConsts.CCOLOR_DEFBACKCOLOR;
            DefaultWriteValueMode = enumWriteValueMode.Delay;
            // Reads DeviceStateIcon from the current user's registry under CREGBASE, using "NO" as
            // the default. ToUpper makes the test case-insensitive, so "yes" turns the option on,
            // while a missing value or any other text leaves it off.
            this.SupportDifferentStateIcon = ToolFunctions.GetRegValue(Microsoft.Win32.Registry.CurrentUser, DtmConsts.CREGBASE, "DeviceStateIcon", "NO").ToUpper() == "YES";

            // Set Variables
            this.VariableHelpfile = SELBERO.PF.MWD25M.Dtm.VAR.VarHelpFile.ToString();
            this.MainHelpContextId = "index.html";
            this.SetWriteMenu(SELBERO.PF.MWD25M.Dtm.VAR.ControlParameter.ToString());
            this.SetButttonVariables("ButtonClose", "ButtonApply", "ButtonDiscard", "ButtonDefault");
            this.SetTreeButttonVariables("", "ButtonUpload", "ButtonDownload");
            
            m_ControlList = new Dictionary<string, ctrlBaseDisplayControl>();

            // The header is given the device name variable and the device description label.
            this.SetHeaderVariables(SELBERO.PF.MWD25M.Dtm.VAR.VarDeviceName.ToString(), SELBERO.PF.MWD25M.Dtm.VAR.LabelDeviceDescription.ToString());

            
            // Info
            this.AddTreeItem(SELBERO.PF.MWD25M.Dtm.VAR.DisplayInformation.ToString(), 0, SELBERO.PF.MWD25M.Dtm.VAR.DisplayInformation.ToString(),
                enumTreeSymbol.fiInformation);
            // Integer 0 marks a group entry and 1 marks the entries below it. These sensor
            // information tiles read enumDataset.Last, while every other tile here reads
            // enumDataset.Cache.
            this.AddTreeItem(SELBERO.PF.MWD25M.Dtm.VAR.DisplaySensorInformation.ToString(), 1, SELBERO.PF.MWD25M.Dtm.VAR.DisplaySensorInformation.ToString(),
                enumTreeSymbol.fiNotes, "html\\SensorInformation.html", new clsTileDescriptionItem(enumDataset.Last, SELBERO.PF.MWD25M.Dtm.VAR.VarDeviceName.ToString(),
                enumTileItemValueType.DynamicText),
                new clsTileDescriptionItem(enumDataset.Last, SELBERO.PF.MWD25M.Dtm.VAR.VarHardwareRevision.ToString(),
                enumTileItemValueType.DynamicText),
                new clsTileDescriptionItem(enumDataset.Last, SELBERO.PF.MWD25M.Dtm.VAR.VarFirmwareRevision.ToString(),
                enumTileItemValueType.DynamicText)
                );

           // Init CAN-open
           this.AddTreeItem(SELBERO.PF.MWD25M.Dtm.VAR.DisplayInformationCANOpen.ToString(), 1, 
               SELBERO.PF.MWD25M.Dtm.VAR.DisplayInformationCANOpen.ToString(),
               enumTreeSymbol.fiDocuments, "html\\InformationCANOpen.html",new clsTileDescriptionItem(enumDataset.Cache, SELBERO.PF.MWD25M.Dtm.VAR.VarNodeId.ToString(),
               enumTileItemValueType.ButtonsText)
               );

           // DTM info
           this.AddTreeItem(SELBERO.PF.MWD25M.Dtm.VAR.DisplayInformationAbout.ToString(), 1, 
                SELBERO.PF.MWD25M.Dtm.VAR.DisplayInformationAbout.ToString(),
                enumTreeSymbol.fiDocuments, "html\\InformationDtm.html",new clsTileDescriptionItem(enumDataset.Cache, SELBERO.PF.MWD25M.Dtm.VAR.VarDtmVersion.ToString(),
                enumTileItemValueType.ButtonsText)
                );
                
            // Configuration
            this.AddTreeItem(SELBERO.PF.MWD25M.Dtm.VAR.LabelConfiguration.ToString(), 0, SELBERO.PF.MWD25M.Dtm.VAR.DisplaySensorOutputConfigurationCanOpen.ToString(),
                enumTreeSymbol.fiChangeSettings);

            // This is the first child of the Configuration group. The group entry above is added
            // with this entry's display name as its third argument, not with its own label name.
            this.AddTreeItem(SELBERO.PF.MWD25M.Dtm.VAR.DisplaySensorOutputConfigurationCanOpen.ToString(), 1, SELBERO.PF.MWD25M.Dtm.VAR.DisplaySensorOutputConfigurationCanOpen.ToString(),
                enumTreeSymbol.fiDocuments, "html\\SensorOutputConfigurationCanOpen.html",
                new clsTileDescriptionItem(enumDataset.Cache, SELBERO.PF.MWD25M.Dtm.VAR.VarHeartbeatTime.ToString(), 
                                       enumTileItemValueType.DynamicText),
               new clsTileDescriptionItem(enumDataset.Cache, SELBERO.PF.MWD25M.Dtm.VAR.VarTransmissionType.ToString(), 
                                       enumTileItemValueType.ButtonsText));
            // Two Cache tiles are shown as button text: measurement mode and filter mode.
            this.AddTreeItem(SELBERO.PF.MWD25M.Dtm.VAR.DisplaySensorConfigurationEvaluation.ToString(), 1, SELBERO.PF.MWD25M.Dtm.VAR.DisplaySensorConfigurationEvaluation.ToString(),
                enumTreeSymbol.fiDocuments, "html\\SensorConfigurationEvaluation.html",
                new clsTileDescriptionItem(enumDataset.Cache, SELBERO.PF.MWD25M.Dtm.VAR.VarMeasurementMode.ToString(), 
                                       enumTileItemValueType.ButtonsText),
                new clsTileDescriptionItem(enumDataset.Cache, SELBERO.PF.MWD25M.Dtm.VAR.VarFilterMode.ToString(), 
                                       enumTileItemValueType.ButtonsText));
            // This entry has a single tile, the LED configuration value, shown as button text.
            this.AddTreeItem(SELBERO.PF.MWD25M.Dtm.VAR.DisplaySensorConfigurationConfiguration.ToString(), 1, SELBERO.PF.MWD25M.Dtm.VAR.DisplaySensorConfigurationConfiguration.ToString(),
                enumTreeSymbol.fiDocuments, "html\\SensorConfigurationConfiguration.html",
                new clsTileDescriptionItem(enumDataset.Cache, SELBERO.PF.MWD25M.Dtm.VAR.VarLEDConfiguration.ToString(), 
                                       enumTileItemValueType.ButtonsText));

            // Analysis
            this.AddTreeItem(SELBERO.PF.MWD25M.Dtm.VAR.DisplaySensorAnalysis.ToString(), 0, SELBERO.PF.MWD25M.Dtm.VAR.DisplaySensorAnalysis.ToString(),
                enumTreeSymbol.fiLoopDisplay);
            // The analysis tiles use WriteButton, unlike the DynamicText and ButtonsText tiles
            // above.
            this.AddTreeItem(SELBERO.PF.MWD25M.Dtm.VAR.DisplaySensorObservationTrend.ToString(), 1, SELBERO.PF.MWD25M.Dtm.VAR.DisplaySensorObservationTrend.ToString(),
                enumTreeSymbol.fiAnalyze, "html\\SensorObservationTrend.html",
               new clsTileDescriptionItem(enumDataset.Cache, SELBERO.PF.MWD25M.Dtm.VAR.LabelSensorObservationTrend.ToString(), 
                                       enumTileItemValueType.WriteButton));
            // DisplaySensorAnalysis is added twice, once at level 0 and once at level 1.
            // CreateControlInstance caches by name, so both entries share one page instance.
            this.AddTreeItem(SELBERO.PF.MWD25M.Dtm.VAR.DisplaySensorAnalysis.ToString(), 1, SELBERO.PF.MWD25M.Dtm.VAR.DisplaySensorAnalysis.ToString(),
                enumTreeSymbol.fiLoopDisplay, "html\\SensorAnalysis.html",
                new clsTileDescriptionItem(enumDataset.Cache, SELBERO.PF.MWD25M.Dtm.VAR.LabelSensorAnalysis.ToString(), 
                                       enumTileItemValueType.WriteButton));

            // Service
            this.AddTreeItem(SELBERO.PF.MWD25M.Dtm.VAR.DisplaySensorService.ToString(), 0, SELBERO.PF.MWD25M.Dtm.VAR.DisplaySensorService.ToString(),
                enumTreeSymbol.fiRepair, "html\\SensorService.html");

            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ctrlConfiguration
            // 
            this.Name = "ctrlConfiguration";
            this.Size = new System.Drawing.Size(832, 488);
            this.ResumeLayout(false);

        }
        #endregion

        protected override void OnInitialized()
        {
            // The base initialization runs first, so the container is set up before the online
            // view is attached to it.
            base.OnInitialized();

            ctrlDisplayOnlineView ctrlOnlineView = new ctrlDisplayOnlineView();
            
            // The online view is given the container only if it implements IBaseVariableManager.
            // SetOnlineViewDisplay still runs when the cast yields null.
            SELBERO.BaseUI.IBaseVariableManager ctrlbasedisplay = ctrlOnlineView as SELBERO.BaseUI.IBaseVariableManager;
            
            if (ctrlbasedisplay != null)
            {

                ctrlbasedisplay.InitializeControl(this);


                // The connection flag is true for every state except scEConnectionOffline, so the
                // view starts with the current connection status.
                if (ctrlbasedisplay is IBaseVariableManager2)
                    ((SELBERO.BaseUI.IBaseVariableManager2)ctrlbasedisplay).OnConnectionStatusChange(this.CurrentConnectionState != SDKTYPELIBLib.enumSDKConnectionState.scEConnectionOffline);
                    

            }
            this.SetOnlineViewDisplay(ctrlOnlineView, false);
            
            // The menu is built here because its labels need the localization and language set up
            // during initialization. OnLangIDChange rebuilds it later.
            UpdateHamburgerMenu();
            // Only the names handled in CreateControlInstance's switch produce a page.
            // DisplayInformation has no case there, so for this name that method returns null.
            this.ShowDisplay(SELBERO.PF.MWD25M.Dtm.VAR.DisplayInformation.ToString());

        }

        #region overrides

        /// <summary>
        /// Returns the cached page for displayname if one exists. Otherwise it creates the page,
        /// configures it and caches it. Names it cannot map return null and are not cached, so a
        /// later call parses them again.
        /// </summary>
        protected override ctrlBaseDisplayControl CreateControlInstance(string displayname)
        {
            ctrlBaseDisplayControl retval = null;
            
            // check is it already created? 
            if (m_ControlList.ContainsKey(displayname))
            {
                retval = m_ControlList[displayname];
            }
            else
            {

                ctrlBaseDisplayControl newcontrol = null;
                SELBERO.PF.MWD25M.Dtm.VAR disp = SELBERO.PF.MWD25M.Dtm.VAR.Invalid;
                try
                {
                    // Enum.Parse is case-sensitive and throws for names it does not know. The
                    // empty catch leaves disp as Invalid, so an unknown name such as "Foo" ends
                    // with a null result and no exception.
                    disp = (SELBERO.PF.MWD25M.Dtm.VAR)Enum.Parse(typeof(SELBERO.PF.MWD25M.Dtm.VAR), displayname);
                }
                catch { }
                if (disp != SELBERO.PF.MWD25M.Dtm.VAR.Invalid)
                {
                    switch (disp)
                    {
                        
                        case SELBERO.PF.MWD25M.Dtm.VAR.DisplaySensorInformation:
                             newcontrol = new SELBERO.PF.MWD25M.UI.Display.ctrlDisplaySensorInformation();
                                break;
                        case SELBERO.PF.MWD25M.Dtm.VAR.DisplaySensorOutputConfigurationCanOpen:
                                newcontrol = new SELBERO.PF.MWD25M.UI.Display.ctrlDisplaySensorOutputConfigurationCanOpen();
                                break;
                        case SELBERO.PF.MWD25M.Dtm.VAR.DisplaySensorConfigurationEvaluation:
                                newcontrol = new SELBERO.PF.MWD25M.UI.Display.ctrlDisplaySensorConfigurationEvaluation();
                                break;
                        case SELBERO.PF.MWD25M.Dtm.VAR.DisplaySensorAnalysis:
                                newcontrol = new SELBERO.PF.MWD25M.UI.Display.ctrlDisplaySensorAnalysis();
                                break;
                        case SELBERO.PF.MWD25M.Dtm.VAR.DisplaySensorConfigurationConfiguration:
                                newcontrol = new SELBERO.PF.MWD25M.UI.Display.ctrlDisplaySensorConfigurationConfiguration();
                                break;
                        
                        case SELBERO.PF.MWD25M.Dtm.VAR.DisplaySensorService:
                                newcontrol = new SELBERO.PF.MWD25M.UI.Display.ctrlDisplaySensorService();
                                break;

                        case SELBERO.PF.MWD25M.Dtm.VAR.DisplayInformationAbout:
                                newcontrol = new SELBERO.PF.MWD25M.UI.Display.ctrlDisplayInformationDTM();
                                break;
                        case SELBERO.PF.MWD25M.Dtm.VAR.DisplaySensorObservationTrend:
                                newcontrol = new SELBERO.PF.MWD25M.UI.Display.ctrlDisplaySensorObservationTrend();
                                break;

                        case SELBERO.PF.MWD25M.Dtm.VAR.DisplayInformationCANOpen:
                                newcontrol = new SELBERO.PF.MWD25M.UI.Display.ctrlDisplayInformationCANOpen();
                                break;
                        default:
                                // Enum members with no case here, such as DisplayInformation or
                                // the label entries, leave newcontrol null.
                                break;

                    }

                    if (newcontrol != null)
                    {
                        // The page is cached before it is configured. A second request for
                        // "DisplaySensorService", for example, returns this same object.
                        m_ControlList.Add(displayname, newcontrol);
                        newcontrol.AutoScroll = true;
                        // AutoScrollMinSize takes the page's designed size before Size is
                        // overwritten below. Scrollbars therefore appear when the panel shrinks
                        // below that designed size, not below 664x332.
                        newcontrol.AutoScrollMinSize = newcontrol.Size;
                        newcontrol.Dock = System.Windows.Forms.DockStyle.Fill;
                        newcontrol.Location = new System.Drawing.Point(0, 0);
                        newcontrol.Name = displayname;
                        newcontrol.Size = new System.Drawing.Size(664, 332);
                        newcontrol.TabIndex = 2;
                         // Each page is created only once, so this handler is attached once per
                         // page.
                         newcontrol.OnChanged += new DelegateOnChanged(OnDisplayChanged);
                         retval = newcontrol;
                    }
                    
                
                }

            }
            return retval;
        }  

    
        protected override void OnLangIDChange(string strNewLangId)
        {
            base.OnLangIDChange(strNewLangId);
            // The menu is rebuilt after the base handles the change, so the menu labels use the
            // new language id.
            UpdateHamburgerMenu();
            
        }
        #endregion

        /// <summary>
        /// Each call builds a fresh ContextMenu in a fixed order: load, save, print, help. Each
        /// label comes from DianavLoc in CurrentLanguageId, and each Tag holds the item's VAR name
        /// for Menu_Click.
        /// </summary>
        private void UpdateHamburgerMenu()
        {
             
            ContextMenu mnuShortcut = new ContextMenu();

            MenuItem mnuItem = new MenuItem(this.DianavLoc.GetLabel(VAR.ButtonLoadData.ToString(), this.CurrentLanguageId),
                    new System.EventHandler(Menu_Click));
            mnuItem.Tag = VAR.ButtonLoadData.ToString();
            mnuShortcut.MenuItems.Add(mnuItem);
            mnuItem = new MenuItem(this.DianavLoc.GetLabel(VAR.ButtonSaveData.ToString(), this.CurrentLanguageId),
                    new System.EventHandler(Menu_Click));
            mnuItem.Tag = VAR.ButtonSaveData.ToString();
            mnuShortcut.MenuItems.Add(mnuItem);
           
            mnuItem = new MenuItem(this.DianavLoc.GetLabel(VAR.ButtonPrint.ToString(), this.CurrentLanguageId),
                    new System.EventHandler(Menu_Click));
            mnuItem.Tag = VAR.ButtonPrint.ToString();
            mnuShortcut.MenuItems.Add(mnuItem);
            mnuItem = new MenuItem(this.DianavLoc.GetLabel(VAR.ButtonHelp.ToString(), this.CurrentLanguageId),
                    new System.EventHandler(Menu_Click));
            mnuItem.Tag = VAR.ButtonHelp.ToString();
            mnuShortcut.MenuItems.Add(mnuItem);
            
            // The new menu is handed to the container, taking the place of any menu built by an
            // earlier call.
            SetHamburgerMenu(mnuShortcut);
        }

        /// <summary>
        /// Every item built in UpdateHamburgerMenu has a Tag set, so Tag.ToString() is non-null for
        /// those items. For example, choosing print writes "ButtonPrint" to the variable named by
        /// WriteMenuName in the Cache dataset, with 1 as the last argument.
        /// </summary>
        private void Menu_Click(object sender, System.EventArgs e)
        {
            MenuItem mnu = sender as MenuItem;
            if (mnu != null)
            {
                WriteVariable(enumDataset.Cache, this.WriteMenuName, mnu.Tag.ToString(), 1);
            }
        }

    }
}
