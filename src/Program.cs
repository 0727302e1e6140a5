/*
 * Starts a gRPC server that serves the analysis service with a single shared analyzer. The listen
 * port and log level are read from configuration, and from a JSON file when ConfigPath names one.
 */
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Specter.Server;
using Specter.Server.Analysis;
using Specter.Server.Services;

var builder = WebApplication.CreateBuilder(args);
var options = builder.Configuration.Get<ServerHostOptions>() ?? new();
if (options.ConfigPath is { } configPath)
{
    // The command line is added after the JSON file so its arguments still override the file's
    // values.
    builder.Configuration.AddJsonFile(configPath).AddCommandLine(args);
    options = builder.Configuration.Get<ServerHostOptions>()!;
}

builder.Logging.SetMinimumLevel(options.LogLevel);
// Listens on loopback only, and only over HTTP/2, which gRPC needs.
builder.WebHost.ConfigureKestrel(kestrel =>
    kestrel.ListenLocalhost(options.GrpcPort, listen => listen.Protocols = HttpProtocols.Http2));
builder.Services.AddGrpc();
builder.Services.AddSingleton<ScriptAnalyzer>();

var app = builder.Build();
app.MapGrpcService<SpecterAnalysisService>();
app.Run();
