// Stand-in for DevExpress Dashboard: only the members this code calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DevExpress.DataAccess;

namespace DevExpress.DashboardCommon
{
    // Keeps its XML as it was loaded; only the data source list is written from DataSources.
    public class Dashboard : IDisposable
    {
        XElement xml = new XElement("Dashboard", new XElement("DataSources"));
        readonly Dictionary<IDashboardDataSource, XElement> sourceXml = new Dictionary<IDashboardDataSource, XElement>();
        public Dashboard() { DataSources.Changed += (s, e) => DataSourceCollectionChanged?.Invoke(this, e); }
        public DataSourceCollection DataSources { get; } = new DataSourceCollection();
        public event EventHandler<NotifyingCollectionChangedEventArgs<IDashboardDataSource>> DataSourceCollectionChanged;
        public void SaveToXml(string fileName) { using (var s = File.Create(fileName)) SaveToXml(s); }
        /// <summary>
        /// In this stub, sources added after loading are written with only Name and ComponentName
        /// attributes, and loaded sources are written back unchanged. DevExpress serializes each
        /// source's full current definition.
        /// </summary>
        public void SaveToXml(Stream stream)
        {
            var copy = new XElement(xml);
            copy.Elements("DataSources").Remove();
            copy.AddFirst(new XElement("DataSources", DataSources.Select(d => sourceXml.TryGetValue(d, out var e) ? e
                : new XElement(d.SqlDataProvider != null ? "SqlDataSource" : "ObjectDataSource", new XAttribute("Name", d.Name ?? ""), new XAttribute("ComponentName", d.ComponentName ?? "")))));
            copy.Save(stream);
        }
        public void LoadFromXml(string fileName) { using (var s = File.OpenRead(fileName)) LoadFromXml(s); }
        public void LoadFromXml(Stream stream)
        {
            xml = XElement.Load(stream);
            DataSources.Clear();
            sourceXml.Clear();
            foreach (var e in xml.Element("DataSources")?.Elements() ?? Enumerable.Empty<XElement>())
            {
                IDashboardDataSource d = e.Name == "SqlDataSource" ? (IDashboardDataSource)new DashboardSqlDataSource() : new DashboardObjectDataSource();
                d.Name = (string)e.Attribute("Name") ?? "";
                d.ComponentName = (string)e.Attribute("ComponentName") ?? "";
                sourceXml[d] = e;
                DataSources.Add(d);
            }
        }
        public void Dispose() { }
    }
}
