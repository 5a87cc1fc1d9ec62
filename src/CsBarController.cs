/*
 * CsBarController drives a ProgressBarX as a 0–100 percent gauge. SetBar must run before Show,
 * Progress, Hide or Clear, since the parameterless constructor leaves the bar null. Show and Hide
 * reset the value and text before changing visibility.
 */
using DevComponents.DotNetBar.Controls;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{

    public class CsBarController
    {
        private ProgressBarX bar;

        public CsBarController()
        {
        }

        public CsBarController(ProgressBarX bar)
        {
            SetBar(bar);
        }

        public void SetBar(ProgressBarX bar)
        {
            this.bar = bar;

            // Fixing the range at 0–100 is what lets Progress write a percentage straight into
            // Value.
            bar.Minimum = 0;
            bar.Maximum = 100;
            bar.TextVisible = true;

            Clear();
        }

        public void Show()
        {
            Clear();
            bar.Visible = true;
        }

        public void Progress(int count, int maxCount, string barText = null)
        {
            // 프로그래스바는 %단위 (최대값 100일때) 
            int value = checked((int)Conversion.Int((double)count / maxCount * 100d));

            if ((bar.Value != value))
            {
                bar.Value = value;
            }

            if (Operators.CompareString(bar.Text, barText, false) != 0)
            {
                bar.Text = barText;
            }
        }

        public void Hide()
        {
            Clear();

            bar.Visible = false;
        }

        public void Clear()
        {
            bar.Value = 0;
            bar.Text = null;
        }
    }
}
