/*
 * Checks two rules outside any scene: income per second from item levels, rates and the
 * resurrection multiplier, and how CurrencyConvertor shortens amounts and labels them. The
 * assembly attribute turns off parallel runs for every test class here.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RulesTests
{
    [Fact]
    public void GoldPerSecondSumsLevelsTimesRatesTimesMultiplier()
    {
        Engine.Reset();
        GoldPerSec income = new GameObject().AddComponent<GoldPerSec>();
        ItemManager first = new GameObject().AddComponent<ItemManager>();
        ItemManager second = new GameObject().AddComponent<ItemManager>();
        first.count = 2;
        first.rate = 0.5f;
        second.count = 3;
        second.rate = 2f;
        income.items = new[] { first, second };
        // 2 × 0.5 + 3 × 2 = 7; with the multiplier at 1.5, 7 × 1.5 = 10.5.
        Assert.Equal(7f, income.GetGoldPerSecond());

        income.RessurectionMultiplier = 1.5f;
        Assert.Equal(10.5f, income.GetGoldPerSecond());
    }

    [Theory]
    [InlineData(0.1f, false, false, false, "0.1")]
    [InlineData(999.456f, false, false, false, "999.46")]
    [InlineData(1500f, false, false, true, "1.50K Brains")]
    [InlineData(2500000f, true, false, false, "2.50M /sec")]
    [InlineData(3e15f, false, true, false, "3000.00T /tap")]
    public void CurrencyIsShortenedAndLabelled(float value, bool perSecond, bool perTap, bool brains, string expected)
    {
        // Amounts under 1000 keep at most two decimals without trailing zeros. 1500 becomes 1.50K
        // and 2.5e6 becomes 2.50M. 3e15 stays in T as 3000.00T.
        Assert.Equal(expected, CurrencyConvertor.Instance.GetCurrencyIntoString(value, perSecond, perTap, brains));
    }
}
