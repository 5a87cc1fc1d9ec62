// Stand-in for DevExpress XtraEditors (DevExpress.XtraEditors): TextEdit and ComboBoxEdit, with the members lanviNix uses.
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class TextEdit : TextBox
    {
    }

    /// <summary>Combo box whose items are reached through Properties.Items, as in the editor it stands for.</summary>
    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit() { Properties = new RepositoryItemComboBox(Items); }

        public RepositoryItemComboBox Properties { get; }

        /// <summary>Adds an entry that shows text and carries value.</summary>
        public void AddItem(object value, string text) => Items.Add(new ImageComboBoxItem(text, value));

        // An index outside the items clears the selection instead of throwing.
        public override int SelectedIndex
        {
            get => base.SelectedIndex;
            set => base.SelectedIndex = value >= -1 && value < Items.Count ? value : -1;
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemComboBox
    {
        internal RepositoryItemComboBox(ComboBox.ObjectCollection items) { Items = items; }

        public ComboBox.ObjectCollection Items { get; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public class ImageComboBoxItem
    {
        public ImageComboBoxItem(string description, object value) { Description = description; Value = value; }

        public string Description { get; set; }
        public object Value { get; set; }

        public override string ToString() => Description;
    }
}
