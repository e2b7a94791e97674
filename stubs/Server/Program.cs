// Runs the back-end stand-in alone: dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080
using Server;

var url = new ConfigurationBuilder().AddCommandLine(args).Build()["urls"] ?? "http://127.0.0.1:5080";
var app = await ServerHost.StartAsync(url);
Console.WriteLine($"Server stand-in: VELVERO_API={app.ApiAddress()}");
await app.WaitForShutdownAsync();
