/*
 * Shows the line quality, the raster resolution and line merge held in the shared settings, and on
 * OK writes the edits back into that same object in memory; nothing here touches the registry. The
 * constructor fills the controls from the settings, and buttonOK_Click turns them back into
 * strings under the same keys. A value read here and saved unchanged comes back as it was, with
 * the last list entry written as "-1".
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Mirilix.SDK.GUI
{
    /// <summary>
    /// Edits the line quality, the raster image resolution and line merge stored in the shared
    /// settings. OK writes them back; Cancel writes nothing.
    /// </summary>
    public class AdvancedSettingsForm : Form
    {
        #region Data Members
        /// <summary>
        /// The caller's settings object. What OK writes is seen by the page and by anything else
        /// holding it, and Cancel leaves it unchanged.
        /// </summary>
        private readonly ConversionSettings m_oSettings;
        private System.Windows.Forms.Label labelLineVector;
        private System.Windows.Forms.RadioButton radioButtonDraft;
        private System.Windows.Forms.RadioButton radioButtonPrint;
        private System.Windows.Forms.Label labelRasterImage;
        private System.Windows.Forms.ComboBox comboBoxRasterImageQuality;
        private System.Windows.Forms.CheckBox checkBoxLineMerge;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        #endregion

        #region Constructors
        /// <summary>
        /// The page passes null, false and null for the last three parameters; the dialog reads
        /// nothing from them.
        /// </summary>
        public AdvancedSettingsForm(ConversionSettings oSettings, object oReserved, bool bReserved, object oReserved2)
        {
            InitializeComponent();

            m_oSettings = oSettings;
            // A LineQuality of "True" checks Draft. A missing or unparsable value makes GetBool
            // return false, so Print is checked.
            radioButtonDraft.Checked = m_oSettings.GetBool("LineQuality");
            radioButtonPrint.Checked = !m_oSettings.GetBool("LineQuality");
            checkBoxLineMerge.Checked = m_oSettings.GetBool("LineMergeOn");
            // The list is a string[] or a List<string>, as in the page.
            foreach (string sItem in (IEnumerable<string>)m_oSettings.Get(ConversionSettings.IMAGE_RESOLUTION_LIST))
            {
                comboBoxRasterImageQuality.Items.Add(sItem);
            }
            // -1 stands for the last entry, "[Default]".
            string sImageResDPI = m_oSettings.GetString("ImageResDPI");
            if (sImageResDPI == "-1")
            {
                comboBoxRasterImageQuality.SelectedIndex = comboBoxRasterImageQuality.Items.Count - 1;
            }
            else
            {
                // Any other value is selected by its text, so "72" and " 72 " count as different
                // entries here.
                comboBoxRasterImageQuality.Text = sImageResDPI;
            }
        }
        #endregion

        private void InitializeComponent()
        {
            this.labelLineVector = new System.Windows.Forms.Label();
            this.radioButtonDraft = new System.Windows.Forms.RadioButton();
            this.radioButtonPrint = new System.Windows.Forms.RadioButton();
            this.labelRasterImage = new System.Windows.Forms.Label();
            this.comboBoxRasterImageQuality = new System.Windows.Forms.ComboBox();
            this.checkBoxLineMerge = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelLineVector
            // 
            this.labelLineVector.Location = new System.Drawing.Point(12, 15);
            this.labelLineVector.Name = "labelLineVector";
            this.labelLineVector.Size = new System.Drawing.Size(120, 20);
            this.labelLineVector.Text = "Line vector quality:";
            // 
            // radioButtonDraft
            // 
            this.radioButtonDraft.Location = new System.Drawing.Point(140, 12);
            this.radioButtonDraft.Name = "radioButtonDraft";
            this.radioButtonDraft.Size = new System.Drawing.Size(70, 24);
            this.radioButtonDraft.Text = "Draft";
            // 
            // radioButtonPrint
            // 
            this.radioButtonPrint.Location = new System.Drawing.Point(215, 12);
            this.radioButtonPrint.Name = "radioButtonPrint";
            this.radioButtonPrint.Size = new System.Drawing.Size(70, 24);
            this.radioButtonPrint.Text = "Print";
            // 
            // labelRasterImage
            // 
            this.labelRasterImage.Location = new System.Drawing.Point(12, 47);
            this.labelRasterImage.Name = "labelRasterImage";
            this.labelRasterImage.Size = new System.Drawing.Size(120, 20);
            this.labelRasterImage.Text = "Raster image DPI:";
            // 
            // comboBoxRasterImageQuality
            // 
            this.comboBoxRasterImageQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRasterImageQuality.Location = new System.Drawing.Point(140, 44);
            this.comboBoxRasterImageQuality.Name = "comboBoxRasterImageQuality";
            this.comboBoxRasterImageQuality.Size = new System.Drawing.Size(145, 21);
            // 
            // checkBoxLineMerge
            // 
            this.checkBoxLineMerge.Location = new System.Drawing.Point(12, 76);
            this.checkBoxLineMerge.Name = "checkBoxLineMerge";
            this.checkBoxLineMerge.Size = new System.Drawing.Size(200, 24);
            this.checkBoxLineMerge.Text = "Line merge";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(129, 112);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(210, 112);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.Text = "Cancel";
            // 
            // AdvancedSettingsForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(297, 149);
            this.Controls.Add(this.labelLineVector);
            this.Controls.Add(this.radioButtonDraft);
            this.Controls.Add(this.radioButtonPrint);
            this.Controls.Add(this.labelRasterImage);
            this.Controls.Add(this.comboBoxRasterImageQuality);
            this.Controls.Add(this.checkBoxLineMerge);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdvancedSettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Advanced Quality";
            this.ResumeLayout(false);
        }

        #region Event Handlers
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Convert.ToString of the bool stores "True" or "False", which GetBool reads back.
            m_oSettings.SetString("LineQuality", radioButtonDraft.Checked);
            // The label "[Default]" goes back as "-1", the inverse of the constructor's mapping.
            // Other entries are stored as their shown text.
            if (comboBoxRasterImageQuality.Text == "[Default]")
            {
                m_oSettings.SetString("ImageResDPI", "-1");
            }
            else
            {
                m_oSettings.SetString("ImageResDPI", comboBoxRasterImageQuality.Text);
            }
            m_oSettings.SetString("LineMergeOn", checkBoxLineMerge.Checked);
        }
        #endregion
    }
}
