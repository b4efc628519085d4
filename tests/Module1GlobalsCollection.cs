using Xunit;

/// <summary>
/// Tests that read or write Module1's shared globals (running status, back-off delay) run one at a time.
/// </summary>
[CollectionDefinition("Module1 globals", DisableParallelization = true)]
public class Module1GlobalsCollection
{
}
