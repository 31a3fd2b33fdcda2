/*
 * Runs a single-instance Windows Forms app and offers helpers for JSON, killing processes and
 * timing pings. Main takes a named mutex: the first instance runs MainForm, and a later one brings
 * another same-named process's window forward and exits. Utils wraps Json.NET and kills processes
 * on pool threads, ignoring per-process errors. ServersRoundTrip pings every listed address at
 * once and reports each successful reply through a static event keyed by list index.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace VELRALIX
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            using (new Mutex(true, "VelveLor###", out var createdNew))
            {
                // createdNew is true only when no other process already holds this mutex name.
                if (createdNew)
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new MainForm());
                }
                else
                {
                    // Other instances are found by process name and told apart by Id; only the
                    // first match is brought forward.
                    Process current = Process.GetCurrentProcess();
                    foreach (Process process in Process.GetProcessesByName(current.ProcessName))
                    {
                        if (process.Id != current.Id)
                        {
                            Win32.SetForegroundWindow(process.MainWindowHandle);
                            break;
                        }
                    }
                }
            }
        }
    }

    public static class Utils
    {
        public static string ObjectToJson(object o)
        {
            return JsonConvert.SerializeObject(o);
        }

        public static async Task KillProcess(string name)
        {
            // A failed Kill, such as on a process that already exited, is ignored so the rest are
            // still tried.
            await Task.Factory.StartNew(() =>
            {
                Process[] processes = Process.GetProcessesByName(name);
                foreach (Process process in processes)
                {
                    try
                    {
                        process.Kill();
                    }
                    catch (Exception)
                    {
                    }
                }
            });
        }
        public static void KillProcessSync(string name)
        {
            // Wait blocks the caller until every kill attempt has finished.
            Task.Factory.StartNew(() =>
            {
                Process[] processes = Process.GetProcessesByName(name);
                foreach (Process process in processes)
                {
                    try
                    {
                        process.Kill();
                    }
                    catch (Exception)
                    {
                    }
                }
            }).Wait();
        }
        public static async Task KillProcessByFilename(string fileName)
        {
            await Task.Factory.StartNew(() =>
            {
                // Reading MainModule can throw for processes this one cannot inspect, and those
                // count as non-matching. The match is exact and case-sensitive, extension
                // included.
                Process[] processes = Process.GetProcesses().Where(d =>
                {
                    try
                    {
                        return Path.GetFileName(d.MainModule.FileName) == fileName;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }).ToArray();
                foreach (Process process in processes)
                {
                    try
                    {
                        process.Kill();
                    }
                    catch (Exception)
                    {
                    }
                }
            });
        }

        public static string AppPath()
        {
            return Path.GetDirectoryName(Application.ExecutablePath);
        }

        public static T JsonToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }

    public delegate void RoundTripAvailableHandler(object sender, int index, int roundTrip);

    public static class ServersRoundTrip
    {
        /// <summary>
        /// Can fire from several pool threads at once, with a null sender, the list index and the
        /// round trip in milliseconds.
        /// </summary>
        public static event RoundTripAvailableHandler OnRoundTrip;
        public static async Task ComplexPing(List<string> serverList)
        {
            await Task.Factory.StartNew(() =>
            {
                Task[] tasks = new Task[serverList.Count];
                for (int i=0; i< serverList.Count; i++)
                {
                    var server = serverList[i];
                    // Copies the counter because every lambda would otherwise share the single
                    // loop variable i.
                    var idx = i;
                    tasks[i] = Task.Run(() =>
                    {
                        using (Ping pingSender = new Ping())
                        {
                            string data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
                            byte[] buffer = Encoding.ASCII.GetBytes(data);

                            // Each ping sends 32 ASCII bytes with TTL 64 and don't-fragment set,
                            // and waits up to 10000 ms.
                            int timeout = 10000;
                            PingOptions options = new PingOptions(64, true);
                            PingReply reply = pingSender.Send(server, timeout, buffer, options);
                            // Timeouts and other failed replies raise no event for that index.
                            if (reply.Status == IPStatus.Success)
                            {
                                OnRoundTrip?.Invoke(null, idx, (int)reply.RoundtripTime);
                            }
                        }
                    });
                }
                // An empty list returns at once; an exception from Send comes back as an
                // AggregateException after all tasks end.
                Task.WaitAll(tasks);
            });
        }
    }
}
