// Stand-in for DevExpress Series: only the members this code calls.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraCharts
{
    /// <summary>
    /// A series keeps its points. Bound to a list (its own DataSource, else the chart's) through
    /// ArgumentDataMember/ValueDataMembers, it builds one point per list item (Tag = the item,
    /// SeriesPointID = its index) when the binding changes or the chart refreshes its data, keeping the relations
    /// between the points of items still in the list; with the list gone
    /// (no data source left) those points go too, as do points added by hand once a list was given (even one gone
    /// again before the points were read).
    /// </summary>
    public class Series : SeriesBase
    {
        object dataSource;
        bool bound;
        SeriesPointCollection points;
        public Series() { points = new SeriesPointCollection(this); }
        public Series(string name, ViewType viewType) : this() { Name = name; ChangeView(viewType); }
        internal Native.Chart Owner { get; set; }
        public object Tag { get; set; }
        public object DataSource { get => dataSource; set { dataSource = value; dirty = true; bound |= value != null; Owner?.Invalidate(); } }
        public SeriesPointCollection Points
        {
            get
            {
                if (dirty) Bind();
                return points;
            }
        }

        void Bind()
        {
            dirty = false;
            object source = DataSource ?? Owner?.DataSource;
            if (source == null || string.IsNullOrEmpty(ArgumentDataMember) || !(ListBindingHelper.GetList(source) is IList list))
            {
                // Points built from a list that is gone go with it; points added by hand stay.
                if (bound) points.Clear();
                bound = false;
                return;
            }
            PropertyDescriptorCollection props = ListBindingHelper.GetListItemProperties(source);
            PropertyDescriptor arg = props.Find(ArgumentDataMember, true);
            PropertyDescriptor[] values = ValueDataMembers.Select(m => props.Find(m, true)).ToArray();
            List<SeriesPoint> old = points.Where(p => p.Tag != null).ToList();
            Dictionary<object, SeriesPoint> built = new Dictionary<object, SeriesPoint>();
            points.Clear();
            bound = true;
            for (int i = 0; i < list.Count; i++)
            {
                object item = list[i];
                points.Add(built[item] = new SeriesPoint(arg?.GetValue(item), values.Select(p => p?.GetValue(item)).ToArray(), i) { Tag = item });
            }
            // The new point of an item takes the relations its old point had to old points of items still in the list.
            foreach (SeriesPoint was in old.Where(p => built.ContainsKey(p.Tag)))
                foreach (Relation relation in was.Relations.Where(r => old.Contains(r.ChildPoint) && built.ContainsKey(r.ChildPoint.Tag)))
                {
                    Relation copy = (Relation)relation.Clone();
                    copy.ChildPoint = built[relation.ChildPoint.Tag];
                    built[was.Tag].Relations.Add(copy);
                }
        }

        public override object Clone()
        {
            Series clone = (Series)base.Clone();
            clone.Owner = null;
            clone.points = new SeriesPointCollection(clone);
            foreach (SeriesPoint point in points) clone.points.Add((SeriesPoint)point.Clone());
            return clone;
        }
    }
}
