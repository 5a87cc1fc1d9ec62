/*
 * Holds one record as a flat set of public read-write properties, with no logic beyond
 * construction. A caller either builds an empty instance and assigns properties one by one, or
 * passes an IDataReader to the second constructor, which hands all mapping to SetProperties.
 * Properties come in lettered groups A through K with suffixes, plus named fields such as Chart,
 * Username and Updatedate and spare Etc slots. Types are mostly int and string, with a few
 * decimal, one long and five byte arrays. Under #nullable enable only those byte arrays are
 * annotated as allowed to hold null, and nothing here validates or links one property to another.
 */
#nullable enable

using ConvenientLib.Common.Sqls;

namespace lanviNix;

/// <summary>
/// The class is not partial and derives only from object, so SetProperties below must resolve to an
/// extension method rather than a member of this type.
/// </summary>
public class LtcDrgListModel
{
    /// <summary>
    /// Auto is the only long property; every other numeric property is int or decimal.
    /// </summary>
    public long Auto { get; set; }
    /// <summary>
    /// The strings from here to Career carry no format of their own: values named like Ymd, Ibymd
    /// and Startymd stay strings rather than DateTime, so any layout is whatever the assigner
    /// supplies.
    /// </summary>
    public string Version { get; set; }
    public string Ymd { get; set; }
    public string Saup { get; set; }
    public string Chart { get; set; }
    public string Yuhyung { get; set; }
    public string Ibymd { get; set; }
    public string Startymd { get; set; }
    public string Jinchal { get; set; }
    public string Index { get; set; }
    public string Change { get; set; }
    public string Beginymd { get; set; }
    public string Yoyangkiho { get; set; }
    public string Suname { get; set; }
    public string Sex { get; set; }
    public string Nai { get; set; }
    public string Jumin { get; set; }
    public string Byungsil { get; set; }
    public string Gubun { get; set; }
    public string Stay { get; set; }
    public string Career { get; set; }
    /// <summary>
    /// Bphigh, Bplow and the other int and decimal properties are non-nullable value types, so an
    /// unset value and a stored 0 both read as 0 and cannot be told apart from this model alone.
    /// </summary>
    public int Bphigh { get; set; }
    public int Bplow { get; set; }
    /// <summary>
    /// Group A is all int, split into sub-items by suffix: A10 runs a to d, A12 has a plus b1 to
    /// b8, A14 runs a to g, and A11 and A13 are single values.
    /// </summary>
    public int A10_a { get; set; }
    public int A10_b { get; set; }
    public int A10_c { get; set; }
    public int A10_d { get; set; }
    public int A11 { get; set; }
    public int A12_a { get; set; }
    public int A12_b1 { get; set; }
    public int A12_b2 { get; set; }
    public int A12_b3 { get; set; }
    public int A12_b4 { get; set; }
    public int A12_b5 { get; set; }
    public int A12_b6 { get; set; }
    public int A12_b7 { get; set; }
    public int A12_b8 { get; set; }
    public int A13 { get; set; }
    public int A14_a { get; set; }
    public int A14_b { get; set; }
    public int A14_c { get; set; }
    public int A14_d { get; set; }
    public int A14_e { get; set; }
    public int A14_f { get; set; }
    public int A14_g { get; set; }
    /// <summary>
    /// B1 is int while its sibling B2 is a string, so the two B values are handled differently by
    /// any mapper or caller.
    /// </summary>
    public int B1 { get; set; }
    public string B2 { get; set; }
    /// <summary>
    /// C1 through C6_a are all strings, including the fourteen C5 suffixes a to n; numeric values
    /// resume at C6_b1.
    /// </summary>
    public string C1 { get; set; }
    public string C2 { get; set; }
    public string C3 { get; set; }
    public string C4 { get; set; }
    public string C5_a { get; set; }
    public string C5_b { get; set; }
    public string C5_c { get; set; }
    public string C5_d { get; set; }
    public string C5_e { get; set; }
    public string C5_f { get; set; }
    public string C5_g { get; set; }
    public string C5_h { get; set; }
    public string C5_i { get; set; }
    public string C5_j { get; set; }
    public string C5_k { get; set; }
    public string C5_l { get; set; }
    public string C5_m { get; set; }
    public string C5_n { get; set; }
    public string C6_a { get; set; }
    public int C6_b1 { get; set; }
    public string C6_b2 { get; set; }
    public int C7_a { get; set; }
    /// <summary>
    /// C7_b1 is decimal and C7_b2 a string; the same decimal-then-string pairing on b1 and b2
    /// recurs for F1_a2, H21 and H23.
    /// </summary>
    public decimal C7_b1 { get; set; }
    public string C7_b2 { get; set; }
    public int C7_c { get; set; }
    public int C7_d1 { get; set; }
    public string C7_d2 { get; set; }
    /// <summary>
    /// D1 through D12_c are all int, with no string or decimal member in the group.
    /// </summary>
    public int D1 { get; set; }
    public int D2 { get; set; }
    public int D3 { get; set; }
    public int D4 { get; set; }
    public int D5 { get; set; }
    public int D6 { get; set; }
    public int D7 { get; set; }
    public int D8 { get; set; }
    public int D9 { get; set; }
    public int D10 { get; set; }
    public int D11 { get; set; }
    public int D12_a { get; set; }
    public int D12_b { get; set; }
    public int D12_c { get; set; }
    public int E1 { get; set; }
    public int E2 { get; set; }
    public int E3_a { get; set; }
    public int E3_b { get; set; }
    public int E3_c { get; set; }
    public int E3_d { get; set; }
    public int E3_e { get; set; }
    public int E3_f { get; set; }
    public int E3_g { get; set; }
    /// <summary>
    /// E3_g1 is the only string in group E, sitting between the int E3_g and E3_h.
    /// </summary>
    public string E3_g1 { get; set; }
    public int E3_h { get; set; }
    public int E4 { get; set; }
    public int E4_a { get; set; }
    public int E4_b { get; set; }
    public int F1_a { get; set; }
    /// <summary>
    /// F1_a1_a and F1_a2_a are strings heading two branches under F1_a; F1_a1 then holds two ints,
    /// while F1_a2 holds a decimal and a string.
    /// </summary>
    public string F1_a1_a { get; set; }
    public int F1_a1_b1 { get; set; }
    public int F1_a1_b2 { get; set; }
    public string F1_a2_a { get; set; }
    public decimal F1_a2_b1 { get; set; }
    public string F1_a2_b2 { get; set; }
    /// <summary>
    /// F1_b through F1_ab, 27 values in all, are plain int with no sub-branches.
    /// </summary>
    public int F1_b { get; set; }
    public int F1_c { get; set; }
    public int F1_d { get; set; }
    public int F1_e { get; set; }
    public int F1_f { get; set; }
    public int F1_g { get; set; }
    public int F1_h { get; set; }
    public int F1_i { get; set; }
    public int F1_j { get; set; }
    public int F1_k { get; set; }
    public int F1_l { get; set; }
    public int F1_m { get; set; }
    public int F1_n { get; set; }
    public int F1_o { get; set; }
    public int F1_p { get; set; }
    public int F1_q { get; set; }
    public int F1_r { get; set; }
    public int F1_s { get; set; }
    public int F1_t { get; set; }
    public int F1_u { get; set; }
    public int F1_v { get; set; }
    public int F1_w { get; set; }
    public int F1_x { get; set; }
    public int F1_y { get; set; }
    public int F1_z { get; set; }
    public int F1_aa { get; set; }
    public int F1_ab { get; set; }
    public int F2_a { get; set; }
    public int F2_b { get; set; }
    public int F2_c { get; set; }
    public int F2_d { get; set; }
    public int F2_e { get; set; }
    public int F2_f { get; set; }
    public int F2_g { get; set; }
    public int F2_h { get; set; }
    public int G1_a { get; set; }
    /// <summary>
    /// G1_a1 is decimal while its neighbours G1_a2 and G1_a3 are int, so precision differs inside
    /// the same branch.
    /// </summary>
    public decimal G1_a1 { get; set; }
    public int G1_a2 { get; set; }
    public int G1_a3 { get; set; }
    public int G1_b { get; set; }
    public int G1_c { get; set; }
    public int G1_d { get; set; }
    public int G1_e { get; set; }
    public int G1_f { get; set; }
    public int G1_g { get; set; }
    public int G2_a { get; set; }
    public int G2_b { get; set; }
    public int G2_b1 { get; set; }
    public int G2_b2 { get; set; }
    public int G2_b3 { get; set; }
    public int G2_c { get; set; }
    public int G2_c1 { get; set; }
    public int G2_c2 { get; set; }
    public int G3_a { get; set; }
    public int G3_b { get; set; }
    public int G4 { get; set; }
    public int H1 { get; set; }
    public int H21_a { get; set; }
    public decimal H21_b1 { get; set; }
    public string H21_b2 { get; set; }
    public int H22 { get; set; }
    public int H23_a { get; set; }
    public decimal H23_b1 { get; set; }
    public string H23_b2 { get; set; }
    public int H3_a { get; set; }
    public int H3_b { get; set; }
    public int H3_b1 { get; set; }
    public int H3_b2 { get; set; }
    public string H4_a { get; set; }
    public string H4_b { get; set; }
    public int I1_a1 { get; set; }
    public int I1_a2 { get; set; }
    public int I1_a3 { get; set; }
    public int I1_a4 { get; set; }
    public int I1_b1 { get; set; }
    public int I1_b2 { get; set; }
    public int I1_b3 { get; set; }
    public int I1_b4 { get; set; }
    public int I2_a { get; set; }
    public string I2_b { get; set; }
    public int I3 { get; set; }
    public int I4_a { get; set; }
    public int I4_b { get; set; }
    public int I4_b1 { get; set; }
    public int I4_b2 { get; set; }
    public int I4_c { get; set; }
    public int I4_d { get; set; }
    public int I4_e { get; set; }
    public int I5_a { get; set; }
    public int I5_b { get; set; }
    public int I5_c { get; set; }
    public int I5_d { get; set; }
    public int I5_d1 { get; set; }
    public int I5_d2 { get; set; }
    public int I5_e { get; set; }
    public int I5_e1 { get; set; }
    public int I5_e2 { get; set; }
    public int I5_f { get; set; }
    public int I5_g { get; set; }
    public int I5_h { get; set; }
    public int J1 { get; set; }
    public int J2 { get; set; }
    public int J3 { get; set; }
    public int J4 { get; set; }
    public int K1_a { get; set; }
    public int K1_a1 { get; set; }
    public int K1_b { get; set; }
    public int K1_c { get; set; }
    public int K1_d { get; set; }
    public int K1_e { get; set; }
    /// <summary>
    /// K1_e1 is the only decimal in group K, paired with the int K1_e2 under K1_e.
    /// </summary>
    public decimal K1_e1 { get; set; }
    public int K1_e2 { get; set; }
    public int K1_f { get; set; }
    public int K1_g { get; set; }
    public int K1_h { get; set; }
    public int K1_i { get; set; }
    public int K1_i1 { get; set; }
    public int K1_i2 { get; set; }
    public int K1_j { get; set; }
    public int K1_j1 { get; set; }
    public int K1_j2 { get; set; }
    public int K1_k { get; set; }
    public int K1_l { get; set; }
    public int K2 { get; set; }
    /// <summary>
    /// Adl and Doctor are int, while Doctorname and the user and date fields that follow it are all
    /// strings.
    /// </summary>
    public int Adl { get; set; }
    public int Doctor { get; set; }
    public string Doctorname { get; set; }
    public string Tester { get; set; }
    public string Username { get; set; }
    public string Insertdate { get; set; }
    public string Updateuser { get; set; }
    public string Updatedate { get; set; }
    public string Docdate { get; set; }
    public string Nurdate { get; set; }
    /// <summary>
    /// Etc1 to Etc10 are string slots; Etc11 to Etc15 and Etc16 to Etc20 appear further down,
    /// giving twenty Etc properties in all, none read by code in this class.
    /// </summary>
    public string Etc1 { get; set; }
    public string Etc2 { get; set; }
    public string Etc3 { get; set; }
    public string Etc4 { get; set; }
    public string Etc5 { get; set; }
    public string Etc6 { get; set; }
    public string Etc7 { get; set; }
    public string Etc8 { get; set; }
    public string Etc9 { get; set; }
    public string Etc10 { get; set; }
    public string Dc { get; set; }
    public string Dcdate { get; set; }
    public string Dcuser { get; set; }
    public string Docuser { get; set; }
    public string Nuruser { get; set; }
    /// <summary>
    /// The five sign properties are the only byte arrays and the only nullable-annotated
    /// properties, so readers must handle null; each pairs by prefix with a string cert property
    /// below, Insign with Incert, Upsign with Upcert, and so on.
    /// </summary>
    public byte[]? Insign { get; set; }
    public byte[]? Upsign { get; set; }
    public byte[]? Dcsign { get; set; }
    public byte[]? Docsign { get; set; }
    public byte[]? Nursign { get; set; }
    public string Incert { get; set; }
    public string Upcert { get; set; }
    public string Dccert { get; set; }
    public string Doccert { get; set; }
    public string Nurcert { get; set; }
    public string Etc11 { get; set; }
    public string Etc12 { get; set; }
    public string Etc13 { get; set; }
    public string Etc14 { get; set; }
    public string Etc15 { get; set; }
    public string Enctype { get; set; }
    public string Linetext { get; set; }
    public string Etc16 { get; set; }
    public string Etc17 { get; set; }
    public string Etc18 { get; set; }
    public string Etc19 { get; set; }
    public string Etc20 { get; set; }

    /// <summary>
    /// Leaves every property at its default: 0 for int, long and decimal, and null for strings and
    /// byte arrays until they are assigned.
    /// </summary>
    public LtcDrgListModel()
    {
    }

    /// <summary>
    /// Builds an instance from a data reader by delegating the whole mapping to SetProperties; this
    /// constructor checks nothing itself, so how columns match properties is decided by that
    /// method.
    /// </summary>
    public LtcDrgListModel(System.Data.IDataReader dr)
    {
        // Passing this lets the extension method fill the instance in place during construction,
        // before the caller receives it.
        this.SetProperties(dr);
    }
}
