using System;
using System.Windows.Forms;

namespace Mirilix.SDK.GUI
{
    /// <summary>
    /// A settings page. The dialog that holds it hands it the plug-in, calls LoadSettings, and
    /// wires its OK and Cancel buttons to OnOk and OnCancel.
    /// </summary>
    public abstract class ATabin : UserControl
    {
        protected ConversionPlugin m_oPlugin;

        public int HelpContextID { get; set; }

        public ConversionPlugin Plugin
        {
            get { return m_oPlugin; }
            set { m_oPlugin = value; }
        }

        public abstract void LoadSettings();

        public virtual void OnOk(object sender, EventArgs e)
        {
        }

        public virtual void OnCancel(object sender, EventArgs e)
        {
        }
    }
}
