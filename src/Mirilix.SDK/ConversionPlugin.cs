using System.Collections.Generic;
using System.Windows.Forms;
using Mirilix.SDK.GUI;

namespace Mirilix.SDK
{
    /// <summary>
    /// The plug-in: it holds the shared conversion settings, the names of the open document's
    /// views and sheets, and the views and sheets selected for conversion.
    /// </summary>
    public class ConversionPlugin
    {
        #region Data Members
        private readonly string[] m_psViewsAndSheets;
        private List<string> m_oSelectedViews = new List<string>();
        #endregion

        #region Constructors
        public ConversionPlugin(ConversionSettings oSettings, string[] psViewsAndSheets)
        {
            GlobalConversionSettings = oSettings;
            m_psViewsAndSheets = psViewsAndSheets;
        }
        #endregion

        public ConversionSettings GlobalConversionSettings { get; private set; }

        /// <summary>
        /// The views and sheets that the conversion plots when "selected views/sheets" is chosen.
        /// </summary>
        public IList<string> SelectedViews
        {
            get { return m_oSelectedViews; }
        }

        public void ClearSelectedViews()
        {
            m_oSelectedViews.Clear();
        }

        /// <summary>
        /// Lets the user check the views and sheets to plot; OK makes them the selection.
        /// </summary>
        public void ShowSelectViewsDialog()
        {
            using (SelectViewsForm oForm = new SelectViewsForm(m_psViewsAndSheets, m_oSelectedViews))
            {
                if (oForm.ShowDialog() == DialogResult.OK)
                {
                    m_oSelectedViews = oForm.CheckedViews;
                }
            }
        }
    }
}
