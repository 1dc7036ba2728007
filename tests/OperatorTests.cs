using Operator;
using Xunit;

namespace Tests
{
    public class OperatorTests
    {
        [Fact]
        public void ComputeEvaluatesWithPrecedenceAndParentheses()
        {
            var c = new Compute();
            Assert.Equal(14, c.e("2+3*4"));
            Assert.Equal(20, c.e("(2+3)*4"));
            Assert.Equal(0, c.e("8/0"));
        }
    }
}
