using Grpc.Core;
using Specter.Server.Analysis;
using Specter.Server.Grpc;

namespace Specter.Server.Services;

/// <summary>
/// The gRPC service specter.SpecterAnalysis.
/// </summary>
public sealed class SpecterAnalysisService(ScriptAnalyzer analyzer) : SpecterAnalysis.SpecterAnalysisBase
{
    /// <summary>
    /// Analyses the script that the request holds.
    /// </summary>
    public override Task<AnalyzeScriptResponse> AnalyzeScript(AnalyzeScriptRequest request, ServerCallContext context) =>
        Task.FromResult(new AnalyzeScriptResponse
        {
            Diagnostics = { analyzer.Analyze(request.ScriptContent, request.FilePath, request.IncludeRules, request.ExcludeRules) },
        });

    /// <summary>
    /// Analyses the file at the request's path; NotFound where there is none.
    /// </summary>
    public override async Task<AnalyzeScriptResponse> AnalyzeFile(AnalyzeFileRequest request, ServerCallContext context)
    {
        if (!File.Exists(request.FilePath))
        {
            throw new RpcException(new Status(StatusCode.NotFound, $"No file at '{request.FilePath}'."));
        }

        var script = await File.ReadAllTextAsync(request.FilePath);
        return new AnalyzeScriptResponse { Diagnostics = { analyzer.Analyze(script, request.FilePath, request.IncludeRules, request.ExcludeRules) } };
    }

    /// <summary>
    /// Formats the script that the request holds with the rules' corrections.
    /// </summary>
    public override Task<FormatScriptResponse> FormatScript(FormatScriptRequest request, ServerCallContext context)
    {
        var formatted = analyzer.Format(request.ScriptContent, request.Settings);
        return Task.FromResult(new FormatScriptResponse { FormattedContent = formatted, Changed = formatted != request.ScriptContent });
    }

    /// <summary>
    /// Lists the built-in rules.
    /// </summary>
    public override Task<GetRulesResponse> GetRules(GetRulesRequest request, ServerCallContext context) =>
        Task.FromResult(new GetRulesResponse { Rules = { analyzer.Rules } });
}
