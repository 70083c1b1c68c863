using Xunit;

namespace Security.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void LibraryLoads()
        {
            Assert.NotNull(typeof(Common.PagingParameter).Assembly);
        }
    }
}
