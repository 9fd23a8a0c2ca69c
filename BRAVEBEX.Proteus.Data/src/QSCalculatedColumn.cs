/*
 * Holds a field name paired with an expression string, both set at construction and changeable
 * through their properties.
 */
namespace BRAVEBEX.Proteus.Data.Data
{
    public class QSCalculatedColumn
    {
        string gFieldName;

        public string FieldName
        {
            get { return gFieldName; }
            set { gFieldName = value; }
        }

        string gExpression;

        public string Expression
        {
            get { return gExpression; }
            set { gExpression = value; }
        }

        public QSCalculatedColumn(string pFieldName, string pExpression)
        {
            gFieldName = pFieldName;
            gExpression = pExpression;
        }
    }
}
