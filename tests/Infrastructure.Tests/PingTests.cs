/*
 * Checks that CmdPing maps hosts to fixed answers: one for a reachable address, one for an
 * unresolvable name and one for an empty IP.
 */
using Infrastructure.Utils;
using Xunit;

namespace Infrastructure.Tests
{
    public class PingTests
    {
        [Fact]
        public void CmdPingReadsTheStandInsAnswer()
        {
            var ping = new PingIpUtil();
            Assert.Equal("正常", ping.CmdPing("127.0.0.1"));
            Assert.Equal("无法解析", ping.CmdPing("nosuchhost.invalid"));
            Assert.Equal("IP为空", ping.CmdPing(""));
            // A host with an appended "& echo x" is expected to get the same answer as an
            // unresolvable name.
            Assert.Equal("无法解析", ping.CmdPing("127.0.0.1 & echo x"));
        }
    }
}
