using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;

namespace obteNix.Tests
{
    /// <summary>
    /// The servers the upload tests send to, on 127.0.0.1 and free ports, each started the first time a test
    /// asks for it and stopped when the test process ends: FTP (Debian's pyftpdlib), SFTP (Debian's sshd with
    /// its own config, as the user User), S3 (moto_server, with the bucket Bucket). A "Windows file share" is
    /// a folder on this machine and needs no server (Kind "share").
    /// A started server is found again through environment variables, so the designer's AppDomain uses the
    /// servers of the test process; ask for a server before Gui.Run so that it is started in the test's domain.
    /// </summary>
    public static class Servers
    {
        public const string User = "obtenixtest";
        public const string Password = "Up-l0ad.test";
        public const string Bucket = "updates";

        public static Server Ftp => Get("FTP", StartFtp);
        public static Server Sftp => Get("SFTP", StartSftp);
        public static Server S3 => Get("S3", StartS3);

        /// <summary>The server of a kind of site ("FTP", "SFTP", "S3"); for "share", the folder dir.</summary>
        public static Server For(string kind, string dir)
        {
            return kind == "FTP" ? Ftp : kind == "SFTP" ? Sftp : kind == "S3" ? S3 : new Server("share", 0, dir);
        }

        /// <summary>Keeps the servers' wrappers, whose standard input ends (and stops the server) with this process.</summary>
        static readonly List<Process> Wrappers = new List<Process>();
        static readonly object Lock = new object();

        static Server Get(string kind, Func<Server> start)
        {
            lock (Lock)
            {
                string port = Environment.GetEnvironmentVariable("OBTENIX_TEST_" + kind + "_PORT");
                if (port != null)
                    return new Server(kind, int.Parse(port), Environment.GetEnvironmentVariable("OBTENIX_TEST_" + kind + "_DIR"));
                if (AppDomain.CurrentDomain.FriendlyName == "designer")
                    throw new InvalidOperationException("Ask for the " + kind + " server before Gui.Run");

                Server server = start();
                Environment.SetEnvironmentVariable("OBTENIX_TEST_" + kind + "_PORT", server.Port.ToString());
                Environment.SetEnvironmentVariable("OBTENIX_TEST_" + kind + "_DIR", server.Root);
                return server;
            }
        }

        static Server StartFtp()
        {
            var server = new Server("FTP", FreePort(), NewRoot("ftp"));
            // -D logs each command, so a test can see whether the data went active (EPRT/PORT) or passive (EPSV/PASV)
            Run("/usr/bin/python3 -m pyftpdlib -D -i 127.0.0.1 -p " + server.Port + " -w -d " + server.Root + " -u " + User + " -P " + Password,
                server, server.Root + "/server.log");
            return server;
        }

        static Server StartSftp()
        {
            var server = new Server("SFTP", FreePort(), NewRoot("sftp"));
            string etc = server.Root + "/etc";
            Directory.CreateDirectory(etc);
            Directory.CreateDirectory("/run/sshd");
            Shell("id -u " + User + " >/dev/null 2>&1 || useradd -M -d /nonexistent -s /usr/sbin/nologin " + User);
            Shell("echo '" + User + ":" + Password + "' | chpasswd");
            Shell("ssh-keygen -q -t ed25519 -N '' -f " + etc + "/host_key");
            File.WriteAllText(etc + "/sshd_config", "Port " + server.Port + "\nListenAddress 127.0.0.1\nHostKey " + etc + "/host_key\n" +
                "PidFile none\nUsePAM no\nPasswordAuthentication yes\nKbdInteractiveAuthentication no\nPermitRootLogin no\n" +
                "AuthorizedKeysFile none\nSubsystem sftp internal-sftp\n");
            Run("/usr/sbin/sshd -D -e -f " + etc + "/sshd_config", server, etc + "/server.log");
            return server;
        }

        static Server StartS3()
        {
            var server = new Server("S3", FreePort(), NewRoot("s3"));
            Run("moto_server -H 127.0.0.1 -p " + server.Port, server, server.Root + "/server.log");
            var put = WebRequest.Create(server.Endpoint + "/" + Bucket);
            put.Method = "PUT";
            put.ContentLength = 0;
            put.GetResponse().Close();
            return server;
        }

