/*
 * Builds a check list from the names it is given, checking those already in the selection, and
 * exposes what is checked as a new list. It never changes the selection itself, so the caller
 * decides whether to take CheckedViews; ConversionPlugin takes it only on OK.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Mirilix.SDK.GUI
{
    /// <summary>
    /// Lists the document's views and sheets with a check box each, the selected ones checked.
    /// </summary>
    public class SelectViewsForm : Form
    {
        #region Data Members
        private System.Windows.Forms.CheckedListBox checkedListBoxViews;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        #endregion

        #region Constructors
        public SelectViewsForm(IEnumerable<string> psViewsAndSheets, ICollection<string> oSelectedViews)
        {
            InitializeComponent();

            foreach (string sView in psViewsAndSheets)
            {
                // Items keep the given order. Contains matches names exactly, so a selected name
                // that is not in the list does not appear and is missing from CheckedViews.
                checkedListBoxViews.Items.Add(sView, oSelectedViews.Contains(sView));
            }
        }
        #endregion

        /// <summary>
        /// The names checked in the list.
        /// </summary>
        public List<string> CheckedViews
        {
            get
            {
                // A fresh list on every read, in list order rather than the order the boxes were
                // checked.
                List<string> oCheckedViews = new List<string>();
                foreach (object oItem in checkedListBoxViews.CheckedItems)
                {
                    oCheckedViews.Add((string)oItem);
                }
                return oCheckedViews;
            }
        }

        private void InitializeComponent()
        {
            this.checkedListBoxViews = new System.Windows.Forms.CheckedListBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkedListBoxViews
            // 
            this.checkedListBoxViews.CheckOnClick = true;
            this.checkedListBoxViews.Location = new System.Drawing.Point(12, 12);
            this.checkedListBoxViews.Name = "checkedListBoxViews";
            this.checkedListBoxViews.Size = new System.Drawing.Size(270, 214);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(126, 236);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(207, 236);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.Text = "Cancel";
            // 
            // SelectViewsForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(294, 273);
            this.Controls.Add(this.checkedListBoxViews);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectViewsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Views/Sheets";
            this.ResumeLayout(false);
        }
    }
}
