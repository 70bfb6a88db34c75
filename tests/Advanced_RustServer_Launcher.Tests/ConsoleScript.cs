/*
 * Takes over the console for one test. The constructor saves the real console driver, Console.Out
 * and Console.In, then installs a RealProxy driver, itself as the writer and a line reader.
 * Dispose puts all three back, so each script belongs in a using block. Driver calls other than
 * KeyAvailable and ReadKey go on to the saved driver.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;

namespace Advanced_RustServer_Launcher.Tests
{
    /// <summary>
    /// Plays the user at the launcher's console: keys for KeyAvailable/ReadKey (through Mono's
    /// console driver), lines for ReadLine, and the output kept. The first write holding StopAt (or
    /// ExitApplication's closing text), or a read with nothing left, throws Stop, and so does every
    /// write after it, which ends the chain of screens there.
    /// </summary>
    sealed class ConsoleScript : TextWriter
    {
        public sealed class Stop : Exception
        {
            public Stop(string reason) : base(reason) { }
        }

        readonly Queue<char> keys;
        readonly Queue<string> lines;
        readonly StringBuilder output = new StringBuilder();
        readonly string stopAt;
        /// <summary>
        /// Reflects on the runtime's internal ConsoleDriver type, so construction depends on that
        /// type and its private static driver field existing.
        /// </summary>
        readonly FieldInfo driverField = typeof(Console).Assembly.GetType("System.ConsoleDriver").GetField("driver", BindingFlags.NonPublic | BindingFlags.Static);
        readonly object driver;
        readonly TextWriter oldOut = Console.Out;
        readonly TextReader oldIn = Console.In;
        bool stopped;

        public ConsoleScript(string stopAt, string keys = "", params string[] lines)
        {
            this.stopAt = stopAt;
            this.keys = new Queue<char>(keys);
            this.lines = new Queue<string>(lines);
            driver = driverField.GetValue(null);
            // The real driver is read before the proxy replaces it, so Dispose can restore it and
            // Invoke can forward to it.
            driverField.SetValue(null, new Driver(this).GetTransparentProxy());
            Console.SetOut(this);
            Console.SetIn(new Lines(this));
        }

        public string Output => output.ToString();
        public override Encoding Encoding => Encoding.UTF8;
        /// <summary>
        /// Both overloads route into Write(string), so every write passes the stop check; that
        /// check sees one piece at a time, so a marker split across two writes is not found.
        /// </summary>
        public override void Write(char value) => Write(value.ToString());
        public override void Write(char[] buffer, int index, int count) => Write(new string(buffer, index, count));

        public override void Write(string value)
        {
            lock (output)
            {
                output.Append(value);
                // Text is appended before throwing, so Output still holds the write that stopped
                // the run; stopped stays set, so every later write throws too.
                if (stopped || value.Contains(stopAt) || value.Contains("C L O S I N G - D O W N"))
                    throw Stopped(value.Trim());
            }
        }

        /// <summary>
        /// Sets the flag and returns the exception rather than throwing it, so the ReadKey path can
        /// hand it to ReturnMessage.
        /// </summary>
        Stop Stopped(string reason)
        {
            stopped = true;
            return new Stop(reason);
        }

        protected override void Dispose(bool disposing)
        {
            driverField.SetValue(null, driver);
            Console.SetOut(oldOut);
            Console.SetIn(oldIn);
        }

        sealed class Lines : TextReader
        {
            readonly ConsoleScript script;
            public Lines(ConsoleScript script) { this.script = script; }
            public override string ReadLine() => script.lines.Count > 0 ? script.lines.Dequeue() : throw script.Stopped("no line left");
        }

        sealed class Driver : RealProxy
        {
            readonly ConsoleScript script;

            public Driver(ConsoleScript script) : base(typeof(Console).Assembly.GetType("System.IConsoleDriver")) { this.script = script; }

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                if (call.MethodName == "get_KeyAvailable")
                    return new ReturnMessage(script.keys.Count > 0, null, 0, call.LogicalCallContext, call);
                if (call.MethodName == "ReadKey")
                {
                    if (script.keys.Count == 0)
                        return new ReturnMessage(script.Stopped("no key left"), call);
                    char key = script.keys.Dequeue();
                    // The key code is the upper-cased character, so 'n' becomes ConsoleKey.N and
                    // '2' becomes ConsoleKey.D2, with no modifier pressed.
                    return new ReturnMessage(new ConsoleKeyInfo(key, (ConsoleKey)char.ToUpper(key), false, false, false), null, 0, call.LogicalCallContext, call);
                }
                // Every other driver member runs on the saved real driver with the original
                // arguments.
                return new ReturnMessage(call.MethodBase.Invoke(script.driver, call.Args), null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
