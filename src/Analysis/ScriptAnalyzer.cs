/*
 * Runs the PowerShell parser over a script and turns its parse errors and the findings of two
 * fixed rules into gRPC diagnostics, each finding carrying one text correction. Analyze reports
 * findings, and Format reuses them by calling Analyze and applying every correction to the text.
 * The alias table and the rule list are the only state, and neither changes after construction, so
 * one instance can serve every call.
 */
using System.Management.Automation.Language;
using System.Text.RegularExpressions;
using Specter.Server.Grpc;
using Extent = Specter.Server.Grpc.ScriptExtent;

namespace Specter.Server.Analysis;

/// <summary>
/// Analyses PowerShell scripts with the built-in rules.
/// </summary>
public sealed class ScriptAnalyzer
{
    /// <summary>
    /// Lookups ignore case, so "GCI" or "Ls" also match. Analyze uses each value both as the
    /// replacement text and in the message.
    /// </summary>
    private static readonly Dictionary<string, string> Aliases = new(StringComparer.OrdinalIgnoreCase)
    {
        ["%"] = "ForEach-Object", ["?"] = "Where-Object", ["cat"] = "Get-Content", ["cd"] = "Set-Location",
        ["dir"] = "Get-ChildItem", ["echo"] = "Write-Output", ["gci"] = "Get-ChildItem", ["ls"] = "Get-ChildItem",
    };

    /// <summary>
    /// The built-in rules, in the order their findings are reported.
    /// </summary>
    public IReadOnlyList<RuleDescriptor> Rules { get; } =
    [
        new() { Name = "AvoidUsingCmdletAliases", Id = "SPC1001", Description = "Call cmdlets by their full names, not by aliases.", DefaultSeverity = DiagnosticSeverity.Warning },
        new() { Name = "AvoidTrailingWhitespace", Id = "SPC1002", Description = "Lines should not end with spaces or tabs.", DefaultSeverity = DiagnosticSeverity.Information },
    ];

    /// <summary>
    /// Reports the parse errors of a script, then the finds of each rule that the lists let through
    /// (all rules when <paramref name="include"/> is empty).
    /// </summary>
    public List<Diagnostic> Analyze(string script, string file, ICollection<string> include, ICollection<string> exclude)
    {
        // The token output is discarded. An AST still comes back when there are errors, so the
        // rules also run on scripts that do not parse.
        var ast = Parser.ParseInput(script, file, out _, out var errors);
        // Parse errors always come first in the list and carry no correction, so Format never
        // edits text because of them.
        var diagnostics = errors.Select(e => new Diagnostic
        {
            RuleName = "ParseError", RuleId = e.ErrorId, Severity = DiagnosticSeverity.Error, Message = e.Message, Extent = ToExtent(e.Extent),
        }).ToList();
        // An empty include list lets every rule through, and exclude wins over include when a name
        // is in both.
        foreach (var rule in Rules.Where(r => (include.Count == 0 || include.Contains(r.Name)) && !exclude.Contains(r.Name)))
        {
            // Only SPC1001 takes the AST branch; any other id falls to the regex. The empty string
            // stands in for a null command name, which the dictionary lookup cannot take. The
            // recursive search also finds commands nested in script blocks, such as echo inside %
            // { }. The regex takes runs of spaces or tabs before a newline or the end of the text;
            // \r is not in the class, so in "ls\t\r\n" only the tab is matched.
            var finds = rule.Id == "SPC1001"
                ? ast.FindAll(a => a is CommandAst c && Aliases.ContainsKey(c.GetCommandName() ?? ""), true).Cast<CommandAst>().Select(c =>
                    (Extent: ToExtent(c.CommandElements[0].Extent), Replacement: Aliases[c.GetCommandName()],
                        Message: $"'{c.GetCommandName()}' is an alias of '{Aliases[c.GetCommandName()]}'."))
                : Regex.Matches(script, @"[ \t]+(?=\r?\n|\z)").Select(m =>
                    (Extent: TextExtent(script, file, m.Index, m.Length), Replacement: "", Message: "Trailing whitespace."));
            // Each find gives one diagnostic with a single correction over the same extent; an
            // empty replacement deletes the text.
            diagnostics.AddRange(finds.Select(f => new Diagnostic
            {
                RuleName = rule.Name, RuleId = rule.Id, Severity = rule.DefaultSeverity, Message = f.Message, Extent = f.Extent,
                Corrections = { new Correction { Description = f.Message, Extent = f.Extent, ReplacementText = f.Replacement } },
            }));
        }
        return diagnostics;
    }

    /// <summary>
    /// Applies the rules' corrections, leaving out those of each rule that <paramref name="settings"/> sets to "false".
    /// </summary>
    public string Format(string script, IDictionary<string, string> settings)
    {
        // A value of "false" in any case turns a rule off, and its key is used as a rule name to
        // exclude. Other values change nothing.
        var off = settings.Where(s => s.Value.Equals("false", StringComparison.OrdinalIgnoreCase)).Select(s => s.Key).ToList();
        // Corrections run from the highest start offset down, so each edit only shifts text after
        // the offsets still to be used.
        foreach (var c in Analyze(script, "", [], off).SelectMany(d => d.Corrections).OrderByDescending(c => c.Extent.StartOffset))
        {
            // For "gci | % { echo $_ }  \n", 19-21 is deleted first, then 10-14, 6-7 and 0-3 are
            // replaced.
            script = script.Remove(c.Extent.StartOffset, c.Extent.EndOffset - c.Extent.StartOffset).Insert(c.Extent.StartOffset, c.ReplacementText);
        }
        return script;
    }

    /// <summary>
    /// A null file path becomes "".
    /// </summary>
    private static Extent ToExtent(IScriptExtent e) => new()
    {
        File = e.File ?? "", StartLine = e.StartLineNumber, StartColumn = e.StartColumnNumber,
        EndLine = e.EndLineNumber, EndColumn = e.EndColumnNumber, StartOffset = e.StartOffset, EndOffset = e.EndOffset,
    };

    /// <summary>
    /// Builds an extent from a character offset, for regex matches that have no AST extent.
    /// </summary>
    private static Extent TextExtent(string script, string file, int offset, int length)
    {
        int line = script.AsSpan(0, offset).Count('\n') + 1, column = offset - script.LastIndexOf('\n', offset);
        // The end column and end offset point one past the run, for example 20+2=22.
        return new() { File = file, StartLine = line, StartColumn = column, EndLine = line, EndColumn = column + length, StartOffset = offset, EndOffset = offset + length };
    }
}
