// The main window: a chart-number box, the patient list (a Spread grid) and a menu from which each
// screen job of the code opens for that chart and the signed-in user.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using cspModels.Dtos;
using FarPoint.Win.Spread;
using lanviNix;
using MySql.Data.MySqlClient;
using static cspCalculateStructure.clsCalculateStructure;
using static cspVarSetup.clsVarSetup;

namespace chsMain
{
    public class MainForm : Form
    {
        const string Saup = "01";
        const string PgName = Program.ProgramName;

        static readonly string[] KichoScreens =
        {
            "약수가등록", "상병등록", "묶음등록", "사업장기호등록", "우편번호등록", "기타코드등록", "분류코드등록",
            "EDI코드등록", "DRG코드등록", "의뢰기관등록", "병원관련등록", "증상등록", "의사등록", "병실등록"
        };
        static readonly string[] StatScreens =
        {
            "청구상병별통계", "청구행위별통계", "청구과목별통계", "상병별통계", "약수가통계", "특정약품소모대장", "지역별통계", "연령별통계",
            "진료비현황", "외래진료현황", "시설기호별통계", "정신현황조사표", "수납현황", "미수금현황", "수납집계", "일일진료실적보고서"
        };

        readonly userRecord U;
        readonly TextBox txtChart = new TextBox { Width = 100 };
        readonly Label lblInfo = new Label { AutoSize = true };
        readonly FpSpread spr = new FpSpread { Dock = DockStyle.Fill };

        public MainForm(userRecord usrR)
        {
            U = usrR;
            Text = $"chsMain - {modCommon.WSREC.HosName} - {U.Name}({U.ID})";
            ClientSize = new Size(900, 560);
            StartPosition = FormStartPosition.CenterScreen;

            var top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34, Padding = new Padding(6) };
            top.Controls.Add(new Label { Text = "차트번호", AutoSize = true, Margin = new Padding(3, 6, 3, 3) });
            top.Controls.Add(txtChart);
            top.Controls.Add(lblInfo);
            lblInfo.Margin = new Padding(12, 6, 3, 3);
            txtChart.TextChanged += (s, e) => ShowPatient();

            var menu = new MenuStrip();
            menu.Items.Add(FormManagerMenu());
            menu.Items.Add(MenuOf("기초코드", KichoScreens.Select(g => (g, (Action)(() => KichoFormLoad(g, U)))).ToArray()));
            menu.Items.Add(MenuOf("통계", StatScreens.Select(n => (n, (Action)(() => clsStat.FormLoad(U, n, H)))).ToArray()));
            menu.Items.Add(MenuOf("EMR열람",
                ("EMR뷰어", () => cls열람.EMRViewerLoad(U, Chart)),
                ("열람요청", () => { if (Chart == "") cls열람.Request(U); else cls열람.Request(U, Chart); }),
                ("열람승인", () => cls열람.Permit(U))));
            menu.Items.Add(MenuOf("출력", ("진료비 출력", ChPrint)));
            menu.Items.Add(MenuOf("검색",
                ("인적검색", () => { string code = Chart; CsRef.PelnodexSeek.ClsSeek.InjukSearch(ref code); SetChart(code); }),
                ("입퇴원조회", () => { var d = CsRef.Forms.입퇴원조회(Chart, false); if (d.ContainsKey("차트번호")) SetChart(d["차트번호"]); }),
                ("안과검사", () => CsRef.PelnodexEMRJiwon.Cls안과검사.FormLoad(U, this, PgName, Chart, Ymd, Jinchal)),
                ("처방일괄", () => CsRef.PelnodexDaysOrder.ClsDaysOrder.JrBatchLoad(H, Chart, Weibgu)),
                ("전동전실리스트", () => CsRef.Forms.전동전실리스트(U)),
                ("전과리스트", () => CsRef.Forms.전과리스트(U))));
            menu.Items.Add(MenuOf("대화상자",
                ("목록 검색", () => modCommon.SprSearchShow(spr, 0, 1)),
                ("사용자 목록", () => lblInfo.Text = "선택: " + myDialog.ShowList(MemberRepository.GetIdAndNames().ToDictionary(x => x.Item1, x => $"{x.Item2} ({x.Item1})"), "사용자")),
                ("메시지", () => { using (var f = new frmMessageBox("알림", $"{U.Name}({U.ID}) 차트 {Chart}", "확인", null, null, 0)) f.ShowDialog(this); })));

