/*
 * Called every frame by IdleCoreManager with the current time to run income.
 */
using System;

namespace IdleCore
{
    interface IncomeCalculatorTimeInvoker
    {
        void CalculationChooser(DateTime currentTime);
    }
}
