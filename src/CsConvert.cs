using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace lanviNix
{
    public class CsConvert
    {   
        public static T StructToStruct<T>(object copyStruct)
        {
            FieldInfo[] fieldInfo1 = copyStruct.GetType().GetFields();

            T t = Activator.CreateInstance<T>();

            Type type = t.GetType();

            //박싱해주기
            var obj = (ValueType)Convert.ChangeType(t, typeof(T));

            foreach (var fieldInfo in fieldInfo1)
            {
                var fieldInfo2 = type.GetFields();
                foreach (var info in fieldInfo2)
                {
                    if (fieldInfo.Name?.ToLower() != info.Name?.ToLower()) continue;
                    if (fieldInfo.FieldType != info.FieldType) continue;
                    var value = fieldInfo.GetValue((ValueType)copyStruct);

                    //영구저장을 위한
                    //https://docs.microsoft.com/ko-kr/dotnet/standard/base-types/boxing-and-unboxing
                    //FieldInfo.SetValue 메서드는 지정된 객체(첫 번째 매개 변수)의 지정된 필드(이 FieldInfo가 나타내는 필드)에 지정된 값(두 번째 매개 변수)을 설정합니다. 객체에 저장된 기본 형식 필드 값이 두 번째 매개 변수를 통해 전달된 상자 인스턴스에 저장된 값으로 설정됩니다.
                    info.SetValue(obj, value);
                }
            }

            return (T)Convert.ChangeType(obj, typeof(T));
        }

        public static DataTable StructToDataTable<T>(IList<T> list)
        {
            var dataTable = new DataTable();

            var fieldInfo = typeof(T).GetFields();

            foreach (var t in fieldInfo)
            {
                dataTable.Columns.Add(t.Name, t.FieldType);
            }

            foreach (var t in list)
            {
                var dataRow = dataTable.NewRow();

                foreach (var p in fieldInfo)
                {
                    dataRow[p.Name] = p.GetValue(t);
                }

                dataTable.Rows.Add(dataRow);
            }

            return dataTable;
        }
    }
}