            // A click on a patient row takes its chart; a click on a column header opens the
            // code's column search.
            spr.CellClick += (s, e) =>
            {
                if (e.ColumnHeader) modCommon.ShowSheetSearch(spr.ActiveSheet, e);
                else if (e.Row < spr.ActiveSheet.RowCount) txtChart.Text = spr.ActiveSheet.Cells[e.Row, 0].Text;
            };
            Controls.Add(spr);
            Controls.Add(top);
            Controls.Add(menu);
            MainMenuStrip = menu;
            Load += (s, e) => LoadPatients();
        }

        string Chart => txtChart.Text.Trim();
        string Ymd => DateTime.Now.ToString("yyyyMMdd");
        bool H => modCommon.WSREC.HanbangYn;
        string Jinchal => string.IsNullOrEmpty(U.Jinchal) ? Jr.Jinchal ?? "" : U.Jinchal;
        string Weibgu => string.IsNullOrEmpty(Jr.Weibgu) ? "1" : Jr.Weibgu;

        /// <summary>The chart's latest visit (jr of site 01), or an empty one holding only the chart.</summary>
        jrRecord Jr
        {
            get
            {
                var jr = Chart == "" ? default(jrRecord) : JrData.GetModel(modCommon.GetJinDBNameBySaup(Saup), "jr", "*",
                    $" AND jr_chart = '{MySqlHelper.EscapeString(Chart)}' ORDER BY jr_ymd DESC LIMIT 1");
                if (string.IsNullOrEmpty(jr.Chart)) jr = new jrRecord { Saup = Saup, Chart = Chart, Ymd = Ymd, Weibgu = "1" };
                return jr;
            }
        }

        ToolStripMenuItem FormManagerMenu()
        {
            return MenuOf("화면",
                ("공통서식", () => FormManager.Show공통서식(new Show공통서식Dto { MUsrR = U, Owner = this, Gubun = "", Chart = Chart, EmrSignAuto = "", Ymd = Ymd, Weibgu = Weibgu })),
                ("정신치료 일괄서명", () => FormManager.Show정신치료일괄서명(U, "")),
                ("열람요청", () => FormManager.ShowDialog열람요청(U, Chart)),
                ("처방바코드출력", () => FormManager.Show처방바코드출력(U, Chart, Weibgu, H, PgName)),
                ("접수", () => FormManager.ShowJupsuWithPatient(U, Chart)),
                ("처방코드변환", () => FormManager.Show처방코드변환(U, H, Weibgu)),
                ("채혈업무", () => FormManager.Show채혈업무(U)),
                ("검사결과", () => FormManager.Show검사결과(U, Jr, new wjtRecord(), H, Ymd, "", this)),
                ("방사선결과", () => FormManager.Show방사선결과(U, Jr, new wjtRecord(), H, Ymd, "", this)),
                ("판독결과", () => FormManager.Show판독결과(U, Jr, new wjtRecord(), H, Ymd, "", this)),
                ("지원실별집계", () => FormManager.Show지원실별집계(U, H)),
                ("지원실결과리스트", () => FormManager.Show지원실결과리스트(U, H, Weibgu)),
                ("위탁검사전송", () => FormManager.Show위탁검사전송(U)),
                ("위탁검사결과조회", () => FormManager.Show위탁검사결과조회(U)),
                ("병실현황", () => FormManager.Show병실현황(U)),
                ("지시오더리스트", () => FormManager.Show지시오더리스트(U, PgName)),
                ("오더일자별리스트", () => FormManager.Show오더일자별리스트(U, H, PgName, Jinchal)),
                ("오더월별리스트", () => FormManager.Show오더월별리스트(U, H, PgName, Saup, Jinchal)),
                ("일자별환자기록", () => FormManager.Show일자별환자기록(U, H)),
                ("외출외박리스트", () => FormManager.Show외출외박리스트(U)),
                ("물리치료스케줄현황", () => FormManager.Show물리치료스케줄현황(U, PgName)),
                ("예약현황조회", () => FormManager.Show예약현황조회(U, Ymd, Jinchal)),
                ("환자체크리스트", () => FormManager.Show환자체크리스트(U, H, "")),
                ("예약등록", () => FormManager.Show예약등록(new Show예약등록Dto { MUsrR = U, Chart = Chart, Yuhyung = Jr.Yuhyung ?? "", Ymd = Ymd, Suname = WjData.GetModel(Chart, "wj_suname").suname ?? "", Jinchal = Jinchal, Weibgu = Weibgu })),
                ("입퇴원간호기록지", () => FormManager.Show입퇴원간호기록지(U, 0, "", Chart)),
                ("간호력(정신과)", () => FormManager.Show간호력정신과(U, 0, "")),
                ("WorkList", () => FormManager.ShowWorkList(U, Saup, Ymd, Jinchal, H, 0, "")),
                ("Kardex", () => FormManager.ShowKardex(U, Saup, 0, "", Chart)),
                ("환자기본점검표", () => FormManager.Show환자기본점검표(U, Chart, 0, "")),
                ("입퇴원조회", () => FormManager.Show입퇴원조회(false, r => SetChart(r.chart))),
                ("입퇴원등록", () => FormManager.Show입퇴원등록(U, Chart, "")),
                ("환자별그룹", () => FormManager.Show환자별그룹(U)),
                ("처치코드등록", () => FormManager.Show처치코드등록(U, 0, "")),
                ("처방추가삭제메세지", () => FormManager.Show처방추가삭제메세지(U)),
                ("전동전실리스트", () => FormManager.Show전동전실리스트(U)),
                ("개인정신치료", () => FormManager.ShowSinglePsyTherapy(U, "", Weibgu, Ymd, Jinchal, "", Chart)),
                ("격리강박리스트", () => FormManager.Show격리강박리스트(U)),
                ("쪽지", () => FormManager.Show쪽지(U)),
                ("진료대기자현황", () => FormManager.Show진료대기자현황(U)),
                ("유치도뇨관삽입관리", () =>
                {
                    var jr = Jr;
                    FormManager.Show유치도뇨관삽입관리(U, Chart, "", "", Saup, Weibgu, jr.Yuhyung ?? "", Jinchal);
                }));
        }

