/*
 * Fills DevExpress ComboBoxEdit controls with codes read from BrRepository or DoctorData and then
 * selects the first item. Each item pairs a code with a caption. The two code-list methods can
 * also put an "all" entry with an empty code ahead of the data rows.
 */
using System.Collections.Generic;
using cspModels;
using cspRefInterface;
using DevExpress.XtraEditors;

namespace lanviNix
{
    public static class ComboEditItemsAddExtensions
    {
        public static void AddItemsOfMyungse(ComboBoxEdit cmb, bool addAll)
        {
            List<(string code, string name)> tuples = BrRepository.GetMyungseTuples();
            // When addAll is set, the later SelectedIndex = 0 selects this empty-code entry
            // instead of the first fetched row.
            if (addAll)
                cmb.AddItem("", "▒ 전체 ▒");
            tuples.ForEach((x) => cmb.AddItem(x.code, $@"{x.code} {x.name}"));

            cmb.SelectedIndex = 0;
        }

        public static void AddItemsOfJinryoChamgo(ComboBoxEdit cmb, bool addAll)
        {
            List<(string code, string name)> tuples = BrRepository.GetJinryoTuples();
            if (addAll)
                cmb.AddItem("", "▒ 전체 ▒");
            tuples.ForEach((x) => cmb.AddItem(x.code, $@"{x.code} {x.name}"));

            cmb.SelectedIndex = 0;
        }

        public static void AddItemsOfSaup(ComboBoxEdit cmb)
        {
            List<string> saups = DoctorData.GetSaups(null);
            saups.ForEach((x) => cmb.AddItem(x, $@"{x} 사업자"));

            cmb.SelectedIndex = 0;
        }

        public static void AddItemsOfSaup(ComboBoxEdit cmb, bool hanbang)
        {
            // The flag is passed as text, so true arrives as "True" and false as "False".
            List<string> saups = DoctorData.GetSaupsByHanbang(hanbang.ToString());
            saups.ForEach((x) => cmb.AddItem(x, $@"{x} 사업자"));

            cmb.SelectedIndex = 0;
        }
    }
}
