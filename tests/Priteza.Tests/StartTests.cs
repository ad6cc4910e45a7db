/*
 * Checks that creating the main form assembles the application: a named form, a main view nested
 * one level down, the view panel path, the VRML export operation and a default room with four wall
 * faces. The assembly attribute turns off parallel runs for every test class, since all of them
 * share the global state reached through Get.
 */
using System.Linq;
using App;
using Priteza.Framework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Priteza.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartBuildsTheMainWindowWithTheModulesViewsAndOperations()
        {
            using (var form = Program.CreateMainForm())
            {
                Assert.Equal("MainPritezaForm", form.Name);
                Assert.NotNull(form.MainView);
                Assert.Contains(form.MainView, form.Controls.Cast<System.Windows.Forms.Control>().SelectMany(c => c.Controls.Cast<System.Windows.Forms.Control>()));
                Assert.Contains("FUNCPANEL/VIEW/VIEW", Get.ViewPanelManager.GetPaths("FUNCPANEL/VIEW/"));
                Assert.Contains(Get.OperationManager.Operations, operation => operation.Key == "void ExportToVRML()");
                Assert.Equal(4, Get.CurRoom.WallFaces.Count);
            }
        }
    }
}
