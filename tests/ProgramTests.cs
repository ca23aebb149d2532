/*
 * Tests three command-line programs by starting each as a child "dotnet" process and checking its
 * exit code, standard output and elapsed time. Run is the shared launcher for every test. FreePort
 * supplies a loopback port for the download tests. One download test hosts an HttpListener that
 * answers a single request while the program fetches from it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace tests
{
    public class ProgramTests
    {
        // Runs a built program as "dotnet NAME.dll ARGS"; the programs end with Environment.Exit.
        static (int code, string output, long ms) Run(string name, params string[] args)
        {
            var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
            info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, name + ".dll"));
            foreach (string a in args) info.ArgumentList.Add(a);
            var watch = Stopwatch.StartNew();
            using Process p = Process.Start(info);
            // Standard error is drained asynchronously while standard output is read
            // synchronously, so neither pipe can fill and block the child.
            Task<string> error = p.StandardError.ReadToEndAsync();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            error.Wait();
            // The elapsed time includes dotnet startup, so it is only usable as a lower bound in
            // timing checks.
            return (p.ExitCode, output, watch.ElapsedMilliseconds);
        }

        static int FreePort()
        {
            // Port 0 makes the system choose a free port; because the listener is stopped before
            // returning, the port is only likely, not certain, to stay free.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void DelayWaitsGivenOrDefaultTimeAndFailsOnText()
        {
            var given = Run("delay", "300");
            Assert.Equal(0, given.code);
            Assert.True(given.ms >= 300, given.ms + " ms");

            var standard = Run("delay");
            Assert.Equal(0, standard.code);
            // Without an argument, delay must wait at least 5000 ms.
            Assert.True(standard.ms >= 5000, standard.ms + " ms");

            Assert.NotEqual(0, Run("delay", "abc").code);
        }

        [Fact]
        public void CloseAppKillsOnlyProcessesOfTheName()
        {
            string dir = Directory.CreateTempSubdirectory().FullName;
            // Eight hex characters of a GUID make the process names unique to this run. The two
            // names share that suffix and differ in one letter, so the test checks that CloseApp
            // matches the exact name.
            string id = Guid.NewGuid().ToString("N").Substring(0, 8);
            string name = "ca" + id, other = "cb" + id;
            File.Copy("/bin/sleep", Path.Combine(dir, name));
            File.Copy("/bin/sleep", Path.Combine(dir, other));
            Process first = Process.Start(Path.Combine(dir, name), "60");
            Process second = Process.Start(Path.Combine(dir, name), "60");
            Process third = Process.Start(Path.Combine(dir, other), "60");
            try
            {
                Assert.Equal(0, Run("CloseApp", name).code);
                Assert.True(first.WaitForExit(10000));
                Assert.True(second.WaitForExit(10000));
                // The third process runs the other copy and must survive.
                Assert.False(third.HasExited);

                // An argument containing a comma gives exit code 1 and a message that echoes the
                // argument.
                var syntax = Run("CloseApp", name + ",x");
                Assert.Equal(1, syntax.code);
                Assert.Equal("Syntax Error! " + name + ",x", syntax.output.Trim());
            }
            finally
            {
                foreach (Process p in new[] { first, second, third })
                    if (!p.HasExited) p.Kill();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public async Task InterphonedwnldSavesTheUrlWithRandomQuery()
        {
            int port = FreePort();
            using var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            string query = null;
            Task serve = Task.Run(() =>
            {
                // GetContext blocks for one request, so serve finishes only after the program has
                // fetched the file.
                HttpListenerContext context = listener.GetContext();
                query = context.Request.Url.Query;
                byte[] body = Encoding.UTF8.GetBytes("served body");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });
            string dir = Directory.CreateTempSubdirectory().FullName, file = Path.Combine(dir, "out.txt");

            var run = Run("interphonedwnld", "http://127.0.0.1:" + port + "/f.txt," + file);

            Assert.Equal(0, run.code);
            // Awaiting serve guarantees that query has been set before it is read.
            await serve;
            Assert.Equal("served body", File.ReadAllText(file));
            Assert.StartsWith("?r=", query);
            // For example, "?r=4711" parses to 4711, which must lie between 1 and 99998.
            int r = int.Parse(query.Substring(3));
            Assert.InRange(r, 1, 99998);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void InterphonedwnldReportsBadInputAndFailedDownload()
        {
            // Nothing listens on this port, so the connection is refused.
            string url = "http://127.0.0.1:" + FreePort() + "/f.txt";
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

            // A URL carrying its own query string is rejected as a syntax error.
            var syntax = Run("interphonedwnld", url + "?a=b," + file);
            Assert.Equal(1, syntax.code);
            Assert.StartsWith("Syntax Error! ", syntax.output);

            // Passing the URL and file as two arguments instead of one comma-joined argument makes
            // the program print "Error: ".
            var joined = Run("interphonedwnld", url, file);
            Assert.Equal(1, joined.code);
            Assert.StartsWith("Error: ", joined.output);

            var refused = Run("interphonedwnld", url + "," + file);
            Assert.Equal(1, refused.code);
            Assert.StartsWith("Error: ", refused.output);
        }
    }
}
