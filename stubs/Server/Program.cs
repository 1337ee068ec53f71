// The stand-in backend's start: `dotnet run --project stubs/Server -- PORT` serves on 127.0.0.1
// until Enter is pressed or the input ends.
using System;
using StandIn;

var backend = new Backend(args.Length > 0 ? int.Parse(args[0]) : 5080, Console.Out);
backend.Start();
Console.WriteLine("Backend at " + backend.Address);
Console.ReadLine();
backend.Stop();
