using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App;
using App.Encoding;
using Priteza.Framework;
using Priteza.Framework.UI;
using Xunit;

namespace Priteza.Tests
{
    public class JobTests
    {
        // Runs the action on the first open form of the type that is ready, from a timer, while a modal loop waits.
        private static void WhenShown<T>(Func<T, bool> ready, Action<T> act) where T : Form
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(ready);
                if (form == null)
                    return;
                timer.Stop();
                act(form);
            };
            timer.Start();
        }

        private static void CloseMessageBox()
        {
            WhenShown<Form>(f => f.Text == PritezaMessageBox.Caption, f => f.Close());
        }

        [Fact]
        public void PublishingAnUltraFrameLeavesThePictureInTheUploadFolder()
        {
            using (Program.CreateMainForm())
            {
                string folder = Get.PritezaSettings.OnlineUploadFolder;
                string[] before = Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
                WhenShown<TakeUltraFrameDialog>(d => d.Controls.Find("m_buttonPublishToPriteza360", true).Single().Visible, dialog =>
                {
                    CloseMessageBox();
                    ((Button)dialog.Controls.Find("m_buttonPublishToPriteza360", true).Single()).PerformClick();
                    dialog.Close();
                });

                Get.OperationManager.Execute("View3D::void TakeUltraFrame()");

                string picture = Directory.GetFiles(folder).Except(before).Single();
                Assert.EndsWith("_UltraFrame.jpg", picture);
                using (Image image = Image.FromFile(picture))
                    Assert.True(image.Width > 100);
                File.Delete(picture);
            }
        }
    }
}
