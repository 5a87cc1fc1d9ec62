using System;
using System.Linq;
using System.Reflection;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix;

/// <summary>
/// Reflection 구조체 타입을 수정을 하고 싶을 경우에 PropertyInfo 또는 FeildInfl 로는 할 수 없으므로 
/// Hack를 해서 수정 하는 코드
/// <code>
///         t_cht_100 cht = new();
/// 
///         // 필요한 사항만 수정가능합니다 처음이 모두 초기화 되달가
///         Reflection.CsReflection.SetStructValue(ref cht, "C3", "acc");
/// 
///         foreach (FieldInfo info in cht.GetType().GetFields())
///         {
///             object value = info.GetValue(cht);
/// 
///             Console.WriteLine($"{info.Name}: {value}");
///         }
/// </code>    
/// </summary>
public class CsReflection
{
    public static void SetStructValue<T>(ref T @struct, string fieldName ,object value)
    {
        FieldInfo field = GetFieldInfo(@struct, fieldName);

        if (field != null)
        {
            ValueType obj = (ValueType)Convert.ChangeType(@struct, typeof(T));
            field.SetValue(obj, value);
            @struct = Conversions.ToGenericParameter<T>(Convert.ChangeType(obj, typeof(T)));
        }
    }

    public static object GetStructValue<T>(T @struct, string fieldName)
    {
        FieldInfo field = GetFieldInfo(@struct, fieldName);
        return field?.GetValue((ValueType)Convert.ChangeType(@struct, typeof(T)));
    }

    public static FieldInfo GetFieldInfo<T>(T @struct, string fieldName)
    {
        return @struct.GetType().GetFields().ToList().Find(x => string.Equals(x.Name, fieldName, StringComparison.OrdinalIgnoreCase));
    }
}
