/*
 * Tests the analysis service in process, and the built server in a child process reached over raw
 * HTTP/2. The shared script yields findings from every rule plus a parse error.
 */
using System.Diagnostics;
using System.Net;
using Grpc.Core;
using Specter.Server.Analysis;
using Specter.Server.Grpc;
using Specter.Server.Services;
using Xunit;

namespace Specter.Server.Tests;

public sealed class SpecterAnalysisServiceTests
{
    /// <summary>
    /// Two trailing spaces sit at offsets 19-20, and the unclosed "{" at offset 30 gives the parse
    /// error.
    /// </summary>
    private const string Script = "gci | % { echo $_ }  \nif ($x) {";

    private readonly SpecterAnalysisService service = new(new ScriptAnalyzer());

    private static IEnumerable<string> Describe(AnalyzeScriptResponse response) => response.Diagnostics.Select(d =>
        $"{d.RuleId} {d.Extent.File} {d.Extent.StartLine}:{d.Extent.StartColumn}-{d.Extent.EndLine}:{d.Extent.EndColumn} " +
        $"{d.Extent.StartOffset}-{d.Extent.EndOffset}{string.Concat(d.Corrections.Select(c => $" '{c.ReplacementText}'"))}");

    [Fact]
    public async Task ServerStartsOnThePortOfItsConfigFile()
    {
        var config = Path.GetTempFileName();
        File.WriteAllText(config, """{"GrpcPort": 50197}""");
        using var server = Process.Start("dotnet", $"Specter.Server.dll --ConfigPath {config}");
        using var client = new HttpClient { DefaultRequestVersion = HttpVersion.Version20, DefaultVersionPolicy = HttpVersionPolicy.RequestVersionExact };
        // Five zero bytes form a gRPC frame: no compression and length 0, which is an empty
        // request message.
        var empty = new ByteArrayContent(new byte[5]) { Headers = { ContentType = new("application/grpc") } };
        byte[]? reply = null;
        // Retries up to 50 times, 200 ms apart, while the server is still starting and refusing
        // connections.
        for (var i = 0; reply == null && i < 50; i++)
        {
            try { reply = await (await client.PostAsync("http://localhost:50197/specter.SpecterAnalysis/GetRules", empty)).Content.ReadAsByteArrayAsync(); }
            catch (HttpRequestException) { await Task.Delay(200); }
        }

        server.Kill();
        // Skips the 5-byte frame header of the reply before decoding the message.
        Assert.Equal(2, GetRulesResponse.Parser.ParseFrom(reply![5..]).Rules.Count);
    }

    [Fact]
    public async Task GetRulesListsTheBuiltInRules()
    {
        // Passes null for the server call context.
        var rules = (await service.GetRules(new GetRulesRequest(), null!)).Rules;

        Assert.Equal(["AvoidUsingCmdletAliases:SPC1001:Warning", "AvoidTrailingWhitespace:SPC1002:Information"],
            rules.Select(r => $"{r.Name}:{r.Id}:{r.DefaultSeverity}"));
        // Checks that the rule message belongs to the generated specter file descriptor.
        Assert.Same(SpecterReflection.Descriptor, RuleDescriptor.Descriptor.File);
    }

    [Fact]
    public async Task AnalyzeScriptReportsParseErrorsThenEachRuleInScriptOrder()
    {
        var response = await service.AnalyzeScript(new AnalyzeScriptRequest { ScriptContent = Script, FilePath = "a.ps1" }, null!);

        // Parse errors come first, then rules in list order, each in script order. The "%" alias
        // spans only column 7, since the extent covers just the command name.
        Assert.Equal(
        [
            "MissingEndCurlyBrace a.ps1 2:9-2:10 30-31",
            "SPC1001 a.ps1 1:1-1:4 0-3 'Get-ChildItem'",
            "SPC1001 a.ps1 1:7-1:8 6-7 'ForEach-Object'",
            "SPC1001 a.ps1 1:11-1:15 10-14 'Write-Output'",
            "SPC1002 a.ps1 1:20-1:22 19-21 ''",
        ], Describe(response));
    }

    [Fact]
    public async Task AnalyzeScriptKeepsParseErrorsAndTheRulesTheListsLetThrough()
    {
        // Including only the whitespace rule still returns the parse error.
        var included = await service.AnalyzeScript(new AnalyzeScriptRequest { ScriptContent = Script, IncludeRules = { "AvoidTrailingWhitespace" } }, null!);
        var excluded = await service.AnalyzeScript(new AnalyzeScriptRequest { ScriptContent = "ls\t\r\n", ExcludeRules = { "AvoidUsingCmdletAliases" } }, null!);

        Assert.Equal(["ParseError", "AvoidTrailingWhitespace"], included.Diagnostics.Select(d => d.RuleName));
        // With no file path the file field is empty, hence the double space. The tab is matched at
        // 2-3, and \r is left in place.
        Assert.Equal(["SPC1002  1:3-1:4 2-3 ''"], Describe(excluded));
    }

    [Fact]
    public async Task AnalyzeFileAnalysesTheFileAtItsPathOrAnswersNotFound()
    {
        var path = Path.GetTempFileName();
        await File.WriteAllTextAsync(path, Script);

        var response = await service.AnalyzeFile(new AnalyzeFileRequest { FilePath = path }, null!);
        var missing = await Assert.ThrowsAsync<RpcException>(() => service.AnalyzeFile(new AnalyzeFileRequest { FilePath = path + ".none" }, null!));

        // All five diagnostics carry the temporary path as their file.
        Assert.Equal(5, response.Diagnostics.Count(d => d.Extent.File == path));
        Assert.Equal(StatusCode.NotFound, missing.StatusCode);
        File.Delete(path);
    }

    [Fact]
    public async Task FormatScriptAppliesTheCorrectionsOfTheRulesNotTurnedOff()
    {
        var all = await service.FormatScript(new FormatScriptRequest { ScriptContent = "gci | % { echo $_ }  \n" }, null!);
        // "False" turns whitespace fixes off in any case, yet the "cd" alias is still replaced.
        var some = await service.FormatScript(new FormatScriptRequest { ScriptContent = "cd /tmp\t\r\n", Settings = { ["AvoidTrailingWhitespace"] = "False" } }, null!);
        var same = await service.FormatScript(new FormatScriptRequest { ScriptContent = all.FormattedContent }, null!);

        Assert.Equal(("Get-ChildItem | ForEach-Object { Write-Output $_ }\n", true), (all.FormattedContent, all.Changed));
        Assert.Equal("Set-Location /tmp\t\r\n", some.FormattedContent);
        // Formatting already formatted text reports no change.
        Assert.False(same.Changed);
    }
}
