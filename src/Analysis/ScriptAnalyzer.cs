using Specter.Server.Grpc;

namespace Specter.Server.Analysis;

/// <summary>
/// Analyses PowerShell scripts with the built-in rules.
/// </summary>
public sealed class ScriptAnalyzer
{
    /// <summary>
    /// The built-in rules, in the order their findings are reported.
    /// </summary>
    public IReadOnlyList<RuleDescriptor> Rules { get; } =
    [
        new() { Name = "AvoidUsingCmdletAliases", Id = "SPC1001", Description = "Call cmdlets by their full names, not by aliases.", DefaultSeverity = DiagnosticSeverity.Warning },
        new() { Name = "AvoidTrailingWhitespace", Id = "SPC1002", Description = "Lines should not end with spaces or tabs.", DefaultSeverity = DiagnosticSeverity.Information },
    ];
}
