/*
 * Drives the example's settings dialog through OpenPage, each test with its own registry key, and
 * checks what the page shows and what reaches the shared settings and the registry. Values are
 * stored before Open so that the page's LoadSettings sees them. Open builds a fresh plug-in and
 * settings each time, so reopening reads back only what an OK wrote to the registry. Modal child
 * dialogs are answered with OpenPage.Answer, and OpenPage.Click stands in for user clicks where a
 * handler reacts to Click. The log and PATH tests rely on tests not running in parallel.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Mirilix.SDK;
using Mirilix.SDK.GUI;
using Mirilix.Tab.Example;
using Mirilix.Utilities.Brand;
using Xunit;

namespace Mirilix.Tab.Tests
{
    public class SettingsPageTests
    {
        [Fact]
        public void OpeningThePageShowsTheStoredSettings()
        {
            using (OpenPage oPage = new OpenPage())
            {
                // Strings as the registry holds them after a save; GetBool reads "True" and
                // "False".
                oPage.Store(RevitConversionSettingsTab.TRANSFER_HLINKS, "True");
                oPage.Store(RevitConversionSettingsTab.TRANSFER_FILE_PROPERTIES, "False");
                oPage.Store(RevitConversionSettingsTab.OPEN_IN_VIEWER, "True");
                oPage.Store(RevitConversionSettingsTab.ONE_PDF_PER_PAGE, "True");
                oPage.Store("LineQuality", "True");
                oPage.Store("LineMergeOn", "True");
                // A string array is written as a multi-string value and read back as string[], so
                // it replaces the built-in list. Its entries, spaces included, must appear
                // unchanged in the combo box.
                oPage.Store("ImageResolutionList", new string[] { " 72 ", "150", "[Default]" });
                oPage.Store("ImageResDPI", "72");
                oPage.Store(RevitConversionSettingsTab.REDUCE_3DCONTENT, "True");
                oPage.Store(RevitConversionSettingsTab.REDUCE_3DCONTENT_DPI, "150");
                oPage.Open();

                Assert.True(oPage.Find<CheckBox>("checkBoxHLinks").Checked);
                Assert.False(oPage.Find<CheckBox>("checkBoxFilePropertiesData").Checked);
                CheckBox oViewer = oPage.Find<CheckBox>("checkBoxViewResultsInPDFReader");
                Assert.True(oViewer.Checked);
                // One PDF per page stored as true is expected to disable the viewer option while
                // it keeps its stored check.
                Assert.False(oViewer.Enabled);
                Assert.True(oPage.Find<RadioButton>("radioButtonDraft").Checked);
                Assert.False(oPage.Find<RadioButton>("radioButtonPrint").Checked);
                Assert.True(oPage.Find<CheckBox>("checkBoxLineMerge").Checked);
                ComboBox oResolution = oPage.Find<ComboBox>("comboBoxRasterImageQuality");
                Assert.Equal(new object[] { " 72 ", "150", "[Default]" }, oResolution.Items.Cast<object>());
                // The stored "72" is expected to select the entry " 72 ", so the page is expected
                // to match resolutions while ignoring surrounding spaces.
                Assert.Equal(" 72 ", oResolution.Text);
                ComboBox oDPI = oPage.Find<ComboBox>("comboBoxReduce3DContentDPI");
                Assert.Equal("150", oDPI.Text);
                // Enabled because 3D reduction is stored as on.
                Assert.True(oDPI.Enabled);
                PictureBox oLogo = oPage.Find<PictureBox>("pictureBoxGraphic");
                // The logo box keeps LogoLong's 400 by 100 shape. Its height is width × 100 / 400
                // in integer arithmetic, so a box 290 wide must be 72 high (29000 / 400 = 72.5,
                // truncated).
                Assert.Equal(oLogo.Width * BrandManager.LogoLong.Height / BrandManager.LogoLong.Width, oLogo.Height);
            }
        }

        [Fact]
        public void AResolutionWithoutMatchSelectsTheLastEntryOfTheDefaultList()
        {
            using (OpenPage oPage = new OpenPage())
            {
                // 97 is not in the built-in list, which is the one used because no list is stored
                // here.
                oPage.Store("ImageResDPI", "97");
                oPage.Open();

                ComboBox oResolution = oPage.Find<ComboBox>("comboBoxRasterImageQuality");
                // With no stored list, Get returns the built-in List<string>, not a string[].
                Assert.True(oPage.Plugin.GlobalConversionSettings.Get("ImageResolutionList") is List<string>);
                Assert.Equal("[Default]", oResolution.Text);
                // An unmatched value is expected to fall back to the last entry, "[Default]", both
                // by index and by text.
                Assert.Equal(oResolution.Items.Count - 1, oResolution.SelectedIndex);
                // Nothing is stored for 3D reduction, so GetBool gives false and its DPI list is
                // expected to start disabled.
                Assert.False(oPage.Find<ComboBox>("comboBoxReduce3DContentDPI").Enabled);
            }
        }

        /// <summary>
        /// Stored codes 0 and 4 both show Current view, 1 shows All sheets and 3 shows Selected
        /// views. Code 2 checks none of the three and leaves every option enabled. Otherwise
        /// add-views is enabled only with All sheets, child views only with Current view, and the
        /// select button only with Selected views.
        /// </summary>
        [Theory]
        [InlineData(0, "radioButtonCurrentView", false, true, false)]
        [InlineData(4, "radioButtonCurrentView", false, true, false)]
        [InlineData(1, "radioButtonAllSheets", true, false, false)]
        [InlineData(3, "radioButtonSelectedViewsSheets", false, false, true)]
        [InlineData(2, null, true, true, true)]
        public void TheStoredWhatToPlotSetsTheChoiceAndItsOptions(int iCode, string sChoice, bool bAddViews, bool bChildViews, bool bSelect)
        {
            using (OpenPage oPage = new OpenPage())
            {
                oPage.Store(RevitConversionSettingsTab.WHAT_TO_PLOT, iCode.ToString());
                oPage.Open();

                foreach (string sRadio in new[] { "radioButtonCurrentView", "radioButtonAllSheets", "radioButtonSelectedViewsSheets" })
                {
                    // Exactly the expected radio button is checked and the other two are not; with
                    // a null choice, none is.
                    Assert.Equal(sRadio == sChoice, oPage.Find<RadioButton>(sRadio).Checked);
                }
                Assert.Equal(bAddViews, oPage.Find<CheckBox>("checkBoxAllSheetsAddViews").Enabled);
                Assert.Equal(bChildViews, oPage.Find<CheckBox>("checkBoxAddChildViews").Enabled);
                Assert.Equal(bSelect, oPage.Find<Button>("buttonSelectViewsSheets").Enabled);
            }
        }

        /// <summary>
        /// Each row pairs a choice and the child-views box with the code that OK must store:
        /// Current view alone saves 0, and Current view with child views saves 4.
        /// </summary>
        [Theory]
        [InlineData("radioButtonCurrentView", false, 0)]
        [InlineData("radioButtonCurrentView", true, 4)]
        [InlineData("radioButtonAllSheets", false, 1)]
        [InlineData("radioButtonSelectedViewsSheets", false, 3)]
        public void OkStoresThePageAndTheNextStartShowsIt(string sChoice, bool bChildViews, int iCode)
        {
            using (OpenPage oPage = new OpenPage())
            {
                // ImageResDPI starts at 150, so a stored "-1" can only come from the edit. What to
                // plot starts as All sheets.
                oPage.Store("ImageResDPI", "150");
                oPage.Store(RevitConversionSettingsTab.WHAT_TO_PLOT, "1");
                oPage.Open();
                // PerformClick on a radio button checks it, as a user's click would.
                oPage.Find<RadioButton>(sChoice).PerformClick();
                oPage.Find<CheckBox>("checkBoxAddChildViews").Checked = bChildViews;
                oPage.Find<CheckBox>("checkBoxHLinks").Checked = true;
                oPage.Find<ComboBox>("comboBoxRasterImageQuality").Text = "[Default]";
                // The accept button also runs the page's OnOk, which is expected to copy the page
                // into the settings and call Update.
                oPage.Dialog.AcceptButton.PerformClick();

                // A new settings object reads only the registry, so these values show that OK
                // reached it and did not stay in memory.
                ConversionSettings oStored = new ConversionSettings(oPage.RegistryKey);
                Assert.Equal(iCode, oStored.GetInt(RevitConversionSettingsTab.WHAT_TO_PLOT));
                Assert.Equal("-1", oStored.GetString("ImageResDPI"));
                Assert.True(oStored.GetBool(RevitConversionSettingsTab.TRANSFER_HLINKS));

                // Open disposes the old dialog and builds a new plug-in and settings from the
                // registry, as a fresh start would.
                oPage.Open();
                Assert.True(oPage.Find<RadioButton>(sChoice).Checked);
                Assert.True(oPage.Find<CheckBox>("checkBoxHLinks").Checked);
                Assert.Equal("[Default]", oPage.Find<ComboBox>("comboBoxRasterImageQuality").Text);
            }
        }

        /// <summary>
        /// Cancel must discard the in-memory edits, including those made by OK in the child
        /// dialogs, and return to what the last page OK stored.
        /// </summary>
        [Fact]
        public void CancelBringsBackTheSettingsOfTheLastOk()
        {
            using (OpenPage oPage = new OpenPage())
            {
                oPage.Open();
                oPage.Find<CheckBox>("checkBoxHLinks").Checked = true;
                // This first OK puts HLinks true into the registry.
                oPage.Dialog.AcceptButton.PerformClick();

                oPage.Find<CheckBox>("checkBoxHLinks").Checked = false;
                oPage.Find<RadioButton>("radioButtonDraft").Checked = true;
                // Draft is checked on the page. Accepting Advanced unchanged is expected to write
                // that into the shared settings as LineQuality true.
                OpenPage.Answer<AdvancedSettingsForm>(oPage.Find<Button>("buttonLineMergeAdvanced").PerformClick, f => f.AcceptButton.PerformClick());
                // Accepting Folder options sets the last-folder flag in memory only.
                OpenPage.Answer<FolderOptionsForm>(oPage.Find<Button>("buttonFolderOptions").PerformClick, f =>
                {
                    OpenPage.Find<CheckBox>(f, "checkBoxUseLastPDFFolder").Checked = true;
                    f.AcceptButton.PerformClick();
                });
                ConversionSettings oSettings = oPage.Plugin.GlobalConversionSettings;
                // Confirms that the child dialog's OK changed the shared settings before Cancel.
                Assert.True(oSettings.GetBool("LineQuality"));
                oPage.Dialog.CancelButton.PerformClick();

                // The same shared object after Cancel and a fresh read of the registry must agree.
                // HLinks stays as the first OK stored it, and neither child dialog's change is
                // kept.
                foreach (ConversionSettings oRead in new[] { oSettings, new ConversionSettings(oPage.RegistryKey) })
                {
                    Assert.True(oRead.GetBool(RevitConversionSettingsTab.TRANSFER_HLINKS));
                    Assert.False(oRead.GetBool("LineQuality"));
                    Assert.False(oRead.GetBool(RevitConversionSettingsTab.USE_LAST_PDF_FOLDER));
                }
            }
        }

        [Fact]
        public void FolderOptionsEditTheUseLastFolderSetting()
        {
            using (OpenPage oPage = new OpenPage())
            {
                // The folder dialog edits this flag directly in the shared settings. It opens with
                // the stored value, OK clears it, and a later Cancel keeps it cleared even though
                // the box was checked.
                oPage.Store(RevitConversionSettingsTab.USE_LAST_PDF_FOLDER, "True");
                oPage.Open();
                Button oFolderOptions = oPage.Find<Button>("buttonFolderOptions");

                OpenPage.Answer<FolderOptionsForm>(oFolderOptions.PerformClick, f =>
                {
                    CheckBox oUseLast = OpenPage.Find<CheckBox>(f, "checkBoxUseLastPDFFolder");
                    Assert.True(oUseLast.Checked);
                    oUseLast.Checked = false;
                    f.AcceptButton.PerformClick();
                });
                // The change is visible at once, before any page OK.
                Assert.False(oPage.Plugin.GlobalConversionSettings.GetBool(RevitConversionSettingsTab.USE_LAST_PDF_FOLDER));

                OpenPage.Answer<FolderOptionsForm>(oFolderOptions.PerformClick, f =>
                {
                    OpenPage.Find<CheckBox>(f, "checkBoxUseLastPDFFolder").Checked = true;
                    f.CancelButton.PerformClick();
                });
                // Cancel wrote nothing, so the cleared value stays.
                Assert.False(oPage.Plugin.GlobalConversionSettings.GetBool(RevitConversionSettingsTab.USE_LAST_PDF_FOLDER));
            }
        }

        [Fact]
        public void AdvancedQualityOpensWithThePageAndOkBringsItsChoicesBack()
        {
            using (OpenPage oPage = new OpenPage())
            {
                // The Advanced dialog is expected to open with the page's current, unsaved control
                // values, and its OK copies the edits back onto the page. Cancel leaves the page
                // as it was.
                oPage.Open();
                RadioButton oDraft = oPage.Find<RadioButton>("radioButtonDraft");
                CheckBox oLineMerge = oPage.Find<CheckBox>("checkBoxLineMerge");
                ComboBox oResolution = oPage.Find<ComboBox>("comboBoxRasterImageQuality");
                oLineMerge.Checked = true;
                // 300 is in the built-in list, which is used because nothing is stored.
                oResolution.Text = "300";
                Button oAdvanced = oPage.Find<Button>("buttonLineMergeAdvanced");

                OpenPage.Answer<AdvancedSettingsForm>(oAdvanced.PerformClick, f =>
                {
                    // Draft was never checked on the page, so Print shows.
                    Assert.True(OpenPage.Find<RadioButton>(f, "radioButtonPrint").Checked);
                    Assert.True(OpenPage.Find<CheckBox>(f, "checkBoxLineMerge").Checked);
                    ComboBox oDialogResolution = OpenPage.Find<ComboBox>(f, "comboBoxRasterImageQuality");
                    Assert.Equal("300", oDialogResolution.Text);
                    OpenPage.Find<RadioButton>(f, "radioButtonDraft").Checked = true;
                    OpenPage.Find<CheckBox>(f, "checkBoxLineMerge").Checked = false;
                    oDialogResolution.Text = "[Default]";
                    f.AcceptButton.PerformClick();
                });
                // The dialog's "[Default]" is stored as "-1" in the shared settings.
                Assert.Equal("-1", oPage.Plugin.GlobalConversionSettings.GetString("ImageResDPI"));
                Assert.True(oDraft.Checked);
                Assert.False(oLineMerge.Checked);
                Assert.Equal("[Default]", oResolution.Text);

                OpenPage.Answer<AdvancedSettingsForm>(oAdvanced.PerformClick, f =>
                {
                    // The "-1" comes back as the last entry.
                    Assert.Equal("[Default]", OpenPage.Find<ComboBox>(f, "comboBoxRasterImageQuality").Text);
                    OpenPage.Find<RadioButton>(f, "radioButtonPrint").Checked = true;
                    OpenPage.Find<CheckBox>(f, "checkBoxLineMerge").Checked = true;
                    OpenPage.Find<ComboBox>(f, "comboBoxRasterImageQuality").Text = "72";
                    f.CancelButton.PerformClick();
                });
                Assert.True(oDraft.Checked);
                Assert.False(oLineMerge.Checked);
                Assert.Equal("[Default]", oResolution.Text);
            }
        }

        /// <summary>
        /// After a selection is made, clicking any what-to-plot choice or either sub-option must
        /// clear the plug-in's selection and set which options are enabled. The stored code is
        /// chosen so that each clicked radio button is not already the current choice. Each check
        /// box is clicked under the choice that enables it.
        /// </summary>
        [Theory]
        [InlineData(3, "radioButtonCurrentView", false, true, false)]
        [InlineData(3, "radioButtonAllSheets", true, false, false)]
        [InlineData(1, "radioButtonSelectedViewsSheets", false, false, true)]
        [InlineData(1, "checkBoxAllSheetsAddViews", true, false, false)]
        [InlineData(0, "checkBoxAddChildViews", false, true, false)]
        public void EachWhatToPlotChoiceEnablesItsOptionsAndClearsTheSelection(int iStored, string sClicked, bool bAddViews, bool bChildViews, bool bSelect)
        {
            using (OpenPage oPage = new OpenPage())
            {
                oPage.Store(RevitConversionSettingsTab.WHAT_TO_PLOT, iStored.ToString());
                oPage.Open();
                // Calling ShowSelectViewsDialog directly makes a selection whatever the state of
                // the select button.
                OpenPage.Answer<SelectViewsForm>(oPage.Plugin.ShowSelectViewsDialog, f =>
                {
                    OpenPage.Find<CheckedListBox>(f, "checkedListBoxViews").SetItemChecked(0, true);
                    f.AcceptButton.PerformClick();
                });
                Assert.NotEmpty(oPage.Plugin.SelectedViews);

                // Click raises the control's Click event, to which the page's handlers are
                // expected to react; a check box also toggles.
                OpenPage.Click(oPage.Find<Control>(sClicked));

                Assert.Empty(oPage.Plugin.SelectedViews);
                Assert.Equal(bAddViews, oPage.Find<CheckBox>("checkBoxAllSheetsAddViews").Enabled);
                Assert.Equal(bChildViews, oPage.Find<CheckBox>("checkBoxAddChildViews").Enabled);
                Assert.Equal(bSelect, oPage.Find<Button>("buttonSelectViewsSheets").Enabled);
            }
        }

        [Fact]
        public void SelectedViewsAreTheOnesCheckedInTheDialog()
        {
            using (OpenPage oPage = new OpenPage())
            {
                // Code 3 is Selected views, which enables the select button.
                oPage.Store(RevitConversionSettingsTab.WHAT_TO_PLOT, "3");
                oPage.Open();
                Button oSelect = oPage.Find<Button>("buttonSelectViewsSheets");

                OpenPage.Answer<SelectViewsForm>(oSelect.PerformClick, f =>
                {
                    CheckedListBox oList = OpenPage.Find<CheckedListBox>(f, "checkedListBoxViews");
                    // The dialog lists exactly the example program's names, in their order.
                    Assert.Equal(Program.VIEWS_AND_SHEETS, oList.Items.Cast<string>());
                    oList.SetItemChecked(1, true);
                    oList.SetItemChecked(3, true);
                    f.AcceptButton.PerformClick();
                });
                string[] psSelected = { Program.VIEWS_AND_SHEETS[1], Program.VIEWS_AND_SHEETS[3] };
                // OK replaces the selection with the checked names in list order.
                Assert.Equal(psSelected, oPage.Plugin.SelectedViews);

                OpenPage.Answer<SelectViewsForm>(oSelect.PerformClick, f =>
                {
                    CheckedListBox oList = OpenPage.Find<CheckedListBox>(f, "checkedListBoxViews");
                    // The dialog reopens with the current selection checked.
                    Assert.Equal(psSelected, oList.CheckedItems.Cast<string>());
                    oList.SetItemChecked(1, false);
                    f.CancelButton.PerformClick();
                });
                // Cancel discards the unchecking, because the selection is replaced only on OK.
                Assert.Equal(psSelected, oPage.Plugin.SelectedViews);
            }
        }

        [Fact]
        public void ThreeDContentEnablesItsDpiAndOnePdfPerPageDisablesTheViewer()
        {
            using (OpenPage oPage = new OpenPage())
            {
                oPage.Open();
                CheckBox oReduce = oPage.Find<CheckBox>("checkBoxReduce3DContentDPI");
                ComboBox oDPI = oPage.Find<ComboBox>("comboBoxReduce3DContentDPI");
                CheckBox oOnePerPage = oPage.Find<CheckBox>("checkBoxOnePDFPerPage");
                CheckBox oViewer = oPage.Find<CheckBox>("checkBoxViewResultsInPDFReader");

                // Click toggles the check box as a user's click would, so a second click leaves it
                // unchecked again.
                OpenPage.Click(oReduce);
                Assert.True(oReduce.Checked);
                Assert.True(oDPI.Enabled);
                OpenPage.Click(oReduce);
                Assert.False(oDPI.Enabled);

                // One PDF per page disables the viewer option, and unchecking it enables the
                // viewer again.
                OpenPage.Click(oOnePerPage);
                Assert.False(oViewer.Enabled);
                OpenPage.Click(oOnePerPage);
                Assert.True(oViewer.Enabled);
            }
        }

        [Fact]
        public void ALogoClickStartsTheCompanyAddress()
        {
            // Debian's Mono never hands a URL to xdg-open: it only runs a program found on PATH
            // under the name Process.Start was given. So the browser here is a program named after
            // the company's address that writes down that it was started.
            string sFolder = Path.Combine(Path.GetTempPath(), "Mirilix.Tests.Browser");
            // Where the address holds slashes, the script lies in nested folders below sFolder.
            // GetDirectoryName gives the innermost one, and CreateDirectory makes every folder on
            // the way.
            string sBrowser = sFolder + "/" + BrandManager.CompanyURLlocal;
            string sOpened = Path.Combine(sFolder, "opened");
            Directory.CreateDirectory(Path.GetDirectoryName(sBrowser));
            // The script writes the path it was started by ($0) into the opened file.
            File.WriteAllText(sBrowser, "#!/bin/sh\necho \"$0\" > " + sOpened + "\n");
            // It must be executable to be found and run through PATH.
            Process.Start("chmod", "+x " + sBrowser).WaitForExit();
            string sPath = System.Environment.GetEnvironmentVariable("PATH");
            // Putting the folder first makes this script take precedence over any program of the
            // same name.
            System.Environment.SetEnvironmentVariable("PATH", sFolder + ":" + sPath);
            try
            {
                using (OpenPage oPage = new OpenPage())
                {
                    oPage.Open();
                    OpenPage.Click(oPage.Find<PictureBox>("pictureBoxGraphic"));
                    // The start is not awaited, so the test polls for the file up to 100 times at
                    // 50 ms, about 5 seconds.
                    for (int i = 0; i < 100 && !File.Exists(sOpened); i++)
                    {
                        Thread.Sleep(50);
                    }
                    // Trim drops the newline that echo adds; what is left must be the script's
                    // full path.
                    Assert.Equal(sBrowser, File.ReadAllText(sOpened).Trim());
                }
            }
            finally
            {
                // PATH is restored and the folder removed even when an assertion fails.
                System.Environment.SetEnvironmentVariable("PATH", sPath);
                Directory.Delete(sFolder, true);
            }
        }

        [Fact]
        public void LoadAndSaveWriteALineEachToTheLog()
        {
            string sLog = Path.Combine(Path.GetTempPath(), "Mirilix.Tab.log");
            // The log is shared and keeps growing across runs, so only the lines after the current
            // count are checked.
            int iLines = File.Exists(sLog) ? File.ReadAllLines(sLog).Length : 0;
            using (OpenPage oPage = new OpenPage())
            {
                oPage.Open();
                // Opening is expected to log once on load and OK once on save; closing through
                // Dispose must log nothing more.
                oPage.Dialog.AcceptButton.PerformClick();
            }
            string[] psNew = File.ReadAllLines(sLog).Skip(iLines).ToArray();
            // Exactly two new lines, load first and then save, which holds only because no other
            // test appends in the meantime.
            Assert.Equal(2, psNew.Length);
            Assert.Contains("LoadSettings", psNew[0]);
            Assert.Contains("SaveSettings", psNew[1]);
        }
    }
}
