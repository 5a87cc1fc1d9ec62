// Sign-in: user id and password, checked by MemberRepository.VerifyLogin; locked and stopped accounts are refused.
using System;
using System.Drawing;
using System.Windows.Forms;
using lanviNix;
using static cspVarSetup.clsVarSetup;

namespace chsMain
{
    public class SignInForm : Form
    {
        public const string WrongPasswordMessage = "아이디 또는 비밀번호가 맞지 않습니다.";

        readonly TextBox txtId = new TextBox { Location = new Point(100, 20), Width = 160 };
        readonly TextBox txtPass = new TextBox { Location = new Point(100, 52), Width = 160, UseSystemPasswordChar = true };

        /// <summary>The signed-in member, once the dialog closes with OK.</summary>
        public userRecord User { get; private set; }

        public SignInForm()
        {
            Text = "로그인";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(290, 130);
            var ok = new Button { Text = "확인", Location = new Point(100, 88), Width = 75 };
            var cancel = new Button { Text = "취소", Location = new Point(185, 88), Width = 75, DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) => TrySignIn();
            Controls.AddRange(new Control[]
            {
                new Label { Text = "사용자 ID", Location = new Point(15, 23), AutoSize = true }, txtId,
                new Label { Text = "비밀번호", Location = new Point(15, 55), AutoSize = true }, txtPass, ok, cancel
            });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        void TrySignIn()
        {
            if (SignIn(txtId.Text.Trim(), txtPass.Text, out var usrR))
            {
                User = usrR;
                DialogResult = DialogResult.OK;
                return;
            }
            modCommon.Msg(WrongPasswordMessage);
            txtPass.SelectAll();
            txtPass.Focus();
        }

        /// <summary>
        /// Checks the id and password, and refuses locked and stopped accounts; on success the
        /// member's record becomes the signed-in user wherever the code reads one (IActiveUser, and
        /// clsBaseList, which stamps baselist rows).
        /// </summary>
        public static bool SignIn(string id, string password, out userRecord usrR)
        {
            usrR = default(userRecord);
            if (!MemberRepository.VerifyLogin(id, password)) return false;
            MemberModel m = MemberData.GetModel(id);
            // A locked account, or one whose stop date is today or earlier, is refused as the code's
            // own queries count it (active when user_jungji is empty or later than today).
            if (m.@lock == "Y" || (m.jungji != "" && string.CompareOrdinal(m.jungji, DateTime.Now.ToString("yyyyMMdd")) <= 0)) return false;
            usrR = new userRecord { ID = m.id, Name = m.name, Part = m.part, Bu = m.bu, Jinchal = m.jinchal, MeditongId = m.etc8 };
            Bootstrapper.GetRequiredService<IActiveUser>().SetUser(usrR);
            clsBaseList._mUsrR = usrR;
            return true;
        }
    }
}
