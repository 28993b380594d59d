using System;
using System.Windows.Forms;
using Mirilix.SDK;

namespace Mirilix.Tab.Example
{
    /// <summary>
    /// Stands in for the CAD host: it creates the plug-in with an open document's view and sheet
    /// names and opens the settings page in a dialog, as the host does.
    /// </summary>
    public static class Program
    {
        public const string REGISTRY_KEY = "Software\\Mirilix\\Tab";
        public static readonly string[] VIEWS_AND_SHEETS = { "Level 1", "Level 2", "3D View", "Sheet A101 - Plans", "Sheet A201 - Sections" };

        [STAThread]
        public static void Main()
        {
            ConversionPlugin oPlugin = new ConversionPlugin(new ConversionSettings(REGISTRY_KEY), VIEWS_AND_SHEETS);
            CreateSettingsDialog(oPlugin).ShowDialog();
        }

        /// <summary>
        /// The settings dialog: the page, loaded with the plug-in's settings, and OK and Cancel
        /// buttons wired to the page's OnOk and OnCancel.
        /// </summary>
        public static Form CreateSettingsDialog(ConversionPlugin oPlugin)
        {
            RevitConversionSettingsTab oPage = new RevitConversionSettingsTab();
            oPage.Plugin = oPlugin;

            Button oOkButton = new Button();
            oOkButton.Text = "OK";
            oOkButton.DialogResult = DialogResult.OK;
            oOkButton.Location = new System.Drawing.Point(oPage.Width - 170, oPage.Height + 8);
            oOkButton.Click += new EventHandler(oPage.OnOk);

            Button oCancelButton = new Button();
            oCancelButton.Text = "Cancel";
            oCancelButton.DialogResult = DialogResult.Cancel;
            oCancelButton.Location = new System.Drawing.Point(oPage.Width - 85, oPage.Height + 8);
            oCancelButton.Click += new EventHandler(oPage.OnCancel);

            Form oDialog = new Form();
            oDialog.Text = "Conversion Settings";
            oDialog.ClientSize = new System.Drawing.Size(oPage.Width, oPage.Height + 40);
            oDialog.FormBorderStyle = FormBorderStyle.FixedDialog;
            oDialog.AcceptButton = oOkButton;
            oDialog.CancelButton = oCancelButton;
            oDialog.Controls.Add(oPage);
            oDialog.Controls.Add(oOkButton);
            oDialog.Controls.Add(oCancelButton);

            oPage.LoadSettings();
            return oDialog;
        }
    }
}
