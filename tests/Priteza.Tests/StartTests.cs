using App;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Priteza.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartBuildsTheMainWindow()
        {
            using (var form = Program.CreateMainForm())
            {
                Assert.Equal("MainPritezaForm", form.Name);
            }
        }
    }
}
