using Xunit;

public class SmokeTests
{
    [Fact]
    public void PropertyObjectBuildsSets()
    {
        Assert.NotNull(new CExchangeEWSPropertyObject().GetEmailPropertyList());
    }
}
