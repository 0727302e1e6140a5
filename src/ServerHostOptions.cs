using Microsoft.Extensions.Logging;

namespace Specter.Server;

/// <summary>
/// Configuration options for host mode selection.
/// </summary>
public sealed class ServerHostOptions
{
    /// <summary>
    /// Server hosting mode.
    /// </summary>
    public ServerMode Mode { get; set; }

    /// <summary>
    /// Path to a configuration file.
    /// </summary>
    public string? ConfigPath { get; set; }

    /// <summary>
    /// Port number for GRPC listener.
    /// </summary>
    public int GrpcPort { get; set; } = 50051;

    /// <summary>
    /// Minimum log level.
    /// </summary>
    public LogLevel LogLevel { get; set; } = LogLevel.Information;
}
