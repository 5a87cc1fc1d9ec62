using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cfg = Dapper.CustomPropertyTypeMap;
using Sql = Dapper.SqlMapper;
using Def = Dapper.DefaultTypeMap;

namespace lanviNix;

/// <summary>
/// <code>
/// DapperMapper.Initialize(); // 프로그램 시작시 한번만 실행됨
/// 
/// dp.DpQueryFirstOrDefault{SCHEMA.APPOINTMENT}(); // Dapper가 SCHEMA.APPOINTMENT.appo_comment 컬럼을 인식하고 Comment 멤버에 바인딩 가능해짐
/// (일반적인 Dapper를 사용하면 appo_comment 컬럼이 해당 Comment 멤버에 매핑되지 않아서 null이 들어감 )
/// </code>
/// </summary>
public class DapperMapper
{
    private static readonly HashSet<Type> ProcessedTypes = new();

    private static List<Type> GetAssemblyTypes(params string[] paths)
    {
        List<Type> types = new();

        foreach (string path in paths)
        {
            var asm = Assembly.LoadFrom(Path.Combine(Application.StartupPath, path));
            types.AddRange(asm.GetTypes());
        }

        return types;
    }

    private static bool FilterType(Type type) => type.Namespace != null && (type.Namespace.EndsWith("Models")
        || type.Namespace.StartsWith("ClickSocketDaemon.Models") || type.Namespace.StartsWith("chsMain.Models")
        || type.Namespace.StartsWith("cspModels"));

    private static void SetTypeMap(Type type, bool ignoreNamespace)
    {
        if (ProcessedTypes.Contains(type)) return;
        if (!ignoreNamespace)
        {
            if(!FilterType(type)) return;
        }

        // classType: SqlMapper.ITypeMap로 캐스팅해도 타입이 바뀌지 않는다. 인터페이스를 사용하면 이점이 없는 사항
        Type classType = type;
        var typeMap = new Cfg(classType, (t, columnName) =>
            t.GetProperties().FirstOrDefault(prop => prop.GetCustomAttributes(false).OfType<ColumnAttribute>()
                .Any(attr => string.Equals(attr.Name, columnName, StringComparison.OrdinalIgnoreCase)))
            ?? new Def(t).GetMember(columnName)?.Property!);
        
        Sql.SetTypeMap(type, (Sql.ITypeMap)typeMap);
        ProcessedTypes.Add(type);
    }

    /// <summary>
    /// <code>
    /// public class SqlField
    /// {
    ///     [Column("appo_btime")]
    ///     public string Btime { get; set; }
    /// }
    /// 
    /// xxx 폼에서
    /// DapperMapper.SetTypeMap(typeof(SqlField));
    /// 
    /// Btime과 appo_btime 컬럼명이 매핑됨
    /// </code>
    /// </summary>
    /// <param name="types"></param>
    public static void SetTypeMap(params Type[] types)
    {
        foreach (Type type in types)
        {
            SetTypeMap(type, true);
        }
    }

    /// <summary>
    /// <code>
    /// Program.cs 에서 dp_init(); 을 실행하고
    /// DapperMapper.Initialize(); 실행한다
    ///
    /// public class TypeTest
    /// {
    ///     [Column("run_typetest_数据内容")]
    ///     public string Name { get; set; }
    /// }
    /// 
    /// 
    /// Dt<TypeTest> dt = dp.DpFill<TypeTest>(
    /// @"
    /// SELECT 
    ///   run_typetest_数据内容 
    /// FROM `csp85`.`run_typetest`");
    /// 
    /// foreach (var item in dt.Table.Rows)
    /// {
    ///     modCommon.Msg(item.Name);
    /// }
    /// </code>
    /// </summary>
    public static void Initialize()
    {
        // JSON Deserializer와 유사한 것으로 추정
        // HnsLogData > HnsLogModel.snake_case > hns_log_data 컬럼이 예제
        Def.MatchNamesWithUnderscores = true;

        // Assembly.GetExecutingAssembly(): lanviNix.dll
        // 같은 패스에 실행중인 프로그램들의 모델 파일(cspModels.dll, Imports.cspModels.dll, chsMain.exe, ClickSocketDaemon.exe 파일의 모델)
        List<Type> assemblyTypes = Assembly.GetExecutingAssembly().GetTypes().ToList();
        assemblyTypes.AddRange(GetAssemblyTypes("ClickSocketDaemon.exe", "chsMain.exe", "cspModels.dll"));
        assemblyTypes.ForEach(type => { SetTypeMap(type, false); });
    }
}
