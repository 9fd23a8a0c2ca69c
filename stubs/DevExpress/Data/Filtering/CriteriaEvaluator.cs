// Stand-in helper (not a DevExpress type): evaluates a criteria tree against one row,
// for grid filters and unbound column expressions.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace DevExpress.Data.Filtering
{
    internal static class CriteriaEvaluator
    {
        public static bool Fit(CriteriaOperator op, Func<string, object> prop) { var v = Eval(op, prop); return v is bool b ? b : v != null && Convert.ToBoolean(v); }

        public static object Eval(CriteriaOperator op, Func<string, object> prop)
        {
            switch (op)
            {
                case null: return null;
                case OperandProperty p: var pv = prop(p.PropertyName); return pv is DBNull ? null : pv;
                case OperandValue v: return v.Value is DBNull ? null : v.Value;
                case GroupOperator g:
                    bool and = g.OperatorType == GroupOperatorType.And;
                    foreach (var o in g.Operands) if (o != null && Fit(o, prop) != and) return !and;
                    return and;
                case UnaryOperator u:
                    object x = Eval(u.Operand, prop);
                    switch (u.OperatorType)
                    {
                        case UnaryOperatorType.IsNull: return x == null;
                        case UnaryOperatorType.Not: return x == null ? (object)null : !Convert.ToBoolean(x);
                        case UnaryOperatorType.Minus: return x == null ? null : x is decimal m ? -m : x is int i ? -i : (object)-Convert.ToDouble(x);
                        // BitwiseNot falls here and returns its operand unchanged, while
                        // DevExpress inverts the bits of an integer operand.
                        default: return x;
                    }
                case InOperator io:
                    object l = Eval(io.LeftOperand, prop);
                    return io.Operands.Any(o => Compare(l, Eval(o, prop)) == 0);
                case BinaryOperator b: return Binary(b.OperatorType, Eval(b.LeftOperand, prop), Eval(b.RightOperand, prop));
                case FunctionOperator f: return Function(f, prop);
            }
            // Any other operator, such as BetweenOperator, evaluates to null in this helper,
            // whereas DevExpress evaluates it.
            return null;
        }

        static bool IsNum(object o) => o is int || o is long || o is double || o is decimal || o is float || o is short || o is byte || o is uint || o is ulong || o is ushort || o is sbyte;

        public static int Compare(object a, object b)
        {
            if (a == null || b == null) return a == null && b == null ? 0 : a == null ? -1 : 1;
            if (IsNum(a) && IsNum(b)) return a is decimal || b is decimal ? Convert.ToDecimal(a).CompareTo(Convert.ToDecimal(b)) : Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
            if (a is string sa) return string.Compare(sa, Convert.ToString(b, CultureInfo.InvariantCulture), StringComparison.CurrentCultureIgnoreCase);
            if (b is string sb) { try { b = Convert.ChangeType(sb, a.GetType(), CultureInfo.InvariantCulture); } catch { return string.Compare(a.ToString(), sb, StringComparison.CurrentCultureIgnoreCase); } }
            if (a.GetType() != b.GetType() && a is IConvertible && b is IConvertible) { try { b = Convert.ChangeType(b, a.GetType(), CultureInfo.InvariantCulture); } catch { } }
            return a is IComparable c ? c.CompareTo(b) : string.CompareOrdinal(a.ToString(), b.ToString());
        }

        static object Binary(BinaryOperatorType t, object a, object b)
        {
            switch (t)
            {
                case BinaryOperatorType.Equal: return a != null && b != null && Compare(a, b) == 0;
                case BinaryOperatorType.NotEqual: return a == null || b == null ? a != b : Compare(a, b) != 0;
                case BinaryOperatorType.Greater: return a != null && b != null && Compare(a, b) > 0;
                case BinaryOperatorType.Less: return a != null && b != null && Compare(a, b) < 0;
                case BinaryOperatorType.GreaterOrEqual: return a != null && b != null && Compare(a, b) >= 0;
                case BinaryOperatorType.LessOrEqual: return a != null && b != null && Compare(a, b) <= 0;
                case BinaryOperatorType.Like: return a != null && b != null && Like(a.ToString(), b.ToString());
            }
            if (a == null || b == null) return null;
            if (t == BinaryOperatorType.Plus && (a is string || b is string)) return a.ToString() + b;
            if (a is DateTime da && b is DateTime db && t == BinaryOperatorType.Minus) return da - db;
            if (a is DateTime d1 && b is TimeSpan ts) return t == BinaryOperatorType.Minus ? d1 - ts : d1 + ts;
            if (a is decimal || b is decimal)
            {
                decimal x = Convert.ToDecimal(a), y = Convert.ToDecimal(b);
                switch (t) { case BinaryOperatorType.Plus: return x + y; case BinaryOperatorType.Minus: return x - y; case BinaryOperatorType.Multiply: return x * y; case BinaryOperatorType.Divide: return x / y; case BinaryOperatorType.Modulo: return x % y; }
            }
            if ((a is int || a is long) && (b is int || b is long) && t != BinaryOperatorType.Divide)
            {
                long x = Convert.ToInt64(a), y = Convert.ToInt64(b);
                switch (t)
                {
                    case BinaryOperatorType.Plus: return x + y; case BinaryOperatorType.Minus: return x - y; case BinaryOperatorType.Multiply: return x * y; case BinaryOperatorType.Modulo: return x % y;
                    case BinaryOperatorType.BitwiseAnd: return x & y; case BinaryOperatorType.BitwiseOr: return x | y; case BinaryOperatorType.BitwiseXor: return x ^ y;
                }
            }
            double p = Convert.ToDouble(a), q = Convert.ToDouble(b);
            switch (t) { case BinaryOperatorType.Plus: return p + q; case BinaryOperatorType.Minus: return p - q; case BinaryOperatorType.Multiply: return p * q; case BinaryOperatorType.Divide: return p / q; case BinaryOperatorType.Modulo: return p % q; }
            return null;
        }

        static bool Like(string s, string pattern)
            => Regex.IsMatch(s, "^" + Regex.Escape(pattern).Replace("%", ".*").Replace("_", ".") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        static object Function(FunctionOperator f, Func<string, object> prop)
        {
            var a = f.Operands.Select(o => Eval(o, prop)).ToArray();
            string S(int i) => i < a.Length ? Convert.ToString(a[i], CultureInfo.CurrentCulture) : null;
            switch (f.OperatorType)
            {
                case FunctionOperatorType.Iif:
                    for (int i = 0; i + 1 < a.Length; i += 2) if (a[i] is bool c && c) return a[i + 1];
                    return a.Length % 2 == 1 ? a[a.Length - 1] : null;
                case FunctionOperatorType.IsNull: return a.Length > 1 ? a[0] ?? a[1] : a[0] == null;
                case FunctionOperatorType.IsNullOrEmpty: return string.IsNullOrEmpty(S(0));
                case FunctionOperatorType.Trim: return S(0)?.Trim();
                case FunctionOperatorType.Len: return S(0)?.Length;
                case FunctionOperatorType.Upper: return S(0)?.ToUpper();
                case FunctionOperatorType.Lower: return S(0)?.ToLower();
                case FunctionOperatorType.ToStr: return S(0);
                case FunctionOperatorType.Concat: return string.Concat(a);
                case FunctionOperatorType.Substring:
                    if (S(0) == null) return null;
                    int st = Convert.ToInt32(a[1]); return a.Length > 2 ? S(0).Substring(st, Convert.ToInt32(a[2])) : S(0).Substring(st);
                case FunctionOperatorType.Contains: return S(0) != null && S(0).IndexOf(S(1) ?? "", StringComparison.CurrentCultureIgnoreCase) >= 0;
                case FunctionOperatorType.StartsWith: return S(0) != null && S(0).StartsWith(S(1) ?? "", StringComparison.CurrentCultureIgnoreCase);
                case FunctionOperatorType.EndsWith: return S(0) != null && S(0).EndsWith(S(1) ?? "", StringComparison.CurrentCultureIgnoreCase);
                case FunctionOperatorType.Now: return DateTime.Now;
                case FunctionOperatorType.Today: return DateTime.Today;
                case FunctionOperatorType.Abs: return a[0] == null ? null : a[0] is decimal m ? Math.Abs(m) : (object)Math.Abs(Convert.ToDouble(a[0]));
                case FunctionOperatorType.Round: return a[0] == null ? null : (object)Math.Round(Convert.ToDouble(a[0]), a.Length > 1 ? Convert.ToInt32(a[1]) : 0);
            }
            // Function types not listed above give null here. DevExpress evaluates many others,
            // such as GetYear, Sqrt and Replace.
            return null;
        }
    }
}
