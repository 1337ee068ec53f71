// Stand-in for the app's backend REST server: it speaks the app's wire format (a POSTed
// Request {Token, LanguageTypeId, Entity, Entities}, answered by a Response {HasError, Error,
// Entity}) and keeps users, validation codes, tokens, device info and test results in memory. The
// validation code goes out as a stand-in SMS: the log line "SMS to <phone>: <code>".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace StandIn
{
    public sealed class Backend
    {
        public sealed class User
        {
            public string Username;
            public string Country;
            public string Code;
            public string Token;
        }

        public sealed record DeviceInfo(string Username, int TypeId, string Value);

        public sealed record TestResult(string Username, int TestTypeId, int StatusTypeId, string Result);

        readonly HttpListener _listener = new HttpListener();
        readonly TextWriter _log;

        public Backend(int port, TextWriter log)
        {
            _log = log;
            Address = $"http://127.0.0.1:{port}/";
            _listener.Prefixes.Add(Address);
        }

        public string Address { get; }

        public Dictionary<string, User> Users { get; } = new Dictionary<string, User>();

        public List<DeviceInfo> DeviceInfos { get; } = new List<DeviceInfo>();

        public List<TestResult> TestResults { get; } = new List<TestResult>();

        public void Start()
        {
            _listener.Start();
            Task.Run(Listen);
        }

        public void Stop() => _listener.Close();

        async Task Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                _ = Task.Run(() => Serve(context));
            }
        }

        void Serve(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath.Trim('/');
            var status = 200;
            string body;
            lock (Users)
            {
                try
                {
                    if (context.Request.HttpMethod == "GET" && path == "page")
                    {
                        Log("GET page");
                        Send(context, 200, "text/html", "<html><body>The stand-in backend is here.</body></html>");
                        return;
                    }

                    var request = JsonNode.Parse(new StreamReader(context.Request.InputStream).ReadToEnd());
                    var entity = Answer(path, request);
                    body = new JsonObject { ["HasError"] = false, ["Entity"] = entity }.ToJsonString();
                }
                catch (Exception e) when (e is InvalidOperationException || e is JsonException)
                {
                    Log($"POST {path}: refused, {e.Message}");
                    status = 400;
                    body = new JsonObject { ["HasError"] = true, ["Error"] = e.Message }.ToJsonString();
                }
            }
            Send(context, status, "application/json", body);
        }

        /// <summary>
        /// Does what the path asks and gives the Response's Entity; a refusal throws with the error
        /// the app shows.
        /// </summary>
        JsonNode Answer(string path, JsonNode request)
        {
            var entity = request?["Entity"];
            switch (path)
            {
                case "v1/registration/register":
                {
                    var phone = Text(entity, "PhoneNumber") ?? throw new InvalidOperationException("A phone number is needed.");
                    if (!Users.TryGetValue(phone, out var user))
                        Users[phone] = user = new User { Username = phone };
                    user.Country = Text(entity, "Country") ?? user.Country;
                    user.Code = RandomNumberGenerator.GetInt32(10000).ToString("D4");
                    Log($"POST {path}: registered {phone}");
                    Log($"SMS to {phone}: {user.Code}");
                    return new JsonObject();
                }
                case "v1/registration/register/auto":
                {
                    var username = Text(entity, "PhoneNumber") ?? throw new InvalidOperationException("A key is needed.");
                    var user = Users[username] = new User { Username = username, Country = Text(entity, "Country"), Token = NewToken() };
                    Log($"POST {path}: registered {username} from {user.Country} with a token");
                    return new JsonObject { ["Username"] = username, ["Token"] = user.Token };
                }
                case "v1/registration/validate":
                {
                    var username = Text(entity, "Username");
                    if (username == null || !Users.TryGetValue(username, out var user) || user.Code == null || user.Code != Text(entity, "ValidationCode"))
                        throw new InvalidOperationException("The validation code is wrong.");
                    user.Code = null;
                    user.Token = NewToken();
                    Log($"POST {path}: {username} validated, given a token");
                    return new JsonObject { ["Username"] = username, ["Token"] = user.Token };
                }
                case "v1/registration/check":
                {
                    var username = Text(entity, "Username");
                    var token = Text(entity, "Token") ?? Text(request["Token"], "Token");
                    if (username == null || !Users.TryGetValue(username, out var user) || user.Token == null || user.Token != token)
                        throw new InvalidOperationException("The user is not registered.");
                    Log($"POST {path}: {username} is registered");
                    return entity.DeepClone();
                }
                case "v1/registration/device-info":
                {
                    var user = Caller(request);
                    foreach (var info in request["Entities"]?.AsArray() ?? new JsonArray())
                        DeviceInfos.Add(new DeviceInfo(user.Username, (int)info["DeviceInfoTypeId"], Text(info, "Value")));
                    Log($"POST {path}: stored {string.Join(", ", DeviceInfos.Where(d => d.Username == user.Username).TakeLast(7).Select(d => $"{d.TypeId}={d.Value}"))} for {user.Username}");
                    return new JsonObject();
                }
                case "v1/test/save":
                {
                    var user = Caller(request);
                    var result = new TestResult(user.Username, (int)entity["TestTypeId"], (int)entity["TestStatusTypeId"], Text(entity, "ResultString"));
                    TestResults.Add(result);
                    Log($"POST {path}: stored test {result.TestTypeId} status {result.StatusTypeId}{(result.Result == null ? "" : " result " + result.Result)} for {user.Username}");
                    return new JsonObject();
                }
                default:
                    throw new InvalidOperationException("There is no " + path + " here.");
            }
        }

        /// <summary>
        /// The registered user whose token came with the request.
        /// </summary>
        User Caller(JsonNode request)
        {
            var token = Text(request?["Token"], "Token");
            return Users.Values.FirstOrDefault(u => token != null && u.Token == token) ?? throw new InvalidOperationException("The token is not known.");
        }

        static string Text(JsonNode node, string name) => node?[name]?.GetValue<string>();

        static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16));

        void Log(string line)
        {
            lock (_log)
                _log.WriteLine(line);
        }

        static void Send(HttpListenerContext context, int status, string type, string body)
        {
            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = type;
            context.Response.OutputStream.Write(bytes);
            context.Response.Close();
        }
    }
}
