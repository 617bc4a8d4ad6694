/*
 * Pins the hex helpers. ParseHex reads the first three digits, so 7E8 gives 7×256 + 14×16 + 8 =
 * 2024; it gives zero for fewer digits and throws on lowercase. ToHexString pads to three digits.
 */
using System;
using Xunit;

public class HexTests
{
    [Fact]
    public void ParseHexReadsTheFirstThreeDigits()
    {
        Assert.Equal(2024, MainForm.ParseHex("7E8"));
        Assert.Equal(2024, MainForm.ParseHex("7E8F"));
        Assert.Equal(0, MainForm.ParseHex("7E"));
    }

    [Fact]
    public void ParseHexThrowsOnADigitOutsideTheTable()
    {
        // The send checks catch this to refuse what is not uppercase hex.
        Assert.Throws<IndexOutOfRangeException>(() => MainForm.ParseHex("7e8"));
    }

    [Fact]
    public void ToHexStringWritesThreeDigits()
    {
        Assert.Equal("7E8", MainForm.ToHexString(2024));
        Assert.Equal("00A", MainForm.ToHexString(10));
    }
}
