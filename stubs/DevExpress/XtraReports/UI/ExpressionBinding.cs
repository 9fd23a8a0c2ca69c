// Stand-in for DevExpress ExpressionBinding: only the members this code calls.
namespace DevExpress.XtraReports.UI
{
    public class ExpressionBinding
    {
        public ExpressionBinding(string propertyName, string expression) { PropertyName = propertyName; Expression = expression; }
        public ExpressionBinding(string eventName, string propertyName, string expression) : this(propertyName, expression) { EventName = eventName; }
        public string EventName { get; set; } = "BeforePrint";
        public string PropertyName { get; set; }
        public string Expression { get; set; }
    }
}
