using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Mirilix.SDK;
using Mirilix.Tab.Example;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Mirilix.Tab.Tests
{
    /// <summary>
    /// The settings dialog of the example program over a registry key of the test's own, which
    /// is removed at the end.
    /// </summary>
    public sealed class OpenPage : IDisposable
    {
        public readonly string RegistryKey = "Software\\Mirilix\\Tests\\" + Guid.NewGuid().ToString("N");
        public ConversionPlugin Plugin;
        public Form Dialog;

        public void Store(string sName, object oValue)
        {
            using (RegistryKey oKey = Registry.CurrentUser.CreateSubKey(RegistryKey))
            {
                oKey.SetValue(sName, oValue);
            }
        }

        public void Open()
        {
            if (Dialog != null)
            {
                Dialog.Dispose();
            }
            Plugin = new ConversionPlugin(new ConversionSettings(RegistryKey), Program.VIEWS_AND_SHEETS);
            Dialog = Program.CreateSettingsDialog(Plugin);
            Dialog.Show();
        }

        public T Find<T>(string sName) where T : Control
        {
            return Find<T>(Dialog, sName);
        }

        public static T Find<T>(Control oParent, string sName) where T : Control
        {
            return (T)oParent.Controls.Find(sName, true).Single();
        }

        /// <summary>
        /// A user's click: check boxes and radio buttons change their state, then Click fires.
        /// </summary>
        public static void Click(Control oControl)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oControl, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Calls oOpen, which shows a modal dialog of type T, and runs oAction on that dialog from
        /// the dialog's own message loop. What oAction throws is thrown here once the dialog
        /// has closed.
        /// </summary>
        public static void Answer<T>(Action oOpen, Action<T> oAction) where T : Form
        {
            Exception oFailure = null;
            Timer oTimer = new Timer();
            oTimer.Interval = 50;
            oTimer.Tick += delegate
            {
                T oForm = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (oForm != null)
                {
                    oTimer.Stop();
                    try
                    {
                        oAction(oForm);
                    }
                    catch (Exception e)
                    {
                        oFailure = e;
                        oForm.Close();
                    }
                }
            };
            oTimer.Start();
            oOpen();
            oTimer.Dispose();
            if (oFailure != null)
            {
                ExceptionDispatchInfo.Capture(oFailure).Throw();
            }
        }

        public void Dispose()
        {
            if (Dialog != null)
            {
                Dialog.Dispose();
            }
            Registry.CurrentUser.DeleteSubKeyTree(RegistryKey, false);
        }
    }
}
