/*
 * Both programs keep their files beside the exe, so the constructor clears those files before each
 * test. Rec, Put and Read write and read records in the programs' Shift_JIS layout. Get and Call
 * reach private fields and handlers by reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using TodoAndNotTodo;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Both programs keep their files beside the exe, which is this folder here: each test starts
    /// from none.
    /// </summary>
    public abstract class TestBase
    {
        protected static readonly string App = Util.GetAppPath();

        protected TestBase()
        {
            // xUnit builds a new instance for each test, so this clean-up runs before every one.
            foreach (var d in new[] { "data", "History", "imp" })
                if (Directory.Exists(Path.Combine(App, d))) Directory.Delete(Path.Combine(App, d), true);
            foreach (var f in new[] { "TodoAndNotTodo.ini", "TodoAnalyse.ini" })
                File.Delete(Path.Combine(App, f));
        }

        /// <summary>Timing is counted in whole minutes: keep a test clear of a minute's turn.</summary>
        protected static void AwayFromMinuteEnd()
        {
            // After second 55, waiting 5 seconds carries the test into the next minute.
            if (DateTime.Now.Second > 55) System.Threading.Thread.Sleep(5000);
        }

        /// <summary>One record as Util.writeFile lays it out: fields, then the free text.</summary>
        protected static string Rec(string memo, params string[] fields)
        {
            // Fields are joined by two tabs and end with two tabs, then the memo line follows:
            // Rec("m","A","1") gives A, tab, tab, 1, tab, tab, line end, then m, tab, tab, line
            // end.
            return string.Join("\t\t", fields) + "\t\t\r\n" + memo + "\t\t\r\n";
        }

        protected static void Put(string path, string text)
        {
            path = Path.Combine(App, path);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text, Encoding.GetEncoding("Shift_JIS"));
        }

        protected static string Read(string path)
        {
            path = Path.Combine(App, path);
            return File.Exists(path) ? File.ReadAllText(path, Encoding.GetEncoding("Shift_JIS")) : "";
        }

        protected static T Get<T>(object o, string name)
        {
            // GetField does not return private fields declared on a base class, so the loop walks
            // up the chain.
            for (var t = o.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        protected static object Call(object o, string name, params object[] args)
        {
            // Takes the first method with this name and argument count whose parameter types
            // accept the arguments; a null argument fits any parameter.
            var m = o.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(x => x.Name == name && x.GetParameters().Length == args.Length
                    && x.GetParameters().Select((p, i) => args[i] == null || p.ParameterType.IsInstanceOfType(args[i])).All(b => b));
            try { return m.Invoke(o, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }
    }
}
