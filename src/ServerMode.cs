namespace Specter.Server;

/// <summary>
/// How the server is hosted.
/// </summary>
public enum ServerMode
{
    /// <summary>
    /// A gRPC server over HTTP/2.
    /// </summary>
    Grpc,
}
