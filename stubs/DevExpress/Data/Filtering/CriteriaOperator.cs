// Stand-in for DevExpress CriteriaOperator: only the members this code calls.
// Parses the grid filter syntax into the operator tree and prints it back as filter text
// (ToString) or as DataView.RowFilter text (CriteriaToWhereClauseHelper.GetDataSetWhere).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace DevExpress.Data.Filtering
{
    public abstract class CriteriaOperator
    {
        internal abstract void Write(StringBuilder sb, bool dataSet);
        internal string ToText(bool dataSet) { var sb = new StringBuilder(); Write(sb, dataSet); return sb.ToString(); }
        public override string ToString() => ToText(false);
        public static string ToString(CriteriaOperator op) => op?.ToString() ?? "";
        public static CriteriaOperator Parse(string criteria, params object[] parameters)
            => string.IsNullOrWhiteSpace(criteria) ? null : new Parser(criteria, parameters).ParseAll();
        public static CriteriaOperator And(params CriteriaOperator[] operands) => GroupOperator.Combine(GroupOperatorType.And, operands);
        public static CriteriaOperator Or(params CriteriaOperator[] operands) => GroupOperator.Combine(GroupOperatorType.Or, operands);

        // Compound nodes standing as an operand get brackets.
        internal static void WriteOperand(StringBuilder sb, CriteriaOperator op, bool dataSet)
        {
            bool wrap = op is GroupOperator || op is BinaryOperator || (op is UnaryOperator u && u.OperatorType != UnaryOperatorType.Minus);
            if (wrap) sb.Append('(');
            if (op == null) sb.Append(dataSet ? "NULL" : "null"); else op.Write(sb, dataSet);
            if (wrap) sb.Append(')');
        }

        internal static string ValueText(object v, bool dataSet)
        {
            var ci = CultureInfo.InvariantCulture;
            switch (v)
            {
                case null: case DBNull _: return dataSet ? "NULL" : "null";
                case string s: return "'" + s.Replace("'", "''") + "'";
                case char c: return "'" + (c == '\'' ? "''" : c.ToString()) + "'";
                case bool b: return dataSet ? (b ? "true" : "false") : (b ? "True" : "False");
                case DateTime d:
                    if (dataSet) return "#" + d.ToString("MM/dd/yyyy HH:mm:ss", ci) + "#";
                    return "#" + d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", ci) + "#";
                case decimal m: return m.ToString(ci) + (dataSet ? "" : "m");
                case double db: return db.ToString("R", ci);
                case float f: return f.ToString("R", ci) + (dataSet ? "" : "f");
                case long l: return l.ToString(ci) + (dataSet ? "" : "L");
                case Guid g: return dataSet ? "'" + g + "'" : "{" + g + "}";
                case Enum e: return Convert.ToInt64(e).ToString(ci);
                case IFormattable n: return n.ToString(null, ci);
                default: return "'" + v.ToString().Replace("'", "''") + "'";
            }
        }

        class Parser
        {
            readonly string s; readonly object[] pars; int pos, parIndex;
            public Parser(string text, object[] parameters) { s = text; pars = parameters ?? new object[0]; }

            public CriteriaOperator ParseAll()
            {
                var r = ParseOr(); Skip();
                // Syntax errors come out as FormatException in this stub, where the DevExpress
                // parser throws CriteriaParserException.
                if (pos < s.Length) throw new FormatException("Unexpected '" + s.Substring(pos) + "' in criteria: " + s);
                return r;
            }
            void Skip() { while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++; }
            bool Sym(string t)
            {
                Skip();
                if (string.CompareOrdinal(s, pos, t, 0, t.Length) != 0) return false;
                pos += t.Length; return true;
            }
            bool Word(string w)
            {
                Skip();
                if (pos + w.Length > s.Length || string.Compare(s, pos, w, 0, w.Length, StringComparison.OrdinalIgnoreCase) != 0) return false;
                if (pos + w.Length < s.Length && (char.IsLetterOrDigit(s[pos + w.Length]) || s[pos + w.Length] == '_')) return false;
                pos += w.Length; return true;
            }
            void Expect(string t) { if (!Sym(t)) throw new FormatException("'" + t + "' expected at " + pos + " in criteria: " + s); }

            CriteriaOperator ParseOr()
            {
                var l = ParseAnd();
                while (Word("Or") || Sym("||")) l = GroupOperator.Combine(GroupOperatorType.Or, l, ParseAnd());
                return l;
            }
            CriteriaOperator ParseAnd()
            {
                var l = ParseNot();
                while (Word("And") || Sym("&&")) l = GroupOperator.Combine(GroupOperatorType.And, l, ParseNot());
                return l;
            }
            CriteriaOperator ParseNot()
            {
                if (Word("Not") || (Peek('!') && !PeekAt(1, '=') && Sym("!"))) return new UnaryOperator(UnaryOperatorType.Not, ParseNot());
                return ParseCompare();
            }
            bool Peek(char c) { Skip(); return pos < s.Length && s[pos] == c; }
            bool PeekAt(int off, char c) => pos + off < s.Length && s[pos + off] == c;

            CriteriaOperator ParseCompare()
            {
                var l = ParseAdd();
                if (Word("Is")) { bool not = Word("Not"); if (!Word("Null")) throw new FormatException("Null expected in criteria: " + s); CriteriaOperator r = new UnaryOperator(UnaryOperatorType.IsNull, l); return not ? new UnaryOperator(UnaryOperatorType.Not, r) : r; }
                int save = pos;
                bool negate = Word("Not");
                if (Word("In"))
                {
                    var inOp = new InOperator(l);
                    Expect("(");
                    if (!Sym(")")) { do inOp.Operands.Add(ParseAdd()); while (Sym(",")); Expect(")"); }
                    return negate ? (CriteriaOperator)new UnaryOperator(UnaryOperatorType.Not, inOp) : inOp;
                }
                if (Word("Between"))
                {
                    Expect("("); var a = ParseAdd(); Expect(","); var b = ParseAdd(); Expect(")");
                    // Between becomes an And group of >= and <= here, while the DevExpress parser
                    // builds a BetweenOperator, so code looking for a BetweenOperator never finds
                    // one.
                    CriteriaOperator r = new GroupOperator(GroupOperatorType.And, new BinaryOperator(l, a, BinaryOperatorType.GreaterOrEqual), new BinaryOperator(l, b, BinaryOperatorType.LessOrEqual));
                    return negate ? new UnaryOperator(UnaryOperatorType.Not, r) : r;
                }
                if (Word("Like")) { CriteriaOperator r = new BinaryOperator(l, ParseAdd(), BinaryOperatorType.Like); return negate ? new UnaryOperator(UnaryOperatorType.Not, r) : r; }
                pos = save;
                BinaryOperatorType t;
                if (Sym("==") || Sym("=")) t = BinaryOperatorType.Equal;
                else if (Sym("<>") || Sym("!=")) t = BinaryOperatorType.NotEqual;
                else if (Sym("<=")) t = BinaryOperatorType.LessOrEqual;
                else if (Sym(">=")) t = BinaryOperatorType.GreaterOrEqual;
                else if (Sym("<")) t = BinaryOperatorType.Less;
                else if (Sym(">")) t = BinaryOperatorType.Greater;
                else return l;
                return new BinaryOperator(l, ParseAdd(), t);
            }
            CriteriaOperator ParseAdd()
            {
                var l = ParseMul();
                while (true)
                {
                    if (Sym("+")) l = new BinaryOperator(l, ParseMul(), BinaryOperatorType.Plus);
                    else if (Sym("-")) l = new BinaryOperator(l, ParseMul(), BinaryOperatorType.Minus);
                    else return l;
                }
            }
            CriteriaOperator ParseMul()
            {
                var l = ParseUnary();
                while (true)
                {
                    if (Sym("*")) l = new BinaryOperator(l, ParseUnary(), BinaryOperatorType.Multiply);
                    else if (Sym("/")) l = new BinaryOperator(l, ParseUnary(), BinaryOperatorType.Divide);
                    else if (Sym("%")) l = new BinaryOperator(l, ParseUnary(), BinaryOperatorType.Modulo);
                    else return l;
                }
            }
            CriteriaOperator ParseUnary()
            {
                Skip();
                if (pos < s.Length && s[pos] == '-' && !(pos + 1 < s.Length && char.IsDigit(s[pos + 1]))) { pos++; return new UnaryOperator(UnaryOperatorType.Minus, ParseUnary()); }
                return ParsePrimary();
            }
            CriteriaOperator ParsePrimary()
            {
                Skip();
                if (pos >= s.Length) throw new FormatException("Unexpected end of criteria: " + s);
                char c = s[pos];
                if (c == '(') { pos++; var r = ParseOr(); Expect(")"); return r; }
                if (c == '[')
                {
                    var sb = new StringBuilder(); pos++;
                    while (pos < s.Length && s[pos] != ']') { if (s[pos] == '\\' && pos + 1 < s.Length) pos++; sb.Append(s[pos++]); }
                    Expect("]");
                    return new OperandProperty(sb.ToString());
                }
                if (c == '\'')
                {
                    var sb = new StringBuilder(); pos++;
                    while (true)
                    {
                        if (pos >= s.Length) throw new FormatException("Unterminated string in criteria: " + s);
                        if (s[pos] == '\'') { if (PeekAt(1, '\'')) { sb.Append('\''); pos += 2; continue; } pos++; break; }
                        sb.Append(s[pos++]);
                    }
                    if (pos < s.Length && s[pos] == 'c' && sb.Length == 1) { pos++; return new ConstantValue(sb[0]); }
                    return new ConstantValue(sb.ToString());
                }
                if (c == '#')
                {
                    int end = s.IndexOf('#', pos + 1);
                    if (end < 0) throw new FormatException("Unterminated date in criteria: " + s);
                    var txt = s.Substring(pos + 1, end - pos - 1); pos = end + 1;
                    return new ConstantValue(DateTime.Parse(txt, CultureInfo.InvariantCulture));
                }
                if (c == '?') { pos++; return new OperandValue(parIndex < pars.Length ? pars[parIndex++] : null); }
                if (c == '{')
                {
                    int end = s.IndexOf('}', pos); var g = new Guid(s.Substring(pos + 1, end - pos - 1)); pos = end + 1;
                    return new ConstantValue(g);
                }
                if (char.IsDigit(c) || c == '-' || c == '.') return new ConstantValue(ParseNumber());
                if (char.IsLetter(c) || c == '_')
                {
                    int st = pos;
                    while (pos < s.Length && (char.IsLetterOrDigit(s[pos]) || s[pos] == '_' || s[pos] == '.' || s[pos] == '^')) pos++;
                    string id = s.Substring(st, pos - st);
                    if (id.Equals("True", StringComparison.OrdinalIgnoreCase)) return new ConstantValue(true);
                    if (id.Equals("False", StringComparison.OrdinalIgnoreCase)) return new ConstantValue(false);
                    if (id.Equals("Null", StringComparison.OrdinalIgnoreCase)) return new ConstantValue(null);
                    if (Peek('('))
                    {
                        pos++;
                        var args = new List<CriteriaOperator>();
                        if (!Sym(")")) { do args.Add(ParseOr()); while (Sym(",")); Expect(")"); }
                        if (id.Equals("Like", StringComparison.OrdinalIgnoreCase) && args.Count == 2) return new BinaryOperator(args[0], args[1], BinaryOperatorType.Like);
                        if (id.Equals("IsNull", StringComparison.OrdinalIgnoreCase) && args.Count == 1) return new UnaryOperator(UnaryOperatorType.IsNull, args[0]);
                        if (Enum.TryParse(id, true, out FunctionOperatorType ft) && ft != FunctionOperatorType.Custom && ft != FunctionOperatorType.None) return new FunctionOperator(ft, args.ToArray());
                        args.Insert(0, new ConstantValue(id));
                        return new FunctionOperator(FunctionOperatorType.Custom, args.ToArray());
                    }
                    return new OperandProperty(id);
                }
                throw new FormatException("Unexpected '" + c + "' in criteria: " + s);
            }
            object ParseNumber()
            {
                int st = pos;
                if (s[pos] == '-') pos++;
                while (pos < s.Length && (char.IsDigit(s[pos]) || s[pos] == '.' || ((s[pos] == 'e' || s[pos] == 'E') && pos + 1 < s.Length && (char.IsDigit(s[pos + 1]) || s[pos + 1] == '-' || s[pos + 1] == '+')))) { if (s[pos] == 'e' || s[pos] == 'E') pos++; pos++; }
                string n = s.Substring(st, pos - st);
                var ci = CultureInfo.InvariantCulture;
                char suf = pos < s.Length ? char.ToLowerInvariant(s[pos]) : ' ';
                switch (suf)
                {
                    case 'm': pos++; return decimal.Parse(n, NumberStyles.Float, ci);
                    case 'f': pos++; return float.Parse(n, NumberStyles.Float, ci);
                    case 'd': pos++; return double.Parse(n, NumberStyles.Float, ci);
                    case 'l': pos++; return long.Parse(n, ci);
                }
                if (n.IndexOfAny(new[] { '.', 'e', 'E' }) >= 0) return double.Parse(n, NumberStyles.Float, ci);
                if (int.TryParse(n, NumberStyles.Integer, ci, out int i)) return i;
                return long.Parse(n, ci);
            }
        }
    }
}
