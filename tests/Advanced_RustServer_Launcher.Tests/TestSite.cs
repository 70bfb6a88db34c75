/*
 * Serves fixed files over HTTP on a loopback port for the tests, and builds the zips and small
 * executables that the tests serve or start. A TestSite picks a free port, starts an HttpListener
 * on it, and answers requests on a background thread from the Files dictionary. Disposing it
 * closes the listener, which also ends that thread. Zip and Program are static helpers used
 * without a site.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.CSharp;

namespace Advanced_RustServer_Launcher.Tests
{
    /// <summary>
    /// A download site on 127.0.0.1 for the tests (path to content; anything else is 404), and the
    /// small programs the tests start.
    /// </summary>
    sealed class TestSite : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        public readonly string Url;

        public TestSite()
        {
            // A TcpListener on port 0 gets a free port from the system. It is stopped again so the
            // HttpListener can take that port for its prefix.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                // GetContext throws once the listener is closed by Dispose, which ends the loop
                // and the thread.
                try { context = listener.GetContext(); } catch (Exception) { return; }
                if (Files.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out byte[] body))
                    context.Response.OutputStream.Write(body, 0, body.Length);
                else
                    context.Response.StatusCode = 404;
                // Closing the response sends it, whether it has a body or a 404.
                context.Response.Close();
            }
        }

        public void Dispose() => listener.Close();

        public static byte[] Zip(params (string name, byte[] data)[] entries)
        {
            var buffer = new MemoryStream();
            // The archive has to be disposed before ToArray, because only then is the zip fully
            // written to the buffer. For the same reason the buffer is read after the using block.
            using (var archive = new ZipArchive(buffer, ZipArchiveMode.Create))
                foreach (var (name, data) in entries)
                    using (var stream = archive.CreateEntry(name).Open())
                        stream.Write(data, 0, data.Length);
            return buffer.ToArray();
        }

        /// <summary>
        /// Compiles a console program whose Main(string[] args) has the given body.
        /// </summary>
        public static string Program(string path, string body, string attributes = "")
        {
            // The attributes are placed before the class, so assembly attributes such as
            // AssemblyFileVersion apply to the exe. The body must return an int from Main.
            var result = new CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters { GenerateExecutable = true, OutputAssembly = path },
                attributes + " class P { static int Main(string[] args) { " + body + " } }");
            // A compile error is raised as an exception carrying the first error, so a broken
            // program body fails the test at once.
            if (result.Errors.HasErrors) throw new InvalidOperationException(result.Errors[0].ToString());
            return path;
        }
    }
}
