using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
namespace BRAVEBEX.Proteus.Configuration
{
	/// <summary>
	/// The place of a property in the property grid (see PropertySorter).
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class PropertyOrderAttribute : Attribute
	{
		public int Order { get; private set; }
		public PropertyOrderAttribute(int pOrder) { Order = pOrder; }
	}

	/// <summary>
	/// Expandable converter that lists the properties by their PropertyOrder, then by name; properties without one come last.
	/// </summary>
	public class PropertySorter : ExpandableObjectConverter
	{
		public override bool GetPropertiesSupported(ITypeDescriptorContext context) { return true; }

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			List<PropertyDescriptor> vList = new List<PropertyDescriptor>();
			foreach (PropertyDescriptor vProp in TypeDescriptor.GetProperties(value, attributes)) vList.Add(vProp);
			vList.Sort((a, b) => Order(a) != Order(b) ? Order(a).CompareTo(Order(b)) : string.CompareOrdinal(a.Name, b.Name));
			return new PropertyDescriptorCollection(vList.ToArray());
		}

		private static int Order(PropertyDescriptor pProp)
		{
			PropertyOrderAttribute vOrder = (PropertyOrderAttribute)pProp.Attributes[typeof(PropertyOrderAttribute)];
			return vOrder == null ? int.MaxValue : vOrder.Order;
		}
	}

	/// <summary>
	/// Shows a list property as its item count.
	/// </summary>
	public class ListCountConverter : CollectionConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is ICollection) return string.Format("Count: {0}", ((ICollection)value).Count);
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	/// <summary>
	/// Offers the items of values as the standard values; while values is empty, the values of the property's enum.
	/// </summary>
	public class StandardValuesConverter : TypeConverter
	{
		protected ArrayList values = new ArrayList();

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			if (values.Count == 0 && context != null && context.PropertyDescriptor != null && context.PropertyDescriptor.PropertyType.IsEnum)
				return new StandardValuesCollection(Enum.GetValues(context.PropertyDescriptor.PropertyType));
			return new StandardValuesCollection(values);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			foreach (object vValue in GetStandardValues(context))
				if (vValue.ToString() == value as string) return vValue;
			return base.ConvertFrom(context, culture, value);
		}
	}
}
