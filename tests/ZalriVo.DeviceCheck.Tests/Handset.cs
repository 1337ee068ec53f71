using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using System.Threading;
using SQLite;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZalriVo.DeviceCheck.Tests
{
    /// <summary>
    /// The real app on the stand-in phone, booted in an assembly load context of its own so that
    /// every boot starts with fresh static state, as a new process would; driven with the phone's
    /// commands and read from its screen.
    /// </summary>
    sealed class Handset : IDisposable
    {
        sealed class PhoneContext : AssemblyLoadContext
        {
            readonly AssemblyDependencyResolver _resolver = new AssemblyDependencyResolver(typeof(PhoneContext).Assembly.Location);

            public PhoneContext() : base("phone", true)
            {
            }

            protected override Assembly Load(AssemblyName name) =>
                _resolver.ResolveAssemblyToPath(name) is string path ? LoadFromAssemblyPath(path) : null;

            protected override IntPtr LoadUnmanagedDll(string name) =>
                _resolver.ResolveUnmanagedDllToPath(name) is string path ? LoadUnmanagedDllFromPath(path) : IntPtr.Zero;
        }

        readonly PhoneContext _context = new PhoneContext();
        readonly dynamic _phone;

        public Handset(Backend backend, string dataFolder = null)
        {
            DataFolder = dataFolder ?? Directory.CreateTempSubdirectory("devicecheck").FullName;
            var phone = _context.LoadFromAssemblyName(new AssemblyName("Phone")).GetType("StandIn.Phone");
            _phone = phone.GetMethod("Open").Invoke(null, new object[] { backend.Address, DataFolder, _output });
        }

        /// <summary>
        /// A phone registered automatically (outside Turkey), on Home.
        /// </summary>
        public static Handset OnHome(Server server)
        {
            var phone = new Handset(server.Backend);
            phone.Do("set areaCode +44");
            phone.Tap("Get started");
            phone.WaitFor("== Home");
            return phone;
        }

        public string DataFolder { get; }

        readonly StringWriter _output = new StringWriter();

        /// <summary>
        /// Everything the phone printed: its screens, the commands and what its devices did.
        /// </summary>
        public string Printed
        {
            get
            {
                lock (_output)
                    return _output.ToString();
            }
        }

        public string Screen => _phone.Look();

        public string Do(string command)
        {
            Assert.False((bool)_phone.Closed, "The phone is off:\n" + Printed);
            return _phone.Run(command);
        }

        /// <summary>
        /// Waits until the screen shows the text, as a user looks at it.
        /// </summary>
        public string WaitFor(string text, double seconds = 10)
        {
            var until = DateTime.UtcNow.AddSeconds(seconds);
            string screen;
            while (!(screen = Screen).Contains(text))
            {
                Assert.True(DateTime.UtcNow < until && !(bool)_phone.Closed, $"\"{text}\" did not show. Last screen:\n{screen}\nOutput:\n{Printed}");
                Thread.Sleep(50);
            }
            return screen;
        }

        /// <summary>
        /// Waits until the phone has reported what one of its devices did.
        /// </summary>
        public void WaitForReport(string text, double seconds = 10)
        {
            var until = DateTime.UtcNow.AddSeconds(seconds);
            while (!Printed.Contains("* " + text))
            {
                Assert.True(DateTime.UtcNow < until, $"The phone did not report \"{text}\":\n{Printed}");
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Taps the first numbered element whose line has the text.
        /// </summary>
        public string Tap(string text) => Do("tap " + Number(text, 1));

        /// <summary>
        /// Types into the n-th entry on the screen.
        /// </summary>
        public string Type(int nth, string text) => Do($"type {Number("entry:", nth)} {text}");

        int Number(string text, int nth)
        {
            var screen = Screen;
            var numbers = Regex.Matches(screen, @"^\[(\d+)\] (.*)$", RegexOptions.Multiline)
                .Where(m => m.Groups[2].Value.Contains(text)).Select(m => m.Groups[1].Value).ToList();
            Assert.True(numbers.Count >= nth, $"No \"{text}\" to tap on:\n{screen}");
            return int.Parse(numbers[nth - 1]);
        }

        /// <summary>
        /// Opens a check from its Home tile and starts it.
        /// </summary>
        public void Start(string check)
        {
            Tap(check);
            WaitFor("] Start");
            Tap("Start");
        }

        /// <summary>
        /// The check's success dialog; OK returns to Home, where its tile shows OK; the status is
        /// saved and posted.
        /// </summary>
        public void Passes(Server server, string message, int testType, string tile)
        {
            Assert.Contains(message, WaitFor("-- Dialog", 20));
            Tap("OK");
            Assert.Contains($") {tile} (testOK.png)", WaitFor("== Home"));
            Assert.Equal(2, Status(testType));
            server.WaitFor($"stored test {testType} status 2");
        }

        /// <summary>
        /// The status the app saved for a test type; null when none.
        /// </summary>
        public int? Status(int testType) =>
            Query(db => db.ExecuteScalar<int?>("select TestStatus from TestDbEntity where TestType = ?", testType));

        /// <summary>
        /// The phone's database, read beside the app as the app leaves it.
        /// </summary>
        public T Query<T>(Func<SQLiteConnection, T> read)
        {
            using var database = new SQLiteConnection(Path.Combine(DataFolder, "devicecheck.db3"));
            return read(database);
        }

        public void Dispose()
        {
            if (!(bool)_phone.Closed)
                _phone.Close();
            _context.Unload();
        }
    }

    /// <summary>
    /// The stand-in backend on a free loopback port.
    /// </summary>
    sealed class Server : IDisposable
    {
        public Server()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Backend = new Backend(port, Log);
            Backend.Start();
        }

        public Backend Backend { get; }

        public StringWriter Log { get; } = new StringWriter();

        /// <summary>
        /// The code the last stand-in SMS to the phone carried.
        /// </summary>
        public string SmsCode(string phone) => Regex.Matches(Logged, $"SMS to {phone}: (\\d{{4}})").Last().Groups[1].Value;

        public string Logged
        {
            get
            {
                lock (Log)
                    return Log.ToString();
            }
        }

        /// <summary>
        /// Waits until the backend has logged the text.
        /// </summary>
        public void WaitFor(string text, double seconds = 10)
        {
            var until = DateTime.UtcNow.AddSeconds(seconds);
            while (!Logged.Contains(text))
            {
                Assert.True(DateTime.UtcNow < until, $"The backend did not log \"{text}\":\n{Logged}");
                Thread.Sleep(50);
            }
        }

        public void Dispose() => Backend.Stop();
    }
}
