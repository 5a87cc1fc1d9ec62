/*
 * Shows frmListDialog modally over a list or dictionary and returns the selected entry's key, or
 * null when cancelled or when nothing is given. Every overload ends in the title, dictionary and
 * size version.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ComBase;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using lanviNix;

namespace lanviNix
{
    public class myDialog
    {
        /// <summary>
        /// List<string>을 인자로 받아 클릭 이벤트를 이용해 myDialog 폼 리스트 중 하나를 선택해 반환
        /// </summary>
        /// <param name="title">myDialog 폼의 title 글씨</param>
        /// <param name="list">리스트 배열</param>
        /// <returns>선택 한 리스트 값</returns>
        public static string ShowList(string title, List<string> list)
        {
            return ShowList(title, list, new Size());
        }
        public static string ShowList(string title, List<string> list, Size formSize)
        {
            if (list is null || list.Count == 0)
                return null;

            // Duplicates are removed first because ToDictionary throws on a repeated key; each
            // string becomes both key and displayed value.
            var dic = list.Distinct().ToDictionary(x => x, x => x);
            return ShowList(title, dic, formSize);
        }

        public static string ShowList(Dictionary<string, string> dic, string Title = "")
        {
            return ShowList(Title, dic, new Size());
        }

        public static string ShowList(string Title, Dictionary<string, string> dic, Size formSize)
        {


            if (dic is null || dic.Count == 0)
                return null;

            var result = "";
            using (var p = new frmListDialog())
            {
                // An empty title keeps the designer's default prompt.
                if (Title != "")
                    p.pnlTitle.Text = Title;

                p.lb.ValueMember = "key";
                p.lb.DisplayMember = "value";
                p.lb.DataSource = new System.Windows.Forms.BindingSource(dic, null);
                // A default Size, as passed by the shorter overloads, keeps the designer's size.
                if (formSize != new Size())
                    p.Size = formSize;

                p.ShowDialog();
                // ShowDialog blocks until a button closes the form, so SelectedValue is final
                // here: the key of the chosen entry, or null after cancel.
                result = p.SelectedValue;
                p.Dispose();
            }
            return result;
        }
    }
}
