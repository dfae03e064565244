/*
 * xUnit tests of Calculator's stake splitting. Each test sets coefficients, stakes and flags in
 * the object initializer and then calls Calculate. To react to an edit, a test changes a stake or
 * the total, sets the matching ...Changed flag and calls Calculate again. The tests also cover
 * overweight outcomes, Refresh restoring defaults, and GetForkPercent throwing on a zero
 * coefficient.
 */
using System;
using Forking.Helpers.Services.Forks;
using Xunit;

namespace Forking.Helpers.Tests
{
    public class CalculatorTests
    {
        [Fact]
        public void FixedTotalSplitsEvenlyThenFollowsEditedStake()
        {
            var calculator = new Calculator {FixedRateTotal = true, RateTotal = 100, CoeffOne = 2.1m, CoeffTwo = 2.1m};

            calculator.Calculate();

            // 100 / (0.952 * 2.1) = 50 each; 50 * 2.1 - 100 = 5.
            Assert.Equal(50m, Math.Round(calculator.RateOne, 10));
            Assert.Equal(50m, Math.Round(calculator.RateTwo, 10));
            Assert.Equal(5m, Math.Round(calculator.ProfitOne, 10));
            Assert.Equal(5m, Math.Round(calculator.ProfitTwo, 10));

            // The total stays fixed at 100, so editing stake one to 60 and flagging it leaves 40
            // for stake two.
            calculator.RateOne = 60;
            calculator.RateOneChanged = true;
            calculator.Calculate();

            Assert.Equal(40m, Math.Round(calculator.RateTwo, 10));
        }

        [Fact]
        public void OverweightOnOutcomeOneLetsOutcomeTwoBreakEven()
        {
            // Stake one is fixed at 50, so stake two is chosen to make outcome two break even, not
            // split from a total.
            var calculator = new Calculator
            {
                FixedRateOne = true, OverweightTwo = false, RateOne = 50, CoeffOne = 2, CoeffTwo = 3
            };

            calculator.Calculate();

            // 50 / (3 - 1) = 25; 25 * 3 - 75 = 0.
            Assert.Equal(25m, calculator.RateTwo);
            Assert.Equal(0m, calculator.ProfitTwo);
        }

        /// <summary>
        /// The stake on the other outcome is fixed; after the total changes to 120 the outcome that
        /// is not overweight still breaks even.
        /// </summary>
        [Theory]
        // Outcome one overweight: 25 * (3 - 1) = 50, then 120 / 3 = 40 on outcome two.
        [InlineData(true, 25, 80, 40)]
        // Outcome two overweight: 50 * (3 - 1) = 100, then 120 / 3 = 40 on outcome one.
        [InlineData(false, 50, 40, 80)]
        public void OverweightKeepsBreakEvenWhenTotalChangesWithOtherStakeFixed(bool overweightOne, int fixedRate,
            int rateOne, int rateTwo)
        {
            // The data is mirrored: the overweight outcome always gets odds 2 and the other odds
            // 3, and the fixed stake sits on the non-overweight side (FixedRateTwo when
            // OverweightOne).
            var calculator = new Calculator
            {
                OverweightOne = overweightOne, OverweightTwo = !overweightOne, FixedRateOne = !overweightOne,
                FixedRateTwo = overweightOne, RateOne = fixedRate, RateTwo = fixedRate,
                CoeffOne = overweightOne ? 2 : 3, CoeffTwo = overweightOne ? 3 : 2
            };
            calculator.Calculate();
            // After the total changes to 120 the second Calculate rebalances: 40 at odds 3 returns
            // exactly the 120 staked.
            calculator.RateTotal = 120;
            calculator.RateTotalChanged = true;
            calculator.Calculate();

            Assert.Equal(((decimal) rateOne, (decimal) rateTwo), (calculator.RateOne, calculator.RateTwo));
            // Only the non-overweight side is checked for zero profit.
            Assert.Equal(0m, overweightOne ? calculator.ProfitTwo : calculator.ProfitOne);
        }

        [Fact]
        public void RefreshResetsStakesAndCoefficients()
        {
            var calculator = new Calculator {FixedRateOne = true, RateOne = 50, CoeffOne = 2, CoeffTwo = 2};
            calculator.Calculate();

            // Refresh zeroes the coefficients, stakes and total, clears FixedRateOne and sets
            // FixedRateTotal again.
            calculator.Refresh();

            Assert.Equal((0m, 0m, 0m, 0m, 0m), (calculator.CoeffOne, calculator.CoeffTwo, calculator.RateOne,
                calculator.RateTwo, calculator.RateTotal));
            Assert.False(calculator.FixedRateOne);
            Assert.True(calculator.FixedRateTotal);
        }

        [Fact]
        public void ForkPercentOfZeroCoefficientThrows()
        {
            var calculator = new Calculator {CoeffOne = 0, CoeffTwo = 2};
            // A zero coefficient must surface as DivideByZeroException, the exception decimal
            // division raises, rather than as a special value.
            Assert.Throws<DivideByZeroException>(() => calculator.GetForkPercent());
        }
    }
}
