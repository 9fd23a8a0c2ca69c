// Stand-in for DevExpress FunctionOperatorType: only the members this code calls.
namespace DevExpress.Data.Filtering
{
    public enum FunctionOperatorType { None, Custom, Iif, IsNull, IsNullOrEmpty, Trim, Len, Substring, Upper, Lower, Concat, Contains, StartsWith, EndsWith, ToStr, Now, Today, Abs, Round }
}
