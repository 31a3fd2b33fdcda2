/*
 * Checks the JSON round trip, the three process-kill helpers against a throwaway copy of sleep,
 * and ComplexPing's per-reply events and its failure on an unknown host.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace VELRALIX.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void JsonRoundTripKeepsTheValues()
        {
            var servers = new List<string> { "localhost", "127.0.0.1", "::1" };
            Assert.Equal(servers, Utils.JsonToObject<List<string>>(Utils.ObjectToJson(servers)));
        }

        // A copy of sleep under a name that nothing else on the machine has, so the kills below
        // reach only the process that the test started.
        private static Process StartUniqueSleep(out string name)
        {
            // Eight hex characters of a GUID give a fresh name such as vlx followed by those
            // characters, and the kill helpers match on that name.
            name = "vlx" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string path = Path.Combine(Path.GetTempPath(), name);
            // Copying /bin/sleep means these tests need a Unix-like system.
            File.Copy("/bin/sleep", path);
            var process = Process.Start(new ProcessStartInfo(path, "60") { UseShellExecute = false });
            // A false result after half a second shows that the process is running before any
            // kill, since sleep 60 would still be waiting.
            Assert.False(process.WaitForExit(500));
            return process;
        }

        private static void AssertEnds(Process process, string name)
        {
            Assert.True(process.WaitForExit(10000));
            File.Delete(Path.Combine(Path.GetTempPath(), name));
        }

        [Fact]
        public async Task KillProcessEndsTheProcessByName()
        {
            var process = StartUniqueSleep(out var name);
            await Utils.KillProcess(name);
            AssertEnds(process, name);

            // A second process is needed because the first has already been killed by the async
            // variant.
            process = StartUniqueSleep(out name);
            Utils.KillProcessSync(name);
            AssertEnds(process, name);
        }

        [Fact]
        public async Task KillProcessByFilenameEndsTheProcess()
        {
            var process = StartUniqueSleep(out var name);
            await Utils.KillProcessByFilename(name);
            AssertEnds(process, name);
        }

        [Fact]
        public async Task ComplexPingRaisesOnRoundTripPerReplyAndFailsOnAnUnknownHost()
        {
            var indexes = new ConcurrentBag<int>();
            // The concurrent bag collects indexes safely from whichever threads raise the event.
            RoundTripAvailableHandler handler = (sender, index, roundTrip) => indexes.Add(index);
            ServersRoundTrip.OnRoundTrip += handler;
            try
            {
                await ServersRoundTrip.ComplexPing(new List<string> { "localhost", "127.0.0.1" });
                // Sorting removes reply order, so the two hosts must yield exactly indexes 0 and
                // 1.
                Assert.Equal(new[] { 0, 1 }, indexes.ToArray().OrderBy(i => i));

                await Assert.ThrowsAsync<AggregateException>(() =>
                    ServersRoundTrip.ComplexPing(new List<string> { "127.0.0.1", "no-such-host.invalid" }));
            }
            finally
            {
                // The event is static, so removing the handler keeps it from firing during later
                // tests.
                ServersRoundTrip.OnRoundTrip -= handler;
            }
        }
    }
}
