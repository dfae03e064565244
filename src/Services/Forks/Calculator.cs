/*
 * Computes the stakes on two outcomes and the net profit of each from two decimal coefficients. A
 * caller sets the coefficients, the stakes, the fixed-stake and overweight flags, and the Changed
 * flag for whichever stake it edited, then calls Calculate. Calculate chooses a recalculation from
 * those flags and from differences against the previous call's snapshot, then fills in the open
 * stakes and computes both profits. SaveData records that snapshot last. Refresh returns the
 * object to a starting state.
 */
namespace Forking.Helpers.Services.Forks
{
    public class Calculator
    {
        /// <summary>
        ///     Коэффициент на исход 1
        /// </summary>
        public decimal CoeffOne { get; set; }

        /// <summary>
        ///     Коэффициент на исход 2
        /// </summary>
        public decimal CoeffTwo { get; set; }

        /// <summary>
        ///     Коэффициент на исход 1 (предыдущее значение)
        /// </summary>
        public decimal CoeffOneOld { get; set; }

        /// <summary>
        ///     Коэффициент на исход 2 (предыдущее значение)
        /// </summary>
        public decimal CoeffTwoOld { get; set; }

        /// <summary>
        ///     Коэффициент на исход 1 отличается от предыдущего
        /// </summary>
        private bool CoeffOneChanged => CoeffOne != CoeffOneOld;

        /// <summary>
        ///     Коэффициент на исход 2 отличается от предыдущего
        /// </summary>
        private bool CoeffTwoChanged => CoeffTwo != CoeffTwoOld;

        /// <summary>
        ///     Любой из коэффициентов отличается от предыдущего
        /// </summary>
        private bool CoeffsChanged => CoeffOneChanged || CoeffTwoChanged;

        /// <summary>
        ///     Ставка на исход 1
        /// </summary>
        public decimal RateOne { get; set; }

        /// <summary>
        ///     Ставка на исход 2
        /// </summary>
        public decimal RateTwo { get; set; }

        /// <summary>
        ///     Общая ставка
        /// </summary>
        public decimal RateTotal { get; set; }

        /// <summary>
        ///     Ставка на исход 1 (предыдущее значение)
        /// </summary>
        public decimal RateOneOld { get; set; }

        /// <summary>
        ///     Ставка на исход 2 (предыдущее значение)
        /// </summary>
        public decimal RateTwoOld { get; set; }

        /// <summary>
        ///     Общая ставка (предыдущее значение)
        /// </summary>
        public decimal RateTotalOld { get; set; }

        /// <summary>
        ///     Ставка на исход 1 была изменена
        /// </summary>
        public bool RateOneChanged { get; set; }

        /// <summary>
        ///     Ставка на исход 2 была изменена
        /// </summary>
        public bool RateTwoChanged { get; set; }

        /// <summary>
        ///     Общая ставка была изменена
        /// </summary>
        public bool RateTotalChanged { get; set; }

        /// <summary>
        ///     Флаг перебора исхода 1 (предыдущее значение)
        /// </summary>
        public bool OverweightOneOld { get; set; }

        /// <summary>
        ///     Флаг перебора исхода 2 (предыдущее значение)
        /// </summary>
        public bool OverweightTwoOld { get; set; }

        /// <summary>
        ///     Перебор отсутствует
        /// </summary>
        private bool NoOverweight => OverweightOne && OverweightTwo || !OverweightOne && !OverweightTwo;

        /// <summary>
        ///     Перебор был изменен
        /// </summary>
        private bool OverweightChanged => OverweightOne != OverweightOneOld || OverweightTwo != OverweightTwoOld;

        /// <summary>
        ///     Фиксация ставки на Исход 1
        /// </summary>
        public bool FixedRateOne { get; set; }

        /// <summary>
        ///     Фиксация ставки на Исход 2
        /// </summary>
        public bool FixedRateTwo { get; set; }

        /// <summary>
        ///     Фиксация общей ставки
        /// </summary>
        public bool FixedRateTotal { get; set; }

        /// <summary>
        ///     Фиксация ставки на Исход 1 (предыдущее значение)
        /// </summary>
        public bool FixedRateOneOld { get; set; }

        /// <summary>
        ///     Фиксация ставки на Исход 2 (предыдущее значение)
        /// </summary>
        public bool FixedRateTwoOld { get; set; }

        /// <summary>
        ///     Фиксация общей ставки (предыдущее значение)
        /// </summary>
        public bool FixedRateTotalOld { get; set; }

        /// <summary>
        ///     Профит на Исход 1
        /// </summary>
        public decimal ProfitOne { get; set; }

        /// <summary>
        ///     Профит на Исход 2
        /// </summary>
        public decimal ProfitTwo { get; set; }


