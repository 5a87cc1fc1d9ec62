/*
 * Drives a ProgressBarX as a percentage. The caller either passes explicit counts or calls
 * SetValue(maxCount) once per item, which uses the internal count. Visible resets the count, the
 * percentage and the bar text.
 */
using DevComponents.DotNetBar.Controls;
using Microsoft.VisualBasic;

namespace lanviNix;
public class CsProgressBarXController
{
    public int count = 0;
    public int per = 0;
    private readonly ProgressBarX bar;

    public CsProgressBarXController(ProgressBarX bar)
    {
        this.bar = bar;
    }

    public void Visible(bool visible)
    {
        bar.Value = 0;
        bar.Text = null;
        bar.Visible = visible;
        count = 0;
        per = 0;
    }

    public void SetValue(int count, int maxCount)
    {
        // Truncates toward the lower whole percent. For example, 3 of 8 gives 37.5, which becomes
        // 37.
        per = (int)Conversion.Int(count * 1.0 / maxCount * 100);
        // Writes to the bar only when the percentage changes, which avoids a repaint on every
        // item.
        if (bar.Value != per)
        {
            bar.Value = per;
        }
    }

    public void SetValue(int maxCount)
    {
        // Pre-increments, so the first call reports 1 of maxCount.
        ++count;
        SetValue(count, maxCount);
    }

    public void SetText(string text)
    {
        if (!bar.TextVisible)
        {
            bar.TextVisible = true;
        }

        bar.Text = text;
    }
}
