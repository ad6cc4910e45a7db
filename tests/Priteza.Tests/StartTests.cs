using App;
using Xunit;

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
