// ConvenientLib: the maker's general helper library. Name matching and value conversion behind the row mappers.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace ConvenientLib.Common.Sqls
{
    /// <summary>Converts database and loose text values to a member's type; DBNull and null give the type's default.</summary>
    internal static class ValueConvert
    {
        /// <summary>
        /// TryParseExact tries these patterns first; text that matches none of them falls back to
        /// the culture-dependent DateTime.TryParse.
        /// </summary>
        private static readonly string[] DateFormats = { "yyyyMMdd", "yyyyMMddHHmmss", "yyyyMMddHHmm", "yyyy-MM-dd", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy/MM/dd", "yyyy.MM.dd" };

        /// <summary>
        /// Value types get their zero value; reference types and nullable types get null, because
        /// Activator returns null for an empty Nullable.
        /// </summary>
        public static object Default(Type type) => type.IsValueType ? Activator.CreateInstance(type) : null;

        public static object Change(object value, Type type) => TryChange(value, type, out object result) ? result : Default(type);

        public static bool TryChange(object value, Type type, out object result)
        {
            // Every early successful return (null, DBNull, blank text) hands back this default.
            result = Default(type);
            if (value == null || value is DBNull) return true;
            // A Nullable<T> target is converted as T; the boxed T is then assignable to the
            // nullable member.
            Type u = Nullable.GetUnderlyingType(type) ?? type;
            try
            {
                if (u.IsInstanceOfType(value)) { result = value; return true; }
                if (u == typeof(string)) { result = ToText(value); return true; }
                // Text-like inputs (a string, UTF-8 bytes, a char) take the text branch; any other
                // value leaves s null and goes to ChangeType.
                string s = value as string ?? (value is byte[] b ? Encoding.UTF8.GetString(b) : value is char c ? c.ToString() : null);
                if (s != null)
                {
                    s = s.Trim();
                    // Blank or whitespace-only text counts as success with the default, so "  "
                    // into an int gives 0.
                    if (s.Length == 0) return true;
                    // Only "1", Y, T and true (case-insensitive) give true; any other non-blank
                    // text such as "N" gives false, and this branch never fails.
                    if (u == typeof(bool)) { result = s == "1" || s.Equals("Y", StringComparison.OrdinalIgnoreCase) || s.Equals("T", StringComparison.OrdinalIgnoreCase) || s.Equals("true", StringComparison.OrdinalIgnoreCase); return true; }
                    if (u == typeof(char)) { result = s[0]; return true; }
                    // Parses a name or number text, case-insensitive; an unknown name throws and
                    // the catch turns that into false.
                    if (u.IsEnum) { result = Enum.Parse(u, s, true); return true; }
                    if (u == typeof(DateTime))
                    {
                        if (DateTime.TryParseExact(s, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d) || DateTime.TryParse(s, out d)) { result = d; return true; }
                        return false;
                    }
                    if (u == typeof(double) || u == typeof(float))
                    {
                        // NumberStyles.Any with the invariant culture accepts group separators and
                        // signs, so "1,234.5" gives 1234.5.
                        if (!double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out double dv)) return false;
                        result = Convert.ChangeType(dv, u, CultureInfo.InvariantCulture);
                        return true;
                    }
                    if (u.IsPrimitive || u == typeof(decimal))
                    {
                        // Integer types parse through decimal, so "12.0" works; ChangeType rounds
                        // fractions to even ("2.5" into int gives 2), and overflow throws into the
                        // catch.
                        if (!decimal.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal m)) return false;
                        result = Convert.ChangeType(m, u, CultureInfo.InvariantCulture);
                        return true;
                    }
                    if (u == typeof(byte[])) { result = Encoding.UTF8.GetBytes(s); return true; }
                    value = s;
                }
                // A non-text value such as a long from the reader is turned into its enum through
                // the enum's underlying type, e.g. 2L into an int-based enum.
                if (u.IsEnum) { result = Enum.ToObject(u, Convert.ChangeType(value, Enum.GetUnderlyingType(u), CultureInfo.InvariantCulture)); return true; }
                // This covers conversions between number types, e.g. a long column into an int
                // member; a conversion that cannot be done throws and lands in the catch.
                result = Convert.ChangeType(value, u, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception)
            {
                // Any exception reports failure together with the default, so callers never
                // receive a partly converted value.
                result = Default(type);
                return false;
            }
        }

        /// <summary>Text form of a value: dates as MySQL writes them, numbers invariant, bytes as UTF-8.</summary>
        public static string ToText(object value)
        {
            switch (value)
            {
                // Absent values become null, not an empty string.
                case null: case DBNull _: return null;
                case string s: return s;
                case byte[] b: return Encoding.UTF8.GetString(b);
                case DateTime d: return d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                // The invariant culture keeps a decimal point whatever the machine culture, so 1.5
                // stays "1.5".
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return value.ToString();
            }
        }
    }

    /// <summary>
    /// Writable members of a type by name (case-insensitive; a property wins over a field of the same name).
    /// A column fills the member of its own name, else the member named by the part after its table prefix
    /// (br_code fills code/Code); a prefix match never overwrites a member already filled in the same row.
    /// </summary>
    internal static class MemberMap
    {
        private sealed class Member
        {
            public Type Type;
            /// <summary>
            /// Takes the target object and the already converted value; TryChange converts to Type
            /// first.
            /// </summary>
            public Action<object, object> Set;
        }

        /// <summary>
        /// Built once per type and shared across threads; GetOrAdd may run Build more than once for
        /// the same type, which is harmless because Build has no side effects.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, Dictionary<string, Member>> Cache = new ConcurrentDictionary<Type, Dictionary<string, Member>>();

        private static Dictionary<string, Member> Build(Type t)
        {
            var members = new Dictionary<string, Member>(StringComparer.OrdinalIgnoreCase);
            // Readonly and const fields are left out because they cannot be assigned.
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (!f.IsInitOnly && !f.IsLiteral) members[f.Name] = new Member { Type = f.FieldType, Set = f.SetValue };
            // Properties are added after fields, so a property replaces a field with the same name
            // in any letter case; private setters count, and indexers are skipped.
            foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                if (p.GetIndexParameters().Length == 0 && p.GetSetMethod(true) != null) members[p.Name] = new Member { Type = p.PropertyType, Set = (o, v) => p.SetValue(o, v, null) };
            return members;
        }

        /// <summary>Fills target (a boxed struct or an object) from count named values; values are read in column order, once.</summary>
        public static void Fill(object target, int count, Func<int, string> nameOf, Func<int, object> valueOf, char separator)
        {
            // For a boxed struct this is the struct's type, and the setters change the box that
            // the caller unboxes afterwards.
            Dictionary<string, Member> members = Cache.GetOrAdd(target.GetType(), Build);
            // Holds the names set in this row, so a later prefixed column cannot overwrite them.
            var filled = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < count; i++)
            {
                string key = nameOf(i);
                if (string.IsNullOrEmpty(key)) continue;
                // An exact name is tried first; only on a miss is the text up to the first
                // separator cut off, so "br_code" becomes "code" and "a_b_c" becomes "b_c".
                if (!members.TryGetValue(key, out Member m))
                {
                    int at = separator == '\0' ? -1 : key.IndexOf(separator);
                    if (at < 0) continue;
                    key = key.Substring(at + 1);
                    // Only prefix matches check filled; a later exact-name column still overwrites
                    // the member.
                    if (filled.Contains(key) || !members.TryGetValue(key, out m)) continue;
                }
                object raw;
                // A value that cannot be read skips only that column.
                try { raw = valueOf(i); }
                catch (Exception) { continue; }
                // When conversion fails, the member keeps its current value and is not marked as
                // filled.
                if (ValueConvert.TryChange(raw, m.Type, out object value))
                {
                    m.Set(target, value);
                    filled.Add(key);
                }
            }
        }

        /// <summary>Copies the readable public properties and fields of source onto the matching members of target.</summary>
        public static void Copy(object source, object target, char separator = '_')
        {
            // Properties are listed before fields, and Fill processes them in this order.
            var members = new List<MemberInfo>();
            Type t = source.GetType();
            foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                if (p.CanRead && p.GetIndexParameters().Length == 0) members.Add(p);
            members.AddRange(t.GetFields(BindingFlags.Public | BindingFlags.Instance));
            // The source's member names serve as column names, so a target member is matched by
            // its exact name or by the part after the prefix, as with rows.
            Fill(target, members.Count, i => members[i].Name,
                i => members[i] is PropertyInfo p ? p.GetValue(source, null) : ((FieldInfo)members[i]).GetValue(source), separator);
        }
    }
}
