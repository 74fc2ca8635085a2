/*
 * Starts the built Program.dll as a child dotnet process and checks the straight-line equations it
 * prints. Run sends all the answers at once and reads output on a background task until the
 * awaited line or end of stream. It then kills the process, which keeps prompting. The theory
 * checks three point sets, and the fact checks recovery from a non-numeric count.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace test
{
    public class ProgramTests
    {
        //启动Program.dll，输入答案，读取输出直到等待的行出现，然后结束进程（程序会一直询问，直到被关闭）
        static List<string> Run(string input, string awaited)
        {
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Program.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8
            };
            using var program = Process.Start(start)!;
            program.StandardInput.Write(input);
            program.StandardInput.Flush();
            var lines = new List<string>();
            var reading = Task.Run(() =>
            {
                string? line;
                while ((line = program.StandardOutput.ReadLine()) != null && line != awaited)
                    lines.Add(line);
                // Keeps the awaited line, or an empty string if output ended first, as the last
                // entry.
                lines.Add(line ?? "");
            });
            // After at most 30 seconds, Kill ends the output stream, so ReadLine returns null and
            // the second Wait returns.
            reading.Wait(TimeSpan.FromSeconds(30));
            program.Kill();
            reading.Wait();
            return lines;
        }

        [Theory]
        [InlineData("1\n2\n3\n2\n4\n6\n", "拟合的直线方程为:y=2x+0")]
        [InlineData("1\n2\n3\n-1\n1\n3\n", "拟合的直线方程为:y=2x-3")] //截距为负时自带负号，不再加“+”
        [InlineData("0\n1\n2\n5\n7\n9\n", "拟合的直线方程为:y=2x+5")] //x数据含0
        public void FitsLine(string points, string equation)
        {
            // Prepends a count of 3, then the x values, then the y values; x 1,2,3 with y 2,4,6
            // gives y=2x+0.
            Assert.Contains(equation, Run("3\n" + points, equation));
        }

        [Fact]
        public void RecoversFromBadEntry()
        {
            var lines = Run("abc\n3\n1\n2\n3\n2\n4\n6\n", "拟合的直线方程为:y=2x+0");
            int error = lines.FindIndex(line => line.EndsWith("  请重新输入！"));
            Assert.True(error >= 0, string.Join("\n", lines));
            // The line after the error message must begin with the count prompt again.
            Assert.StartsWith(">设置数据点的个数： ---输入x数据---", lines[error + 1]);
            Assert.Contains("拟合的直线方程为:y=2x+0", lines);
        }
    }
}
