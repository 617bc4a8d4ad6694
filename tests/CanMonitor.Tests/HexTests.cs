using Xunit;

public class HexTests
{
    [Fact]
    public void ParseHexAndToHexStringFollowTheSevenEEightExample()
    {
        Assert.Equal(2024, MainForm.ParseHex("7E8"));
        Assert.Equal("7E8", MainForm.ToHexString(2024));
    }
}
