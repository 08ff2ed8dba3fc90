using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void Placeholder_until_the_start_builds()
        {
            Assert.True(true);
        }
    }
}
