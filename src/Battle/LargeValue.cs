/*
 * Wraps a double for combat numbers such as health and attack. It converts implicitly from double,
 * so plain numbers can be assigned directly, and explicitly back to double or to a short display
 * string. Every arithmetic, comparison, equality and hashing operator acts on Value alone.
 * Division by a zero divisor yields 0 rather than infinity or NaN.
 */
using System;

namespace ks.Core
{
    /// <summary>大数值: 血量、攻击力等战斗数值</summary>
    [Serializable]
    public struct LargeValue : IComparable<LargeValue>, IEquatable<LargeValue>
    {
        public double Value;

        public LargeValue(double value) { Value = value; }

        public static implicit operator LargeValue(double v) => new LargeValue(v);
        public static explicit operator double(LargeValue v) => v.Value;
        /// <summary>显示用的短文本: 1234 / 1.2K / 3.4M</summary>
        public static explicit operator string(LargeValue v)
        {
            // Uses the absolute value so negatives get the same suffix: -25000 has magnitude 25000
            // ≥ 1e4, becomes -25 under "0.#" and shows as "-25K". From 1e4 upward the value is
            // divided by 1e3, so 12345 shows as "12.3K" while 9999 shows as "9999".
            double a = Math.Abs(v.Value);
            if (a >= 1e9) return (v.Value / 1e9).ToString("0.#") + "B";
            if (a >= 1e6) return (v.Value / 1e6).ToString("0.#") + "M";
            if (a >= 1e4) return (v.Value / 1e3).ToString("0.#") + "K";
            // Below 1e4 the value is rounded to a whole number with Math.Round's default
            // midpoint-to-even rule, so 2.5 shows as "2".
            return Math.Round(v.Value).ToString();
        }

        public static LargeValue operator +(LargeValue a, LargeValue b) => new LargeValue(a.Value + b.Value);
        public static LargeValue operator -(LargeValue a, LargeValue b) => new LargeValue(a.Value - b.Value);
        public static LargeValue operator *(LargeValue a, LargeValue b) => new LargeValue(a.Value * b.Value);
        /// <summary>
        /// A zero divisor gives 0 instead of propagating infinity, e.g. 50 / 0 → 0.
        /// </summary>
        public static LargeValue operator /(LargeValue a, LargeValue b) => new LargeValue(b.Value == 0 ? 0 : a.Value / b.Value);
        public static bool operator <(LargeValue a, LargeValue b) => a.Value < b.Value;
        public static bool operator >(LargeValue a, LargeValue b) => a.Value > b.Value;
        public static bool operator <=(LargeValue a, LargeValue b) => a.Value <= b.Value;
        public static bool operator >=(LargeValue a, LargeValue b) => a.Value >= b.Value;
        public static bool operator ==(LargeValue a, LargeValue b) => a.Value == b.Value;
        public static bool operator !=(LargeValue a, LargeValue b) => a.Value != b.Value;

        public int CompareTo(LargeValue other) => Value.CompareTo(other.Value);
        public bool Equals(LargeValue other) => Value == other.Value;
        public override bool Equals(object obj) => obj is LargeValue v && Equals(v);
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => Value.ToString();
    }
}
