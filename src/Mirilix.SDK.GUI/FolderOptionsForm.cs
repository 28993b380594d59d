/*
 * A one-check-box dialog over a single boolean setting whose key the caller chooses. The
 * constructor reads it with GetBool, and OK stores the box's state under the same key, in memory
 * only.
 */
using System;
using System.Windows.Forms;

namespace Mirilix.SDK.GUI
{
    /// <summary>
    /// Edits whether PDFs are saved to the last PDF folder used. OK writes the choice into the
    /// shared settings under the key it was given; Cancel writes nothing.
    /// </summary>
    public class FolderOptionsForm : Form
    {
        #region Data Members
        private readonly ConversionSettings m_oSettings;
        private readonly string m_sKey;
        private System.Windows.Forms.CheckBox checkBoxUseLastPDFFolder;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        #endregion

        #region Constructors
        public FolderOptionsForm(ConversionSettings oSettings, string sKey)
        {
            InitializeComponent();

            m_oSettings = oSettings;
            m_sKey = sKey;
            // A missing or unparsable value shows unchecked.
            checkBoxUseLastPDFFolder.Checked = m_oSettings.GetBool(m_sKey);
        }
        #endregion

        private void InitializeComponent()
        {
            this.checkBoxUseLastPDFFolder = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkBoxUseLastPDFFolder
            // 
            this.checkBoxUseLastPDFFolder.Location = new System.Drawing.Point(12, 12);
            this.checkBoxUseLastPDFFolder.Name = "checkBoxUseLastPDFFolder";
            this.checkBoxUseLastPDFFolder.Size = new System.Drawing.Size(260, 24);
            this.checkBoxUseLastPDFFolder.Text = "Save PDFs to the last PDF folder used";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(116, 48);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(197, 48);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.Text = "Cancel";
            // 
            // FolderOptionsForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(284, 85);
            this.Controls.Add(this.checkBoxUseLastPDFFolder);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FolderOptionsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Folder Options";
            this.ResumeLayout(false);
        }

        #region Event Handlers
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Stored as "True" or "False". Update on the settings is still needed before the value
            // reaches the registry.
            m_oSettings.SetString(m_sKey, checkBoxUseLastPDFFolder.Checked);
        }
        #endregion
    }
}