        /// <summary>
        /// Calculate, SaveData and Refresh never clear RateOneChanged, RateTwoChanged or
        /// RateTotalChanged, so the caller must reset them between calls. Coefficient and
        /// overweight changes are instead detected against the snapshot from the previous call.
        /// </summary>
        public void Calculate()
        {
            // This runs before any branch, so a zero coefficient, as Refresh leaves, throws
            // DivideByZeroException even on paths that never use fork.
            var fork = GetForkPercent();
            // Holds when both overweight flags are equal. Here FixedRateTotal takes precedence
            // over FixedRateOne, which takes precedence over FixedRateTwo. With none of them set,
            // only the profits are recomputed.
            if (NoOverweight)
            {
                if (FixedRateTotal)
                {
                    if (RateTotalChanged || OverweightChanged || CoeffsChanged)
                    {
                        // Each stake is proportional to 1/coefficient, so both outcomes pay
                        // RateTotal/fork. Example: coefficients 2 and 2.5 give fork 0.9, and a
                        // total of 900 yields 500 and 400, each paying 1000.
                        RateOne = RateTotal / (fork * CoeffOne);
                        RateTwo = RateTotal / (fork * CoeffTwo);
                    }
                    else if (RateOneChanged)
                    {
                        // The total stays fixed and the other stake takes the remainder, without
                        // rebalancing the payouts.
                        RateTwo = RateTotal - RateOne;
                    }
                    else if (RateTwoChanged)
                    {
                        RateOne = RateTotal - RateTwo;
                    }
                    else
                    {
                        RateTotal = RateOne + RateTwo;
                    }
                }
                else if (FixedRateOne)
                {
                    if (RateTotalChanged || OverweightChanged || CoeffsChanged)
                    {
                        // An edited total keeps RateOne and gives RateTwo the remainder. A
                        // coefficient or overweight change instead rebalances RateTwo from
                        // RateOne.
                        if (RateTotalChanged)
                        {
                            RateTwo = RateTotal - RateOne;
                        }
                        else
                        {
                            // This equalizes the payouts. Example: RateOne 100 at 2.5 against 2.0
                            // gives RateTwo 125 and a total of 225, and both outcomes pay 250.
                            RateTwo = RateOne * CoeffOne / CoeffTwo;
                            RateTotal = RateOne + RateTwo;
                        }
                    }
                    else if (RateOneChanged)
                    {
                        RateTwo = RateOne * CoeffOne / CoeffTwo;
                        RateTotal = RateOne + RateTwo;
                    }
                    else if (RateTwoChanged)
                    {
                        // Only the total follows an edit to the unfixed stake. If no flag is set,
                        // this block changes nothing.
                        RateTotal = RateOne + RateTwo;
                    }
                }
                else if (FixedRateTwo)
                {
                    // Mirrors the FixedRateOne block with the two outcomes swapped.
                    if (RateTotalChanged || OverweightChanged || CoeffsChanged)
                    {
                        if (RateTotalChanged)
                        {
                            RateOne = RateTotal - RateTwo;
                        }
                        else
                        {
                            RateOne = RateTwo * CoeffTwo / CoeffOne;
                            RateTotal = RateOne + RateTwo;
                        }
                    }
                    else if (RateTwoChanged)
                    {
                        RateOne = RateTwo * CoeffTwo / CoeffOne;
                        RateTotal = RateOne + RateTwo;
                    }
                    else if (RateOneChanged)
                    {
                        RateTotal = RateOne + RateTwo;
                    }
                }
            }
            else if (OverweightOne && !OverweightTwo)
            {
                // With only OverweightOne set, each recompute path makes outcome two return
                // exactly the stakes laid out, so ProfitTwo is zero. FixedRateTotal is not checked
                // here; without a fixed stake, the total is the anchor.
                if (FixedRateOne)
                {
                    if (RateOneChanged || OverweightChanged || CoeffsChanged)
                    {
                        // Solves RateTwo*CoeffTwo = RateOne + RateTwo. Example: RateOne 100 and
                        // CoeffTwo 3 give RateTwo 50 and a total of 150. A CoeffTwo of 1 divides
                        // by zero and throws.
                        RateTwo = RateOne / (CoeffTwo - 1m);
                        RateTotal = RateOne + RateTwo;
                    }
                    else if (RateTotalChanged)
                    {
                        // The total is split so that RateTwo*CoeffTwo equals it, and RateOne takes
                        // the remainder.
                        RateTwo = RateTotal / CoeffTwo;
                        RateOne = RateTotal - RateTwo;
                    }
                    else
                    {
                        RateTotal = RateOne + RateTwo;
                    }
                }
                else if (FixedRateTwo)
                {
                    if (RateTwoChanged || OverweightChanged || CoeffsChanged)
                    {
                        // Solves the same zero-profit condition for RateOne: RateTwo 50 at
                        // CoeffTwo 3 gives RateOne 100.
                        RateOne = RateTwo * (CoeffTwo - 1m);
                        RateTotal = RateOne + RateTwo;
                    }
                    else if (RateTotalChanged)
                    {
                        RateTwo = RateTotal / CoeffTwo;
                        RateOne = RateTotal - RateTwo;
                    }
                    else
                    {
                        RateTotal = RateOne + RateTwo;
                    }
                }
                else if (RateTotalChanged || OverweightChanged || CoeffsChanged)
                {
                    RateTwo = RateTotal / CoeffTwo;
                    RateOne = RateTotal - RateTwo;
                }
                else if (RateOneChanged)
                {
                    // An edited stake keeps the total, and the other stake takes the remainder
                    // without re-solving for zero ProfitTwo.
                    RateTwo = RateTotal - RateOne;
                }
                else if (RateTwoChanged)
                {
                    RateOne = RateTotal - RateTwo;
                }
            }
            else if (OverweightTwo && !OverweightOne)
            {
                // With only OverweightTwo set, this mirrors the branch above: outcome one returns
                // exactly the stakes, and ProfitOne is zero.
                if (FixedRateOne)
                {
                    if (RateOneChanged || OverweightChanged || CoeffsChanged)
                    {
                        // Solves RateOne*CoeffOne = RateOne + RateTwo. Example: RateOne 100 at
                        // CoeffOne 1.5 gives RateTwo 50 and a total of 150.
                        RateTwo = RateOne * (CoeffOne - 1m);
                        RateTotal = RateOne + RateTwo;
                    }
                    else if (RateTotalChanged)
                    {
                        RateOne = RateTotal / CoeffOne;
                        RateTwo = RateTotal - RateOne;
                    }
                    else
                    {
                        RateTotal = RateOne + RateTwo;
                    }
                }
                else if (FixedRateTwo)
                {
                    if (RateTwoChanged || OverweightChanged || CoeffsChanged)
                    {
                        // A CoeffOne of 1 divides by zero and throws.
                        RateOne = RateTwo / (CoeffOne - 1m);
                        RateTotal = RateOne + RateTwo;
                    }
                    else if (RateTotalChanged)
                    {
                        RateOne = RateTotal / CoeffOne;
                        RateTwo = RateTotal - RateOne;
                    }
                    else
                    {
                        RateTotal = RateOne + RateTwo;
                    }
                }
                else if (RateTotalChanged || OverweightChanged || CoeffsChanged)
                {
                    RateOne = RateTotal / CoeffOne;
                    RateTwo = RateTotal - RateOne;
                }
                else if (RateOneChanged)
                {
                    RateTwo = RateTotal - RateOne;
                }
                else if (RateTwoChanged)
                {
                    RateOne = RateTotal - RateTwo;
                }
            }

            // Each profit is the winning outcome's payout minus both stakes. It uses the sum of
            // the stakes, not RateTotal, and is recomputed on every call.
            ProfitOne = RateOne * CoeffOne - (RateOne + RateTwo);
            ProfitTwo = RateTwo * CoeffTwo - (RateOne + RateTwo);

            // The snapshot is taken last, so the next call's CoeffsChanged and OverweightChanged
            // compare against this call's final values.
            SaveData();
        }

