using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SmokeTests
{
    [Fact]
    public void Builds()
    {
        Assert.Equal(7, Hud.ammoCAP);
    }
}
