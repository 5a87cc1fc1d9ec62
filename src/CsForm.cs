/*
 * Closes and disposes every open form whose name matches one of the given names, ignoring case. It
 * can also require that the form's CompanyName equals companyName. The params overload passes a
 * null company name, which matches forms regardless of their CompanyName. Nothing happens for a
 * null or empty name array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix;

public class CsForm
{
    public static void CloseByName(string companyName, string[] formNameArr)
    {
        if (formNameArr != null && formNameArr.Length > 0)
        {
            foreach (string formName in formNameArr)
            {
                // ToList takes a snapshot first because Close removes forms from
                // Application.OpenForms. Enumerating that live collection while closing forms
                // would break.
                List<System.Windows.Forms.Form> lists = System.Windows.Forms.Application.OpenForms.Cast<object>().Select<object, System.Windows.Forms.Form>((Func<object, System.Windows.Forms.Form>)(frm => (System.Windows.Forms.Form)frm)).Where<System.Windows.Forms.Form>((Func<System.Windows.Forms.Form, bool>)(frm => Operators.CompareString(frm.Name?.ToLower(), formName.ToLower(), false) == 0 && (Operators.CompareString(companyName, (string)null, false) == 0 || Operators.CompareString(companyName, frm.CompanyName, false) == 0))).ToList<System.Windows.Forms.Form>();
                if (lists.Count != 0)
                {
                    for (int index = 0; index <= lists.Count - 1; ++index)
                    {
                        System.Windows.Forms.Form form = lists[index];
                        form.Close();
                        form.Dispose();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Convenience entry point that matches on form name only.
    /// </summary>
    public static void CloseByName(params string[] formNames) => CloseByName((string)null, formNames);
}
