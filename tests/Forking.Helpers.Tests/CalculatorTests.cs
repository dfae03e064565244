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

            calculator.RateOne = 60;
            calculator.RateOneChanged = true;
            calculator.Calculate();

            Assert.Equal(40m, Math.Round(calculator.RateTwo, 10));
        }

        [Fact]
        public void OverweightOnOutcomeOneLetsOutcomeTwoBreakEven()
        {
            var calculator = new Calculator
            {
                FixedRateOne = true, OverweightTwo = false, RateOne = 50, CoeffOne = 2, CoeffTwo = 3
            };

            calculator.Calculate();

            // 50 / (3 - 1) = 25; 25 * 3 - 75 = 0.
            Assert.Equal(25m, calculator.RateTwo);
            Assert.Equal(0m, calculator.ProfitTwo);
        }

        [Fact]
        public void OverweightKeepsBreakEvenWhenTotalChangesWithOtherStakeFixed()
        {
            // Outcome one overweight, stake two fixed: 25 * (3 - 1) = 50, total 75.
            var one = new Calculator {FixedRateTwo = true, OverweightTwo = false, RateTwo = 25, CoeffOne = 2, CoeffTwo = 3};
            one.Calculate();
            one.RateTotal = 120;
            one.RateTotalChanged = true;
            one.Calculate();

            // Outcome two still breaks even: 120 / 3 = 40.
            Assert.Equal((80m, 40m, 0m), (one.RateOne, one.RateTwo, one.ProfitTwo));

            // Outcome two overweight, stake one fixed: 50 * (3 - 1) = 100, total 150.
            var two = new Calculator {FixedRateOne = true, OverweightOne = false, RateOne = 50, CoeffOne = 3, CoeffTwo = 2};
            two.Calculate();
            two.RateTotal = 120;
            two.RateTotalChanged = true;
            two.Calculate();

            // Outcome one still breaks even: 120 / 3 = 40.
            Assert.Equal((40m, 80m, 0m), (two.RateOne, two.RateTwo, two.ProfitOne));
        }

        [Fact]
        public void RefreshResetsStakesAndCoefficients()
        {
            var calculator = new Calculator {FixedRateOne = true, RateOne = 50, CoeffOne = 2, CoeffTwo = 2};
            calculator.Calculate();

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
            Assert.Throws<DivideByZeroException>(() => calculator.GetForkPercent());
        }
    }
}
