// Stand-in helper shared by the screen-module stand-ins loaded by file name: a window (or a line) naming the module, the member and the arguments it was given.
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

internal static class StandIn
{
    // Fields shown for a record argument (user, setup, receipt records, the connection).
    static readonly string[] Keys = { "ID", "Name", "Chart", "Saup", "Ymd", "Yuhyung", "Jinchal", "DBDir", "Database", "State" };

    internal static string Module => Assembly.GetExecutingAssembly().GetName().Name;

    // A new window for the call.
    internal static Form Open(MethodBase member, params object[] args) => Show(new Form(), null, member, args);

    // The call in a modal window, for a screen the caller waits on.
    internal static void Dialog(MethodBase member, params object[] args)
    {
        using (var f = Fill(new Form(), member, args)) f.ShowDialog();
    }

    // Writes the call into f and shows f, owned by owner when that is a window.
    internal static Form Show(Form f, object owner, MethodBase member, object[] args)
    {
        Fill(f, member, args);
        if (!f.Visible)
        {
            if (owner is IWin32Window w) f.Show(w); else f.Show();
        }
        return f;
    }

    // Writes the call into f's text box, added once.
    static Form Fill(Form f, MethodBase member, object[] args)
    {
        var box = f.Controls.OfType<TextBox>().FirstOrDefault();
        if (box == null)
        {
            box = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
            f.Controls.Add(box);
            f.Size = new Size(520, 340);
            f.StartPosition = FormStartPosition.CenterScreen;
        }
        f.Text = $"{Module} - {member.DeclaringType.Name}.{member.Name} (stand-in)";
        box.Text = Describe(member, args);
        return f;
    }

    // "module: Class.Member" and one "parameter = value" line per parameter.
    internal static string Describe(MethodBase member, object[] args)
    {
        var lines = member.GetParameters().Select((p, i) => $"{p.Name} = {Value(i < args.Length ? args[i] : null)}");
        return $"{Module}: {member.DeclaringType.Name}.{member.Name}" + Environment.NewLine + string.Join(Environment.NewLine, lines);
    }

    internal static string Value(object v)
    {
        if (v == null || v == Missing.Value) return "(none)";
        if (v is string s) return "\"" + s + "\"";
        var t = v.GetType();
        if (t.IsPrimitive || t.IsEnum || v is decimal) return v.ToString();
        if (v is Array a) return $"{t.GetElementType().Name}[{a.Length}]";
        if (v is Image img) return $"{t.Name} {img.Width}x{img.Height}";
        if (v is Control c) return $"{t.Name} \"{c.Text}\"";
        var fields = Keys.Select(k => (k, x: t.GetField(k)?.GetValue(v) ?? t.GetProperty(k)?.GetValue(v)))
            .Where(p => p.x != null && p.x.ToString() != "").Select(p => $"{p.k}={p.x}");
        return $"{t.Name} {{{string.Join(", ", fields)}}}";
    }
}
