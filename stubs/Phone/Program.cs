// The stand-in phone's start: `dotnet run --project stubs/Phone [-- SERVER [DATA_FOLDER]]` runs the
// app and takes the phone's commands from the console, one a line (so a file can be piped in).
using System;
using System.IO;
using StandIn;

var server = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
var dataFolder = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "zalrivo-phone");
var phone = Phone.Open(server, dataFolder, Console.Out);
string line;
while (!phone.Closed && (line = Console.ReadLine()) != null)
    phone.Run(line);
phone.Close();
