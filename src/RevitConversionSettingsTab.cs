/*
 * Shows the global conversion settings as form controls and writes them back. LoadSettings copies
 * each key from m_oPlugin.GlobalConversionSettings into check boxes, radio buttons and combo
 * boxes, and SaveSettings writes the same keys back from the controls. OnOk saves and then calls
 * Update, while OnCancel only calls Restore. The plot-scope radio buttons share one integer key,
 * and their click handlers enable the matching dependent controls and clear the plugin's selected
 * views. The folder-options dialog and the advanced-quality dialog work on the same settings
 * object, so the quality controls are pushed into it before the advanced dialog opens and read
 * back after OK.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

using System.Drawing;
using Mirilix.SDK;
using Mirilix.SDK.GUI;

using Mirilix.Utilities.Brand;
namespace Mirilix.Tab
{
    public class RevitConversionSettingsTab : ATabin
    {
        /// <summary>
        /// Key names used with GlobalConversionSettings. LoadSettings and SaveSettings read and
        /// write the same keys, so renaming one breaks the round trip for any value already stored.
        /// </summary>
        public const string TRANSFER_HLINKS = "TransferHyperLinks";
        public const string TRANSFER_FILE_PROPERTIES = "TransferFileProperties";
        public const string TRANSFER_SHEET_PROPERTIES = "TransferSheetProperties";
        public const string LAYOUT_AS_PAGE_LABEL = "LayoutAsPageLabel";
        /// <summary>
        /// Stored as an integer code: 0 is the current view, 4 is the current view with child
        /// views, 1 is all sheets and 3 is selected views or sheets.
        /// </summary>
        public const string WHAT_TO_PLOT = "WhatToPlot";
        /// <summary>
        /// Not read or written here. It is passed to FolderOptionsForm, which is handed the key it
        /// should work with.
        /// </summary>
        public const string USE_LAST_PDF_FOLDER = "UseLastPDFFolder";
        public const string LAST_PDF_FOLDER = "LastPDFFolder";
        public const string OPEN_IN_VIEWER = "OpenInViewer";
        public const string PROMPT_FILENAME = "PromptForFileName";
        public const string DELETE_PS = "DeleteTargetPs";
        public const string ONE_PDF_PER_PAGE = "OnePDFPerPage";
        public const string ADD_VIEWS_FOR_SHEETS = "AddViewsForSheets";
        public const string ADD_CHILD_VIEWS = "AddChildViews";
        /// <summary>
        /// Paired with REDUCE_3DCONTENT_DPI: the flag enables the DPI combo box, and the combo text
        /// is stored as-is.
        /// </summary>
        public const string REDUCE_3DCONTENT = "Reduce3DContent";
        public const string REDUCE_3DCONTENT_DPI = "Reduce3DContentDPI";

        #region Data Members
        private System.Windows.Forms.PictureBox pictureBoxGraphic;
        private System.Windows.Forms.GroupBox groupBoxGeneral;
        private System.Windows.Forms.Button buttonFolderOptions;
        private System.Windows.Forms.CheckBox checkBoxDeleteTemporaryPostscriptFiles;
        private System.Windows.Forms.CheckBox checkBoxViewResultsInPDFReader;
        private System.Windows.Forms.CheckBox checkBoxPromptForFileName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonLineMergeAdvanced;
        private System.Windows.Forms.CheckBox checkBoxLineMerge;
        private System.Windows.Forms.Label labelLineVector;
        private System.Windows.Forms.GroupBox groupBoxPDFQuality;
        private System.Windows.Forms.Label labelRasterImage;
        /// <summary>
        /// Starts with no items. LoadSettings fills it from the "ImageResolutionList" setting each
        /// time it runs.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxRasterImageQuality;
        private System.Windows.Forms.RadioButton radioButtonDraft;
        private System.Windows.Forms.RadioButton radioButtonPrint;
        private System.Windows.Forms.GroupBox groupBoxWhatToPlot;
        private System.Windows.Forms.GroupBox groupBoxTransferPaperSpaceHyperlinks;
        private System.Windows.Forms.CheckBox checkBoxSheetPropertiesData;
        private System.Windows.Forms.CheckBox checkBoxUseLayoutName;
        private System.Windows.Forms.CheckBox checkBoxFilePropertiesData;
        private System.Windows.Forms.CheckBox checkBoxHLinks;
        private System.Windows.Forms.RadioButton radioButtonAllSheets;
        private System.Windows.Forms.RadioButton radioButtonCurrentView;
        private System.Windows.Forms.CheckBox checkBoxAllSheetsAddViews;
        private System.Windows.Forms.CheckBox checkBoxAddChildViews;
        private System.Windows.Forms.RadioButton radioButtonSelectedViewsSheets;
        private System.Windows.Forms.Button buttonSelectViewsSheets;
        /// <summary>
        /// Items come from the resource file and it is a drop-down list, so its Text can only be
        /// one of those items.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxReduce3DContentDPI;
        private System.Windows.Forms.CheckBox checkBoxReduce3DContentDPI;
        private System.Windows.Forms.CheckBox checkBoxOnePDFPerPage;
        /// <summary>
        /// Holds the logo picture box. Clicks on either the panel or the picture go to
        /// pictureBoxGraphic_Click.
        /// </summary>
        private System.Windows.Forms.Panel panelGraphic;

        #endregion

        #region Constructors
        public RevitConversionSettingsTab()
        {
            // Must run first so the controls exist before the logo is assigned.
            InitializeComponent();

            // Set the help ID
            this.HelpContextID = 40;

            // LoadSettings reads this image's width and height to size the picture box, so the
            // image has to be set before settings are loaded.
            pictureBoxGraphic.Image = BrandManager.LogoLong;
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Writes the controls into the settings before Update, so Update sees the edited values.
        /// </summary>
        public override void OnOk(System.Object sender, System.EventArgs e)
        {
            this.SaveSettings();
            m_oPlugin.GlobalConversionSettings.Update();
        }

        /// <summary>
        /// Does not save the controls. Edits already pushed into the settings by
        /// buttonLineMergeAdvanced_Click are left for Restore to handle.
        /// </summary>
        public override void OnCancel(System.Object sender, System.EventArgs e)
        {
            m_oPlugin.GlobalConversionSettings.Restore();
        }
        #endregion

        /// <summary>
        /// Builds the control tree and wires the event handlers. Sizes, positions and texts come
        /// from the resource file through ApplyResources. Layout is suspended while children are
        /// added and resumed at the end. The 3D-DPI check box starts checked here, but LoadSettings
        /// overwrites that state.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RevitConversionSettingsTab));
            this.panelGraphic = new System.Windows.Forms.Panel();
            this.pictureBoxGraphic = new System.Windows.Forms.PictureBox();
            this.groupBoxGeneral = new System.Windows.Forms.GroupBox();
            this.checkBoxOnePDFPerPage = new System.Windows.Forms.CheckBox();
            this.buttonFolderOptions = new System.Windows.Forms.Button();
            this.checkBoxDeleteTemporaryPostscriptFiles = new System.Windows.Forms.CheckBox();
            this.checkBoxViewResultsInPDFReader = new System.Windows.Forms.CheckBox();
            this.checkBoxPromptForFileName = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonLineMergeAdvanced = new System.Windows.Forms.Button();
            this.checkBoxLineMerge = new System.Windows.Forms.CheckBox();
            this.labelLineVector = new System.Windows.Forms.Label();
            this.groupBoxPDFQuality = new System.Windows.Forms.GroupBox();
            this.comboBoxReduce3DContentDPI = new System.Windows.Forms.ComboBox();
            this.checkBoxReduce3DContentDPI = new System.Windows.Forms.CheckBox();
            this.labelRasterImage = new System.Windows.Forms.Label();
            this.comboBoxRasterImageQuality = new System.Windows.Forms.ComboBox();
            this.radioButtonDraft = new System.Windows.Forms.RadioButton();
            this.radioButtonPrint = new System.Windows.Forms.RadioButton();
            this.groupBoxWhatToPlot = new System.Windows.Forms.GroupBox();
            this.buttonSelectViewsSheets = new System.Windows.Forms.Button();
            this.radioButtonSelectedViewsSheets = new System.Windows.Forms.RadioButton();
            this.checkBoxAddChildViews = new System.Windows.Forms.CheckBox();
            this.checkBoxAllSheetsAddViews = new System.Windows.Forms.CheckBox();
            this.radioButtonAllSheets = new System.Windows.Forms.RadioButton();
            this.radioButtonCurrentView = new System.Windows.Forms.RadioButton();
            this.groupBoxTransferPaperSpaceHyperlinks = new System.Windows.Forms.GroupBox();
            this.checkBoxSheetPropertiesData = new System.Windows.Forms.CheckBox();
            this.checkBoxUseLayoutName = new System.Windows.Forms.CheckBox();
            this.checkBoxFilePropertiesData = new System.Windows.Forms.CheckBox();
            this.checkBoxHLinks = new System.Windows.Forms.CheckBox();
            this.panelGraphic.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGraphic)).BeginInit();
            this.groupBoxGeneral.SuspendLayout();
            this.groupBoxPDFQuality.SuspendLayout();
            this.groupBoxWhatToPlot.SuspendLayout();
            this.groupBoxTransferPaperSpaceHyperlinks.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelGraphic
            // 
            this.panelGraphic.BackColor = System.Drawing.Color.White;
            this.panelGraphic.Controls.Add(this.pictureBoxGraphic);
            this.panelGraphic.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.panelGraphic, "panelGraphic");
            this.panelGraphic.Name = "panelGraphic";
            this.panelGraphic.Click += new System.EventHandler(this.pictureBoxGraphic_Click);
            // 
            // pictureBoxGraphic
            // 
            resources.ApplyResources(this.pictureBoxGraphic, "pictureBoxGraphic");
            this.pictureBoxGraphic.Name = "pictureBoxGraphic";
            this.pictureBoxGraphic.TabStop = false;
            this.pictureBoxGraphic.Click += new System.EventHandler(this.pictureBoxGraphic_Click);
            // 
            // groupBoxGeneral
            // 
            this.groupBoxGeneral.Controls.Add(this.checkBoxOnePDFPerPage);
            this.groupBoxGeneral.Controls.Add(this.buttonFolderOptions);
            this.groupBoxGeneral.Controls.Add(this.checkBoxDeleteTemporaryPostscriptFiles);
            this.groupBoxGeneral.Controls.Add(this.checkBoxViewResultsInPDFReader);
            this.groupBoxGeneral.Controls.Add(this.checkBoxPromptForFileName);
            resources.ApplyResources(this.groupBoxGeneral, "groupBoxGeneral");
            this.groupBoxGeneral.Name = "groupBoxGeneral";
            this.groupBoxGeneral.TabStop = false;
            // 
            // checkBoxOnePDFPerPage
            // 
            resources.ApplyResources(this.checkBoxOnePDFPerPage, "checkBoxOnePDFPerPage");
            this.checkBoxOnePDFPerPage.Name = "checkBoxOnePDFPerPage";
            this.checkBoxOnePDFPerPage.CheckedChanged += new System.EventHandler(this.checkBoxOnePDFPerPage_CheckedChanged);
            // 
            // buttonFolderOptions
            // 
            resources.ApplyResources(this.buttonFolderOptions, "buttonFolderOptions");
            this.buttonFolderOptions.Name = "buttonFolderOptions";
            this.buttonFolderOptions.UseVisualStyleBackColor = true;
            this.buttonFolderOptions.Click += new System.EventHandler(this.buttonFolderOptions_Click);
            // 
            // checkBoxDeleteTemporaryPostscriptFiles
            // 
            resources.ApplyResources(this.checkBoxDeleteTemporaryPostscriptFiles, "checkBoxDeleteTemporaryPostscriptFiles");
            this.checkBoxDeleteTemporaryPostscriptFiles.Name = "checkBoxDeleteTemporaryPostscriptFiles";
            // 
            // checkBoxViewResultsInPDFReader
            // 
            resources.ApplyResources(this.checkBoxViewResultsInPDFReader, "checkBoxViewResultsInPDFReader");
            this.checkBoxViewResultsInPDFReader.Name = "checkBoxViewResultsInPDFReader";
            // 
            // checkBoxPromptForFileName
            // 
            resources.ApplyResources(this.checkBoxPromptForFileName, "checkBoxPromptForFileName");
            this.checkBoxPromptForFileName.Name = "checkBoxPromptForFileName";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // buttonLineMergeAdvanced
            // 
            resources.ApplyResources(this.buttonLineMergeAdvanced, "buttonLineMergeAdvanced");
            this.buttonLineMergeAdvanced.Name = "buttonLineMergeAdvanced";
            this.buttonLineMergeAdvanced.Click += new System.EventHandler(this.buttonLineMergeAdvanced_Click);
            // 
            // checkBoxLineMerge
            // 
            resources.ApplyResources(this.checkBoxLineMerge, "checkBoxLineMerge");
            this.checkBoxLineMerge.Name = "checkBoxLineMerge";
            // 
            // labelLineVector
            // 
            resources.ApplyResources(this.labelLineVector, "labelLineVector");
            this.labelLineVector.Name = "labelLineVector";
            // 
            // groupBoxPDFQuality
            // 
            this.groupBoxPDFQuality.Controls.Add(this.comboBoxReduce3DContentDPI);
            this.groupBoxPDFQuality.Controls.Add(this.checkBoxReduce3DContentDPI);
            this.groupBoxPDFQuality.Controls.Add(this.label1);
            this.groupBoxPDFQuality.Controls.Add(this.buttonLineMergeAdvanced);
            this.groupBoxPDFQuality.Controls.Add(this.checkBoxLineMerge);
            this.groupBoxPDFQuality.Controls.Add(this.labelLineVector);
            this.groupBoxPDFQuality.Controls.Add(this.labelRasterImage);
            this.groupBoxPDFQuality.Controls.Add(this.comboBoxRasterImageQuality);
            this.groupBoxPDFQuality.Controls.Add(this.radioButtonDraft);
            this.groupBoxPDFQuality.Controls.Add(this.radioButtonPrint);
            resources.ApplyResources(this.groupBoxPDFQuality, "groupBoxPDFQuality");
            this.groupBoxPDFQuality.Name = "groupBoxPDFQuality";
            this.groupBoxPDFQuality.TabStop = false;
            // 
            // comboBoxReduce3DContentDPI
            // 
            this.comboBoxReduce3DContentDPI.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxReduce3DContentDPI, "comboBoxReduce3DContentDPI");
            this.comboBoxReduce3DContentDPI.Items.AddRange(new object[] {
            resources.GetString("comboBoxReduce3DContentDPI.Items"),
            resources.GetString("comboBoxReduce3DContentDPI.Items1"),
            resources.GetString("comboBoxReduce3DContentDPI.Items2"),
            resources.GetString("comboBoxReduce3DContentDPI.Items3")});
            this.comboBoxReduce3DContentDPI.Name = "comboBoxReduce3DContentDPI";
            // 
            // checkBoxReduce3DContentDPI
            // 
            this.checkBoxReduce3DContentDPI.Checked = true;
            this.checkBoxReduce3DContentDPI.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.checkBoxReduce3DContentDPI, "checkBoxReduce3DContentDPI");
            this.checkBoxReduce3DContentDPI.Name = "checkBoxReduce3DContentDPI";
            this.checkBoxReduce3DContentDPI.Click += new System.EventHandler(this.Reduce3DContentDPIclick);
            // 
            // labelRasterImage
            // 
            resources.ApplyResources(this.labelRasterImage, "labelRasterImage");
            this.labelRasterImage.Name = "labelRasterImage";
            // 
            // comboBoxRasterImageQuality
            // 
            this.comboBoxRasterImageQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxRasterImageQuality, "comboBoxRasterImageQuality");
            this.comboBoxRasterImageQuality.Name = "comboBoxRasterImageQuality";
            // 
            // radioButtonDraft
            // 
            resources.ApplyResources(this.radioButtonDraft, "radioButtonDraft");
            this.radioButtonDraft.Name = "radioButtonDraft";
            // 
            // radioButtonPrint
            // 
            resources.ApplyResources(this.radioButtonPrint, "radioButtonPrint");
            this.radioButtonPrint.Name = "radioButtonPrint";
            // 
            // groupBoxWhatToPlot
            // 
            this.groupBoxWhatToPlot.Controls.Add(this.buttonSelectViewsSheets);
            this.groupBoxWhatToPlot.Controls.Add(this.radioButtonSelectedViewsSheets);
            this.groupBoxWhatToPlot.Controls.Add(this.checkBoxAddChildViews);
            this.groupBoxWhatToPlot.Controls.Add(this.checkBoxAllSheetsAddViews);
            this.groupBoxWhatToPlot.Controls.Add(this.radioButtonAllSheets);
            this.groupBoxWhatToPlot.Controls.Add(this.radioButtonCurrentView);
            resources.ApplyResources(this.groupBoxWhatToPlot, "groupBoxWhatToPlot");
            this.groupBoxWhatToPlot.Name = "groupBoxWhatToPlot";
            this.groupBoxWhatToPlot.TabStop = false;
            // 
            // buttonSelectViewsSheets
            // 
            resources.ApplyResources(this.buttonSelectViewsSheets, "buttonSelectViewsSheets");
            this.buttonSelectViewsSheets.Name = "buttonSelectViewsSheets";
            this.buttonSelectViewsSheets.UseVisualStyleBackColor = true;
            this.buttonSelectViewsSheets.Click += new System.EventHandler(this.buttonSelectViewsSheets_Click);
            // 
            // radioButtonSelectedViewsSheets
            // 
            resources.ApplyResources(this.radioButtonSelectedViewsSheets, "radioButtonSelectedViewsSheets");
            this.radioButtonSelectedViewsSheets.Name = "radioButtonSelectedViewsSheets";
            this.radioButtonSelectedViewsSheets.Click += new System.EventHandler(this.radioButtonSelectedViewsSheets_Click);
            // 
            // checkBoxAddChildViews
            // 
            resources.ApplyResources(this.checkBoxAddChildViews, "checkBoxAddChildViews");
            this.checkBoxAddChildViews.Name = "checkBoxAddChildViews";
            this.checkBoxAddChildViews.Click += new System.EventHandler(this.checkBoxAddChildViews_Click);
            // 
            // checkBoxAllSheetsAddViews
            // 
            resources.ApplyResources(this.checkBoxAllSheetsAddViews, "checkBoxAllSheetsAddViews");
            this.checkBoxAllSheetsAddViews.Name = "checkBoxAllSheetsAddViews";
            this.checkBoxAllSheetsAddViews.Click += new System.EventHandler(this.checkBoxAllSheetsAddViews_Click);
            // 
            // radioButtonAllSheets
            // 
            resources.ApplyResources(this.radioButtonAllSheets, "radioButtonAllSheets");
            this.radioButtonAllSheets.Name = "radioButtonAllSheets";
            this.radioButtonAllSheets.Click += new System.EventHandler(this.radioButtonAllSheets_Click);
            // 
            // radioButtonCurrentView
            // 
            resources.ApplyResources(this.radioButtonCurrentView, "radioButtonCurrentView");
            this.radioButtonCurrentView.Name = "radioButtonCurrentView";
            this.radioButtonCurrentView.Click += new System.EventHandler(this.radioButtonCurrentView_Click);
            // 
            // groupBoxTransferPaperSpaceHyperlinks
            // 
            this.groupBoxTransferPaperSpaceHyperlinks.Controls.Add(this.checkBoxSheetPropertiesData);
            this.groupBoxTransferPaperSpaceHyperlinks.Controls.Add(this.checkBoxUseLayoutName);
            this.groupBoxTransferPaperSpaceHyperlinks.Controls.Add(this.checkBoxFilePropertiesData);
            this.groupBoxTransferPaperSpaceHyperlinks.Controls.Add(this.checkBoxHLinks);
            resources.ApplyResources(this.groupBoxTransferPaperSpaceHyperlinks, "groupBoxTransferPaperSpaceHyperlinks");
            this.groupBoxTransferPaperSpaceHyperlinks.Name = "groupBoxTransferPaperSpaceHyperlinks";
            this.groupBoxTransferPaperSpaceHyperlinks.TabStop = false;
            // 
            // checkBoxSheetPropertiesData
            // 
            resources.ApplyResources(this.checkBoxSheetPropertiesData, "checkBoxSheetPropertiesData");
            this.checkBoxSheetPropertiesData.Name = "checkBoxSheetPropertiesData";
            // 
            // checkBoxUseLayoutName
            // 
            resources.ApplyResources(this.checkBoxUseLayoutName, "checkBoxUseLayoutName");
            this.checkBoxUseLayoutName.Name = "checkBoxUseLayoutName";
            this.checkBoxUseLayoutName.UseVisualStyleBackColor = true;
            // 
            // checkBoxFilePropertiesData
            // 
            resources.ApplyResources(this.checkBoxFilePropertiesData, "checkBoxFilePropertiesData");
            this.checkBoxFilePropertiesData.Name = "checkBoxFilePropertiesData";
            // 
            // checkBoxHLinks
            // 
            resources.ApplyResources(this.checkBoxHLinks, "checkBoxHLinks");
            this.checkBoxHLinks.Name = "checkBoxHLinks";
            // 
            // RevitConversionSettingsTab
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.groupBoxGeneral);
            this.Controls.Add(this.groupBoxPDFQuality);
            this.Controls.Add(this.groupBoxWhatToPlot);
            this.Controls.Add(this.groupBoxTransferPaperSpaceHyperlinks);
            this.Controls.Add(this.panelGraphic);
            this.Name = "RevitConversionSettingsTab";
            this.panelGraphic.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGraphic)).EndInit();
            this.groupBoxGeneral.ResumeLayout(false);
            this.groupBoxPDFQuality.ResumeLayout(false);
            this.groupBoxWhatToPlot.ResumeLayout(false);
            this.groupBoxTransferPaperSpaceHyperlinks.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public override void LoadSettings()
        {
            // Fills every control from GlobalConversionSettings and sets enabled states so they
            // match the loaded values.
            PushbuttonPub.log.Log("Tab.RevitConversionSettingsTab.LoadSettings()", "Loading...");


            // Keeps the logo's aspect ratio at the box's fixed width. For example, a 400×100 image
            // gives a ratio of 0.25, so a 200-wide box becomes 50 high.
            float fRatio = ((float)pictureBoxGraphic.Image.Height) / pictureBoxGraphic.Image.Width;
            pictureBoxGraphic.Height = (int)(pictureBoxGraphic.Width * fRatio);


            checkBoxViewResultsInPDFReader.Checked = m_oPlugin.GlobalConversionSettings.GetBool(OPEN_IN_VIEWER);
            checkBoxPromptForFileName.Checked = m_oPlugin.GlobalConversionSettings.GetBool(PROMPT_FILENAME);
            checkBoxDeleteTemporaryPostscriptFiles.Checked = m_oPlugin.GlobalConversionSettings.GetBool(DELETE_PS);
            checkBoxOnePDFPerPage.Checked = m_oPlugin.GlobalConversionSettings.GetBool(ONE_PDF_PER_PAGE);
            checkBoxAllSheetsAddViews.Checked = m_oPlugin.GlobalConversionSettings.GetBool(ADD_VIEWS_FOR_SHEETS);
            checkBoxAddChildViews.Checked = m_oPlugin.GlobalConversionSettings.GetBool(ADD_CHILD_VIEWS);

            checkBoxHLinks.Checked = m_oPlugin.GlobalConversionSettings.GetBool(TRANSFER_HLINKS);
            checkBoxFilePropertiesData.Checked = m_oPlugin.GlobalConversionSettings.GetBool(TRANSFER_FILE_PROPERTIES);
            checkBoxSheetPropertiesData.Checked = m_oPlugin.GlobalConversionSettings.GetBool(TRANSFER_SHEET_PROPERTIES);
            checkBoxUseLayoutName.Checked = m_oPlugin.GlobalConversionSettings.GetBool(LAYOUT_AS_PAGE_LABEL);
            // Codes 0 and 4 both select the current view; the child-view flag is restored
            // separately from ADD_CHILD_VIEWS. Any other code, such as 2, matches no case and
            // leaves the radio buttons and enabled states as the designer set them.
            int plotType = m_oPlugin.GlobalConversionSettings.GetInt(WHAT_TO_PLOT);
            switch (plotType)
            {
                case 0:
                case 4:
                    radioButtonCurrentView.Checked = true;
                    checkBoxAllSheetsAddViews.Enabled = false;
                    checkBoxAddChildViews.Enabled = true;
                    buttonSelectViewsSheets.Enabled = false;
                    break;
                case 1:
                    radioButtonAllSheets.Checked = true;
                    checkBoxAllSheetsAddViews.Enabled = true;
                    checkBoxAddChildViews.Enabled = false;
                    buttonSelectViewsSheets.Enabled = false;
                    break;
                case 3:
                    radioButtonSelectedViewsSheets.Checked = true;
                    buttonSelectViewsSheets.Enabled = true;
                    checkBoxAllSheetsAddViews.Enabled = false;
                    checkBoxAddChildViews.Enabled = false;
                    break;
            }

            checkBoxLineMerge.Checked = m_oPlugin.GlobalConversionSettings.GetBool("LineMergeOn");
            // Both radio buttons come from the one "LineQuality" flag: true selects Draft and
            // false selects Print.
            radioButtonDraft.Checked = m_oPlugin.GlobalConversionSettings.GetBool("LineQuality");
            radioButtonPrint.Checked = !m_oPlugin.GlobalConversionSettings.GetBool("LineQuality");

            // Cleared first so that loading twice does not duplicate the list items.
            comboBoxRasterImageQuality.Items.Clear();
            comboBoxRasterImageQuality.Text = "";
            string sImageResDPI = m_oPlugin.GlobalConversionSettings.GetString("ImageResDPI");
            if (sImageResDPI != null)
            {
                sImageResDPI = sImageResDPI.Trim();
            }
            string[] psImageResDPIList = null;
            // The list may be stored either as a string array or as a List<string>; both are
            // turned into an array.
            object oImageResDPIList = m_oPlugin.GlobalConversionSettings.Get("ImageResolutionList");
            if (oImageResDPIList is string[])
            {
                psImageResDPIList = (string[])oImageResDPIList;
            }
            else if (oImageResDPIList is List<string>)
            {
                psImageResDPIList = (  (List<string>) oImageResDPIList  ).ToArray();
            }

            foreach (string sItem in psImageResDPIList)
            {
                comboBoxRasterImageQuality.Items.Add(sItem);
                // Both sides are compared trimmed. For example, a stored " 300" matches an item
                // "300 ", and Text is then set to the untrimmed item.
                if (sItem.Trim() == sImageResDPI)
                {
                    comboBoxRasterImageQuality.Text = sItem;
                }
            }

            // If no item matched the stored DPI, the last item in the list is selected.
            if (comboBoxRasterImageQuality.Text.Length == 0 && comboBoxRasterImageQuality.Items.Count > 0)
            {
                comboBoxRasterImageQuality.SelectedIndex = comboBoxRasterImageQuality.Items.Count - 1;
            }
            // The enabled state is taken from the check box after its value is loaded, matching
            // what Reduce3DContentDPIclick does on a click.
            comboBoxReduce3DContentDPI.Text = m_oPlugin.GlobalConversionSettings.GetString(REDUCE_3DCONTENT_DPI);
            checkBoxReduce3DContentDPI.Checked = m_oPlugin.GlobalConversionSettings.GetBool(REDUCE_3DCONTENT);
            comboBoxReduce3DContentDPI.Enabled = checkBoxReduce3DContentDPI.Checked;
            // Repeated here because checkBoxOnePDFPerPage_CheckedChanged runs only when the value
            // actually changes. Without this line, a value equal to the previous one would leave a
            // stale enabled state.
            checkBoxViewResultsInPDFReader.Enabled = !checkBoxOnePDFPerPage.Checked;
        }

        /// <summary>
        /// Writes every control back to GlobalConversionSettings. Booleans and integers go through
        /// the SetString overloads.
        /// </summary>
        public void SaveSettings()
        {
            PushbuttonPub.log.Log("Tab.RevitConversionSettingsTab.SaveSettings()", "Saving...");

            m_oPlugin.GlobalConversionSettings.SetString(TRANSFER_HLINKS, checkBoxHLinks.Checked);
            m_oPlugin.GlobalConversionSettings.SetString(LAYOUT_AS_PAGE_LABEL, checkBoxUseLayoutName.Checked);
            m_oPlugin.GlobalConversionSettings.SetString(TRANSFER_FILE_PROPERTIES, checkBoxFilePropertiesData.Checked);
            m_oPlugin.GlobalConversionSettings.SetString(TRANSFER_SHEET_PROPERTIES, checkBoxSheetPropertiesData.Checked);

            m_oPlugin.GlobalConversionSettings.SetString(OPEN_IN_VIEWER, checkBoxViewResultsInPDFReader.Checked);
            m_oPlugin.GlobalConversionSettings.SetString(PROMPT_FILENAME, checkBoxPromptForFileName.Checked);
            m_oPlugin.GlobalConversionSettings.SetString(DELETE_PS, checkBoxDeleteTemporaryPostscriptFiles.Checked);
            m_oPlugin.GlobalConversionSettings.SetString(ONE_PDF_PER_PAGE, checkBoxOnePDFPerPage.Checked);
            m_oPlugin.GlobalConversionSettings.SetString(ADD_VIEWS_FOR_SHEETS, checkBoxAllSheetsAddViews.Checked);
            m_oPlugin.GlobalConversionSettings.SetString(ADD_CHILD_VIEWS, checkBoxAddChildViews.Checked);

            m_oPlugin.GlobalConversionSettings.SetString("LineQuality", radioButtonDraft.Checked);
            // "[Default]" is stored as "-1". buttonLineMergeAdvanced_Click turns "-1" back into
            // the last combo item.
            if (comboBoxRasterImageQuality.Text == "[Default]")
            {
                m_oPlugin.GlobalConversionSettings.SetString("ImageResDPI", "-1");
            }
            else
            {
                m_oPlugin.GlobalConversionSettings.SetString("ImageResDPI", comboBoxRasterImageQuality.Text.Trim());
            }
            m_oPlugin.GlobalConversionSettings.SetString("LineMergeOn", checkBoxLineMerge.Checked);

            // Encodes the plot scope read by the switch in LoadSettings. The current view with
            // child views checked gives 4, without them 0; all sheets gives 1; anything else gives
            // 3.
            if (radioButtonCurrentView.Checked)
            {
                if (!checkBoxAddChildViews.Checked)
                {
                    m_oPlugin.GlobalConversionSettings.SetString(WHAT_TO_PLOT, 0);
                }
                else
                {
                    m_oPlugin.GlobalConversionSettings.SetString(WHAT_TO_PLOT, 4);
                }
            }
            else if (radioButtonAllSheets.Checked)
            {
                m_oPlugin.GlobalConversionSettings.SetString(WHAT_TO_PLOT, 1);
            }
            else
            {
                m_oPlugin.GlobalConversionSettings.SetString(WHAT_TO_PLOT, 3);
            }

            m_oPlugin.GlobalConversionSettings.SetString(REDUCE_3DCONTENT_DPI, comboBoxReduce3DContentDPI.Text);
            m_oPlugin.GlobalConversionSettings.SetString(REDUCE_3DCONTENT, checkBoxReduce3DContentDPI.Checked);
        }

        #region Event Handlers

        private void pictureBoxGraphic_Click(object sender, System.EventArgs e)
        {
            // Passes BrandManager.CompanyURLlocal to Process.Start, so the shell opens it with its
            // default handler.
            System.Diagnostics.Process.Start(BrandManager.CompanyURLlocal);
        }

        private void buttonFolderOptions_Click(object sender, System.EventArgs e)
        {
            // The dialog edits the shared settings object directly. It is shown modal to this tab
            // and disposed once it closes.
            FolderOptionsForm oFolderOptionsForm = new FolderOptionsForm(m_oPlugin.GlobalConversionSettings, USE_LAST_PDF_FOLDER);
            oFolderOptionsForm.ShowDialog(this);
            oFolderOptionsForm.Dispose();
        }

        private void buttonLineMergeAdvanced_Click(object sender, System.EventArgs e)
        {
            // Pushes the on-screen quality values into the settings first, so the advanced dialog
            // starts from what the user sees rather than from the last saved values.
            m_oPlugin.GlobalConversionSettings.SetString("LineQuality", radioButtonDraft.Checked);
            if (comboBoxRasterImageQuality.Text == "[Default]")
            {
                m_oPlugin.GlobalConversionSettings.SetString("ImageResDPI", "-1");
            }
            else
            {
                m_oPlugin.GlobalConversionSettings.SetString("ImageResDPI", comboBoxRasterImageQuality.Text);
            }
            m_oPlugin.GlobalConversionSettings.SetString("LineMergeOn", checkBoxLineMerge.Checked);

            AdvancedSettingsForm oAdvancedSettingsForm = new AdvancedSettingsForm(m_oPlugin.GlobalConversionSettings, null, false, null);
            // Reads the values back only on OK. Otherwise the controls keep their state, but the
            // values pushed above remain in the settings.
            if (oAdvancedSettingsForm.ShowDialog() == DialogResult.OK)
            {
                radioButtonDraft.Checked = m_oPlugin.GlobalConversionSettings.GetBool("LineQuality");
                radioButtonPrint.Checked = !m_oPlugin.GlobalConversionSettings.GetBool("LineQuality");
                checkBoxLineMerge.Checked = m_oPlugin.GlobalConversionSettings.GetBool("LineMergeOn");
                try
                {
                    string sImageResDPI = m_oPlugin.GlobalConversionSettings.GetString("ImageResDPI");
                    // "-1" maps back to the last list item, the same fallback LoadSettings uses
                    // when no item matches.
                    if (sImageResDPI == "-1")
                    {
                        comboBoxRasterImageQuality.SelectedIndex = comboBoxRasterImageQuality.Items.Count - 1;
                    }
                    else
                    {
                        comboBoxRasterImageQuality.Text = sImageResDPI;
                    }
                }
                catch (Exception)
                {
                }
            }
            oAdvancedSettingsForm.Dispose();
        }

        private string LoadFromRegistry(string sToken, string sDefault)
        {
            // Returns an empty string when the key does not exist. sDefault is returned only when
            // the key exists but the value is absent.
            string sResult = "";
            RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Mirilix Software\\Pushbutton PDF\\Revit");
            if (key != null)
            {
                sResult = (string)key.GetValue(sToken, sDefault);
                key.Close();
            }
            return sResult;
        }

        private void SaveToRegistry(string sToken, string sValue)
        {
            // CreateSubKey opens the key, creating it first if it does not exist, under the
            // current user's hive.
            RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\Mirilix Software\\Pushbutton PDF\\Revit");
            if (key != null)
            {
                key.SetValue(sToken, sValue);
                key.Close();
            }
        }

        /// <summary>
        /// Each of the three plot-scope handlers enables only the controls that apply to its mode,
        /// the same as the LoadSettings switch. Each one also clears the plugin's selected views,
        /// so a selection made under another mode is not carried over.
        /// </summary>
        private void radioButtonAllSheets_Click(object sender, System.EventArgs e)
        {
            this.checkBoxAllSheetsAddViews.Enabled = true;
            this.checkBoxAddChildViews.Enabled = false;
            this.buttonSelectViewsSheets.Enabled = false;
            this.m_oPlugin.ClearSelectedViews();
        }

        private void radioButtonCurrentView_Click(object sender, System.EventArgs e)
        {
            this.checkBoxAllSheetsAddViews.Enabled = false;
            this.checkBoxAddChildViews.Enabled = true;
            this.buttonSelectViewsSheets.Enabled = false;
            this.m_oPlugin.ClearSelectedViews();
        }

        private void radioButtonSelectedViewsSheets_Click(object sender, System.EventArgs e)
        {
            this.checkBoxAllSheetsAddViews.Enabled = false;
            this.checkBoxAddChildViews.Enabled = false;
            this.buttonSelectViewsSheets.Enabled = true;
            this.m_oPlugin.ClearSelectedViews();
        }

        /// <summary>
        /// Changing the child-view option also clears any earlier selection of views.
        /// </summary>
        private void checkBoxAddChildViews_Click(object sender, System.EventArgs e)
        {
            this.m_oPlugin.ClearSelectedViews();
        }

        private void checkBoxAllSheetsAddViews_Click(object sender, System.EventArgs e)
        {
            this.m_oPlugin.ClearSelectedViews();
        }

        private void buttonSelectViewsSheets_Click(object sender, System.EventArgs e)
        {
            // Opens the plugin's own selection dialog. The button is enabled only while selected
            // views or sheets is the chosen mode.
            this.m_oPlugin.ShowSelectViewsDialog();
        }

        private void Reduce3DContentDPIclick(object sender, System.EventArgs e)
        {
            // Click fires after the check state has toggled, so Checked already holds the new
            // value here.
            CheckBox oCheckbox = (CheckBox)sender;
            this.comboBoxReduce3DContentDPI.Enabled = oCheckbox.Checked;
        }
        private void checkBoxOnePDFPerPage_CheckedChanged(object sender, System.EventArgs e)
        {
            // Opening results in the PDF reader is disabled while one PDF per page is on. This
            // handler also fires when LoadSettings sets Checked.
            checkBoxViewResultsInPDFReader.Enabled = !checkBoxOnePDFPerPage.Checked;
        }

        #endregion
    }
}
