using Specter.Server.Analysis;
using Specter.Server.Grpc;
using Specter.Server.Services;
using Xunit;

namespace Specter.Server.Tests;

public sealed class SpecterAnalysisServiceTests
{
    private readonly SpecterAnalysisService service = new(new ScriptAnalyzer());

    [Fact]
    public async Task GetRulesListsTheBuiltInRules()
    {
        var rules = (await service.GetRules(new GetRulesRequest(), null!)).Rules;

        Assert.Equal(["AvoidUsingCmdletAliases:SPC1001:Warning", "AvoidTrailingWhitespace:SPC1002:Information"],
            rules.Select(r => $"{r.Name}:{r.Id}:{r.DefaultSeverity}"));
        Assert.Same(SpecterReflection.Descriptor, RuleDescriptor.Descriptor.File);
    }
}
