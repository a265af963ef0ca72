using Xunit;

namespace Tests
{
    public class SampleTests
    {
        [Theory]
        [InlineData("XdwSmpl.exe", "How to use: xdwsmpl image [document]")]
        [InlineData("XdwSmpl10.exe", "How to use : xdwsmpl10")]
        [InlineData("XdwSmpl12.exe", "Usage : xdwsmpl12 file")]
        [InlineData("XdwSmpl5.exe", "How to use : xdwsmpl5 document")]
        [InlineData("XdwSmpl6.exe", "How to use : xdwsmpl6 document")]
        [InlineData("XdwSmpl8.exe", "How to use : xdwsmpl8 document")]
        public void WrongArgumentCountPrintsUsage(string exe, string usage)
        {
            var r = Run.Exe(exe, null, "a", "b", "c");
            Assert.True(0 == r.Code, r.Err + r.Out);
            Assert.Equal(usage, r.Err.Trim());
        }
    }
}
