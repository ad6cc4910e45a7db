/*
 * Checks framework services on their own: the operation manager's lookup by signature text, the
 * standard dialog's accept logic and layout, and when settings raise their change event. The error
 * manager is static, so the tests that read its reports first silence it and clear it.
 */
using System.Linq;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Module.Operations;
using Priteza.Framework.Settings;
using Priteza.Framework.UI;
using Xunit;

namespace Priteza.Tests
{
    public class FrameworkTests
    {
        [Fact]
        public void OperationRunsByItsExactKeyAndAnUnknownKeyIsReported()
        {
            ErrorManager.ShowMessages = false;
            ErrorManager.Clear();
            // Registered under its full signature text; the lambda receives the arguments as an
            // object array.
            Get.OperationManager.Register(new Operation("int Tests::Add(int a, int b)", args => (int)args[0] + (int)args[1], "adds"));

            Assert.Equal(5, Get.OperationManager.Execute("int Tests::Add(int a, int b)", 2, 3));
            Assert.Empty(ErrorManager.Reports);

            // The same signature without parameter names is a different key, so the call must give
            // null and add one report.
            Assert.Null(Get.OperationManager.Execute("int Tests::Add(int, int)", 2, 3));
            Assert.Single(ErrorManager.Reports);
        }

        /// <summary>
        /// Exposes the dialog's protected validation for the test: CheckValidInputData returns an
        /// error text when the name is empty and null when it is set.
        /// </summary>
        private class NameDialog : StandardDialog
        {
            public string Name2 { get; set; }

            protected override string CheckValidInputData()
            {
                return string.IsNullOrEmpty(Name2) ? "A name is needed" : null;
            }

            public bool PressOk()
            {
                return AcceptInput();
            }
        }

        [Fact]
        public void StandardDialogStaysOpenOnInvalidInput()
        {
            using (var dialog = new NameDialog())
            {
                Control ok = dialog.Controls.Find("m_buttonOk", true).Single(), cancel = dialog.Controls.Find("m_buttonCancel", true).Single();
                // The input error label must end left of OK, and OK must end left of Cancel.
                Assert.True(dialog.Controls.Find("m_labelInputError", true).Single().Right <= ok.Left && ok.Right <= cancel.Left);

                // Invalid input keeps the dialog open: AcceptInput returns false and DialogResult
                // stays None.
                Assert.False(dialog.PressOk());
                Assert.Equal(System.Windows.Forms.DialogResult.None, dialog.DialogResult);

                dialog.Name2 = "Bathroom";
                Assert.True(dialog.PressOk());
                Assert.Equal(System.Windows.Forms.DialogResult.OK, dialog.DialogResult);
            }
        }

        [Fact]
        public void SettingChangedIsRaisedOnlyWhenAValueChanges()
        {
            var settings = new PritezaSettings();
            var changes = new System.Collections.Generic.List<string>();
            settings.SettingChanged += (sender, e) => changes.Add(e.SettingName);

            // Flipping the value must raise one event, and assigning the value it already has must
            // raise none.
            settings.Use3DTiles = !settings.Use3DTiles;
            settings.Use3DTiles = settings.Use3DTiles;

            Assert.Equal(new[] { "Use3DTiles" }, changes.ToArray());
        }
    }
}