        /// <summary>A menu whose lines each run one entry; an entry's error goes to the code's error log and message.</summary>
        static ToolStripMenuItem MenuOf(string text, params (string Text, Action Run)[] lines)
        {
            var menu = new ToolStripMenuItem(text);
            foreach (var line in lines)
            {
                var item = new ToolStripMenuItem(line.Text);
                item.Click += (s, e) =>
                {
                    try { line.Run(); }
                    catch (Exception ex) { modCommon.ErrLog(PgName, line.Text, (ex.InnerException ?? ex).Message); }
                };
                menu.DropDownItems.Add(item);
            }
            return menu;
        }

        // clsKicho.FormLoad is internal to lanviNix.dll; the start reaches it by name.
        static void KichoFormLoad(string gubun, userRecord usrR)
            => typeof(clsKicho).GetMethod("FormLoad", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { gubun, usrR });

        void ChPrint()
        {
            var jr = Jr;
            var manager = new ChPrintManager(Saup, Chart, jr.Ymd, jr.Jinchal ?? Jinchal);
            string yuhyung = jr.Yuhyung ?? "";
            if (!manager.TryGetYuhyung(ref yuhyung)) yuhyung = jr.Yuhyung ?? "";
            manager.ShowChPrint(U, yuhyung);
        }

        void SetChart(string code)
        {
            var chart = Microsoft.VisualBasic.Strings.Left(code ?? "", 8).Trim();
            if (chart != "") txtChart.Text = chart;
        }

        void ShowPatient()
        {
            var name = Chart == "" ? "" : WjData.GetModel(Chart, "wj_suname").suname;
            lblInfo.Text = $"사용자: {U.Name}({U.ID})   환자: {name}";
        }

        /// <summary>The patients (wj) in the grid: chart, name, birthday.</summary>
        void LoadPatients()
        {
            var dt = WjData.GetDataTable("wj_chart, wj_suname, wj_birthday", " ORDER BY wj_chart LIMIT 1000");
            var sheet = spr.ActiveSheet;
            sheet.ColumnCount = 3;
            sheet.RowCount = dt.Rows.Count;
            string[] titles = { "차트번호", "성명", "생년월일" };
            for (int c = 0; c < 3; c++)
            {
                sheet.ColumnHeader.Cells[0, c].Value = titles[c];
                sheet.Columns[c].Width = 120;
            }
            for (int r = 0; r < dt.Rows.Count; r++)
                for (int c = 0; c < 3; c++)
                    sheet.Cells[r, c].Value = Convert.ToString(dt.Rows[r][c]).Trim();
            dt.Dispose();
            ShowPatient();
        }
    }
}
