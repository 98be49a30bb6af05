/*
 * Wraps a double as money: arithmetic and equality work on the raw value, and ValueAsString turns
 * it into a number and a suffix by choosing the MoneyInfoDB entry with the largest exponent the
 * value reaches.
 */
using System;
using System.Globalization;

namespace IdleCore
{
    /// <summary>
    /// An amount of money; written in the short scale with the suffixes of MoneyInfoDB
    /// </summary>
    public struct Cash
    {
        public Cash(double value)
        {
            Value = value;
        }

        public double Value { get; }

        /// <summary>
        /// Lets any double stand where Cash is expected; the (Cash) casts elsewhere go through
        /// here.
        /// </summary>
        public static implicit operator Cash(double value) => new Cash(value);

        public static Cash operator +(Cash a, Cash b) => new Cash(a.Value + b.Value);
        public static Cash operator -(Cash a, Cash b) => new Cash(a.Value - b.Value);
        public static Cash operator *(Cash a, double b) => new Cash(a.Value * b);
        /// <summary>
        /// Exact double comparison: amounts that differ only by rounding are unequal.
        /// </summary>
        public static bool operator ==(Cash a, Cash b) => a.Value == b.Value;
        public static bool operator !=(Cash a, Cash b) => a.Value != b.Value;

        public override bool Equals(object obj) => obj is Cash other && other.Value == Value;
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Inclusive: an amount equal to the balance counts as affordable.
        /// </summary>
        public bool HasAmmount(Cash amount)
        {
            return Value >= amount.Value;
        }

        /// <summary>
        /// The value scaled to the largest suffix whose exponent it reaches, with two decimals at most: 1234567 → "1.23" "M", 2.5 → "2.5" ""
        /// </summary>
        public ValueAsString ValueAsString()
        {
            MoneyInfo info = null;
            // Digit count minus one, e.g. 1234567 gives 6; the 1e-9 nudge keeps exact powers such
            // as 1000 at 3 if Log10 lands just under; values below 1 use 0.
            int exponent = Value >= 1 ? (int)Math.Floor(Math.Log10(Value) + 1e-9) : 0;
            foreach (var moneyInfo in DBs.MoneyInfoDB.MoneyInfos)
            {
                // Keeps the largest qualifying exponent whatever the table's order; on a tie the
                // first entry wins.
                if (moneyInfo.Exponent <= exponent && (info == null || moneyInfo.Exponent > info.Exponent))
                    info = moneyInfo;
            }

            if (info == null)
                return new ValueAsString((Math.Floor(Value * 100) / 100).ToString("0.##", CultureInfo.InvariantCulture), string.Empty);

            // Truncates rather than rounds: 1239999 with exponent 6 gives 1.239999, times 100
            // floored to 123, so "1.23".
            double scaled = Math.Floor(Value / Math.Pow(10, info.Exponent) * 100) / 100;
            return new ValueAsString(scaled.ToString("0.##", CultureInfo.InvariantCulture), info.ShortName);
        }
    }

    public struct ValueAsString
    {
        public string value;
        public string suffix;

        public ValueAsString(string value, string suffix)
        {
            this.value = value;
            this.suffix = suffix;
        }
    }
}
