/*
 * Runs the built program in a pseudo-terminal, in this machine's network and in a fresh namespace,
 * and checks its exit code and printed IP and MAC against what Program computes in-process; the
 * other tests check that every listed address parses and that the single and list forms agree.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace 控制台应用程序查询本机IP地址
{
    public class ProgramTests
    {
        [Theory]
        [InlineData("script", "")]
        // In a network namespace of its own no adapter is IP-enabled, so the MAC shown is empty.
        [InlineData("unshare", "-rn script ")]
        public void StartPrintsThisMachinesIpAndMacThenExitsOnAKey(string command, string arguments)
        {
            // Run in a pseudo-terminal, as a user does; with no input, script answers ReadKey.
            string dll = Path.Combine(AppContext.BaseDirectory, "Program.dll");
            // With unshare the command becomes unshare -rn script -qec ..., running script in new
            // user and network namespaces; -e passes on the program's exit code and /dev/null
            // discards the typescript.
            ProcessStartInfo start = new ProcessStartInfo(command, arguments + "-qec \"dotnet " + dll + "\" /dev/null")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using Process process = Process.Start(start);
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();

            Program p = new Program();
            Assert.Equal(0, process.ExitCode);
            Assert.Contains("Success", output);
            Assert.Contains("本机IP：" + p.getLocalIP(), output);
            // The expected line ends with \r\n even on Linux, so the program must write that pair
            // after the MAC.
            Assert.Contains("本机MAC： " + (command == "script" ? p.getLocalMac() : "") + "\r\n", output);
        }

        [Fact]
        public void GetLocalIPListsAddressesAndGetLocalIPIsTheFirst()
        {
            Program p = new Program();
            string[] ips = p.GetLocalIP();

            Assert.NotEmpty(ips);
            Assert.All(ips, ip => Assert.True(IPAddress.TryParse(ip, out _), ip));
            Assert.Equal(ips[0], p.getLocalIP());
        }

        [Fact]
        public void LocalMacIsAnUpperCaseMacThatGetLocalMacEndsWith()
        {
            Program p = new Program();
            string mac = p.getLocalMac();

            Assert.Matches(new Regex("^([0-9A-F]{2}:){5}[0-9A-F]{2}$"), mac);
            Assert.EndsWith(mac, p.GetLocalMac());
        }
    }
}
