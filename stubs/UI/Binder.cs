// Stand-in for the host platform (not part of the scheduling module): reads and writes bound property paths.
using System;
using System.Globalization;
using System.Reflection;

namespace Welririx.UI.Web.Controls
{
	/// <summary>Property paths such as "PoolType.Code" on the module's objects.</summary>
	public static class BindPath
	{
		public static object GetValue(object obj, string path)
		{
			if (string.IsNullOrEmpty(path)) return null;
			foreach (string part in path.Split('.'))
			{
				if (obj == null) return null;
				PropertyInfo property = FindProperty(obj.GetType(), part);
				if (property == null) return null;
				obj = property.GetValue(obj, null);
			}
			return obj;
		}

		/// <summary>Sets the last property of the path, converting text to its type; false when there is none.</summary>
		public static bool SetValue(object obj, string path, object value)
		{
			string[] parts = path.Split('.');
			for (int i = 0; i < parts.Length - 1 && obj != null; i++) obj = GetValue(obj, parts[i]);
			if (obj == null) return false;
			PropertyInfo property = FindProperty(obj.GetType(), parts[parts.Length - 1]);
			if (property == null || !property.CanWrite) return false;
			property.SetValue(obj, ConvertTo(value, property.PropertyType), null);
			return true;
		}

		public static object ConvertTo(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			string text = value.ToString().Trim();
			if (type == typeof(string)) return value.ToString();
			if (type == typeof(int)) return text.Length == 0 ? 0 : int.Parse(text, CultureInfo.InvariantCulture);
			if (type == typeof(bool)) return text.Equals("true", StringComparison.OrdinalIgnoreCase) || text == "1";
			if (type == typeof(DateTime)) return text.Length == 0 ? DateTime.MinValue : DateTime.Parse(text, CultureInfo.InvariantCulture);
			if (type.IsEnum) return Enum.Parse(type, text, true);
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		private static PropertyInfo FindProperty(Type type, string name)
		{
			PropertyInfo property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
			if (property != null) return property;
			foreach (Type iface in type.GetInterfaces())
			{
				property = iface.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
				if (property != null) return property;
			}
			return null;
		}
	}
}