        static string NewRoot(string kind)
        {
            string root = Path.Combine(Path.GetTempPath(), "obtenix-" + kind + "-" + Process.GetCurrentProcess().Id);
            Directory.CreateDirectory(root);
            return root;
        }

        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Starts the command under a shell that stops it, and removes the server's folder, when its standard
        /// input closes (when this process ends, however it ends); then waits for the port to answer.
        /// </summary>
        static void Run(string command, Server server, string log)
        {
            var wrapper = Process.Start(new ProcessStartInfo("/bin/sh", "-c \"" + command + " >" + log + " 2>&1 & read x; kill $!; wait; rm -rf " + server.Root + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true
            });
            Wrappers.Add(wrapper);

            var until = DateTime.Now.AddSeconds(30);
            while (true)
            {
                try
                {
                    using (var c = new TcpClient())
                        c.Connect(IPAddress.Loopback, server.Port);
                    return;
                }
                catch (SocketException)
                {
                    if (wrapper.HasExited || DateTime.Now > until)
                        throw new Exception(server.Kind + " server did not start: " + (File.Exists(log) ? File.ReadAllText(log) : ""));
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>Runs a command line with sh and throws if it fails.</summary>
        public static void Shell(string command)
        {
            using (var p = Process.Start(new ProcessStartInfo("/bin/sh", "-c \"" + command + "\"") { UseShellExecute = false }))
            {
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new Exception("failed (" + p.ExitCode + "): " + command);
            }
        }
    }

    public sealed class Server
    {
        public readonly string Kind;
        public readonly int Port;

        /// <summary>The server's folder on this machine (for FTP, the folder it serves; for a share, the folder that holds it).</summary>
        public readonly string Root;

        public Server(string kind, int port, string root)
        {
            Kind = kind;
            Port = port;
            Root = root;
        }

        public string Endpoint => "http://127.0.0.1:" + Port;

        /// <summary>
        /// A new empty folder for one test: its path as an upload site names it (for S3, a key prefix), and
        /// (out) where its files are on this machine (for S3, the URL they are fetched from).
        /// </summary>
        public string NewFolder(out string local)
        {
            string name = "t-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            switch (Kind)
            {
                case "FTP":
                    local = Path.Combine(Root, name);
                    Directory.CreateDirectory(local);
                    return "/" + name;
                case "SFTP":
                    local = Path.Combine(Root, name);
                    Directory.CreateDirectory(local);
                    Servers.Shell("chown " + Servers.User + " " + local);
                    return local;
                case "share":
                    local = Path.Combine(Root, name);
                    Directory.CreateDirectory(local);
                    return "\\" + local.Replace('/', '\\');
                default:
                    local = Endpoint + "/" + Servers.Bucket + "/" + name;
                    return name;
            }
        }

        /// <summary>The bytes of a file on the server: relative to a folder that NewFolder gave.</summary>
        public byte[] Read(string local, string relative)
        {
            if (Kind != "S3")
                return File.ReadAllBytes(Path.Combine(local, relative));
            using (var web = new WebClient())
                return web.DownloadData(local + "/" + relative);
        }

        /// <summary>Puts a file on the server: relative to a folder that NewFolder gave.</summary>
        public void Write(string local, string relative, string text)
        {
            if (Kind == "S3")
            {
                using (var web = new WebClient())
                    web.UploadString(local + "/" + relative, "PUT", text);
                return;
            }
            string path = Path.Combine(local, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        /// <summary>The names of the files in a folder that NewFolder gave (not in its subfolders), in order.</summary>
        public string[] Files(string local)
        {
            if (Kind != "S3")
                return Directory.GetFiles(local).Select(Path.GetFileName).OrderBy(n => n).ToArray();
            return Keys(local).Where(n => n.Length > 0 && !n.Contains("/")).OrderBy(n => n).ToArray();
        }

        /// <summary>Whether a file or folder is on the server, relative to a folder that NewFolder gave (S3: a folder's key ends with "/").</summary>
        public bool Has(string local, string relative)
        {
            if (Kind != "S3")
                return File.Exists(Path.Combine(local, relative)) || Directory.Exists(Path.Combine(local, relative));
            return Keys(local).Contains(relative);
        }

        /// <summary>The S3 keys under a folder that NewFolder gave, without its prefix.</summary>
        IEnumerable<string> Keys(string local)
        {
            string prefix = local.Substring(Endpoint.Length + Servers.Bucket.Length + 2) + "/";
            using (var web = new WebClient())
                return XDocument.Parse(web.DownloadString(Endpoint + "/" + Servers.Bucket + "?prefix=" + prefix))
                                .Descendants().Where(e => e.Name.LocalName == "Key").Select(e => e.Value.Substring(prefix.Length)).ToList();
        }

        /// <summary>The server's log (what it printed).</summary>
        public string Log()
        {
            string log = Kind == "SFTP" ? Root + "/etc/server.log" : Root + "/server.log";
            using (var s = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var r = new StreamReader(s))
                return r.ReadToEnd();
        }
    }
}