        /// <summary>
        ///     Перебор на 1ый исход
        /// </summary>
        public bool OverweightOne { get; set; } = true;

        /// <summary>
        ///     Перебор на 2ой исход
        /// </summary>
        public bool OverweightTwo { get; set; } = true;

        /// <summary>
        ///     Процецент форка (сюрбета)
        /// </summary>
        /// <returns></returns>
        public decimal GetForkPercent()
        {
            // Below 1 the coefficients leave a surplus, since equal payouts equal total/fork. For
            // example, 2 and 2.5 give 0.9.
            return 1m / CoeffOne + 1m / CoeffTwo;
        }

        /// <summary>
        ///     Копирование значений для будущего сравнения
        /// </summary>
        private void SaveData()
        {
            // The Rate*Changed flags and the profits are not part of the snapshot.
            CoeffOneOld = CoeffOne;
            CoeffTwoOld = CoeffTwo;
            RateOneOld = RateOne;
            RateTwoOld = RateTwo;
            RateTotalOld = RateTotal;
            OverweightOneOld = OverweightOne;
            OverweightTwoOld = OverweightTwo;
            FixedRateOneOld = FixedRateOne;
            FixedRateTwoOld = FixedRateTwo;
            FixedRateTotalOld = FixedRateTotal;
        }

        /// <summary>
        ///     Сброс значений
        /// </summary>
        public void Refresh()
        {
            CoeffOne = 0m;
            CoeffTwo = 0m;
            RateOne = 0m;
            RateTwo = 0m;
            RateTotal = 0m;
            ProfitOne = 0m;
            ProfitTwo = 0m;
            // Setting the old overweight flags to false while the current ones are true makes
            // OverweightChanged true on the next Calculate. That call therefore recomputes both
            // stakes from the total.
            OverweightOneOld = false;
            OverweightTwoOld = false;
            OverweightOne = true;
            OverweightTwo = true;
            FixedRateOneOld = false;
            FixedRateTwoOld = false;
            FixedRateOne = false;
            FixedRateTwo = false;
            FixedRateTotalOld = false;
            // The total is fixed by default. The old coefficient and stake snapshots and the
            // Rate*Changed flags keep their values.
            FixedRateTotal = true;
        }

        public Calculator Copy()
        {
            // Every member is a decimal or a bool, so this shallow clone is fully independent of
            // the original, snapshots included.
            return (Calculator) MemberwiseClone();
        }
    }
}
