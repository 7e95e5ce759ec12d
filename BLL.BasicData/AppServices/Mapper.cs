using System;
using System.Linq;

namespace BLL.BasicData.AppServices
{
    // Copies the plain values (numbers, dates, texts) of the properties that two objects share by name;
    // related rows and lists are left to the caller.
    public static class Mapper
    {
        public static T Map<T>(object source) where T : new()
        {
            // A null source gives null, not an empty object.
            return source == null ? default : Copy(source, new T());
        }

        public static T Copy<T>(object source, T target, bool skipNulls = false)
        {
            // Only writable properties of the target's runtime type are considered.
            foreach (var property in target.GetType().GetProperties().Where(p => p.CanWrite))
            {
                var sourceProperty = source.GetType().GetProperty(property.Name);
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (sourceProperty == null || !(type.IsValueType || type == typeof(string)))
                    continue;
                var value = sourceProperty.GetValue(source);
                // Null is written only to a string or Nullable target and never with skipNulls;
                // other values must match the underlying type: 5 goes into int?, but an int into
                // long is skipped.
                if (value == null ? !skipNulls && (type == typeof(string) || type != property.PropertyType) : type.IsInstanceOfType(value))
                    property.SetValue(target, value);
            }
            return target;
        }
    }
}
