/*
 * Runs the server executable under mono for the tests. The constructor creates a unique temp data
 * folder, starts the process with the port and that folder as arguments, and waits until it
 * answers. While it runs, Put writes operator files into the folder. Dispose kills the process and
 * then deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;

namespace GZEXP.Tests
{
    /// <summary>
    /// The central server stand-in (stubs/CentralServer) on 127.0.0.1:18085, the address the
    /// tests' App.config names, with a data folder of its own.
    /// </summary>
    public class CentralServerProcess : IDisposable
    {
        public readonly string Data = Path.Combine(Path.GetTempPath(), "gzexp-server-" + Guid.NewGuid());
        private readonly Process process;

        public CentralServerProcess()
        {
            // The server's net48 Debug build is looked up five folders above the test output
            // folder, so it must be built before the tests run.
            string exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "..", "..", "..", "..", "..", "stubs", "CentralServer", "bin", "Debug", "net48", "CentralServer.exe"));
            Directory.CreateDirectory(Data);
            process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" 18085 \"" + Data + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // The server prints its first line once the listener has started. After that line, up
            // to 50 polls of GET /files, 100 ms apart (about 5 seconds), wait for it to answer; if
            // none succeeds, the constructor still returns without an error.
            process.StandardOutput.ReadLine();
            for (int i = 0; i < 50; i++)
            {
                try
                {
                    new WebClient().DownloadString("http://127.0.0.1:18085/files");
                    return;
                }
                catch (WebException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Puts a file into the server's data folder, as its operator does.
        /// </summary>
        public void Put(string path, string content)
        {
            string file = Path.Combine(Data, path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, content);
        }

        public void Dispose()
        {
            // The process has exited before the recursive delete, so it can no longer write
            // packets into the folder.
            process.Kill();
            process.WaitForExit();
            Directory.Delete(Data, true);
        }
    }
}
