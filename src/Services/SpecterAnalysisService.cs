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
    /// Lists the built-in rules.
    /// </summary>
    public override Task<GetRulesResponse> GetRules(GetRulesRequest request, ServerCallContext context) =>
        Task.FromResult(new GetRulesResponse { Rules = { analyzer.Rules } });
}
