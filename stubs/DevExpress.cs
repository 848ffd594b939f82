/*
 * Stand-ins for the DevExpress controls that FtpCopy's forms use, which no package registry serves.
 * Each is built on the Windows Forms control it resembles, with only the members the forms call.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
    }

    public class AppearanceObject
    {
        public AppearanceObject()
        {
            Options = new AppearanceOptions();
        }

        public Color BackColor { get; set; }
        public AppearanceOptions Options { get; private set; }
    }
}

namespace DevExpress.XtraTab
{
    public enum TabHeaderLocation { Top, Bottom, Left, Right }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        public XtraTabControl()
        {
            Appearance = new DevExpress.Utils.AppearanceObject();
        }

        public new DevExpress.Utils.AppearanceObject Appearance { get; private set; }

        /// <summary>Where the page headers stand; the values follow TabAlignment's order.</summary>
        public TabHeaderLocation HeaderLocation
        {
            get { return (TabHeaderLocation)Alignment; }
            set { Alignment = (TabAlignment)value; }
        }

        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set { SelectedTab = value; }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        /// <summary>The pages take the appearance's back color when it is switched on.</summary>
        void ISupportInitialize.EndInit()
        {
            if (!Appearance.Options.UseBackColor) return;
            foreach (TabPage page in TabPages)
                page.BackColor = Appearance.BackColor;
        }
    }

    public class XtraTabPage : TabPage
    {
        public Image Image { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>The editor settings of a TextEdit, passed on to its text box.</summary>
    public class RepositoryItemTextEdit : ISupportInitialize
    {
        private TextBox owner;

        internal RepositoryItemTextEdit(TextBox owner)
        {
            this.owner = owner;
        }

        public char PasswordChar
        {
            get { return owner.PasswordChar; }
            set { owner.PasswordChar = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace DevExpress.XtraEditors
{
    public class ListBoxControl : ListBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
        }
    }

    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            Properties = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit(this);
        }

        public DevExpress.XtraEditors.Repository.RepositoryItemTextEdit Properties { get; private set; }

        /// <summary>
        /// Writes the text through the bindings the edit still holds. Mono's Binding keeps its
        /// Validating handler on the control after it is taken out of DataBindings, so raising
        /// the event would also write into every object the edit was bound to before.
        /// </summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            foreach (Binding b in DataBindings)
                b.WriteValue();
        }
    }

    public class SimpleButton : Button
    {
    }

    /// <summary>
    /// A tool strip that moves through, appends to and removes from the list in DataSource. It
    /// works through the form's CurrencyManager for that list, which a grid bound to the same list
    /// shares, so both stay in step. Rows are added by "+" alone: a grid of the same parent bound
    /// to the list loses its own new row, which Mono's grid mishandles on a bound list (it throws
    /// when a user adds through it, or when the row is switched off and on around an edit).
    /// </summary>
    public class DataNavigator : ToolStrip
    {
        private object dataSource;

        public DataNavigator()
        {
            add("|<", cm => cm.Position = 0);
            add("<", cm => cm.Position--);
            add(">", cm => cm.Position++);
            add(">|", cm => cm.Position = cm.Count - 1);
            add("+", cm => cm.AddNew());
            add("x", cm => { if (cm.Count > 0) cm.RemoveAt(cm.Position); });
        }

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                if (value != null)
                    foreach (DataGridView g in Parent.Controls.OfType<DataGridView>().Where(g => g.DataSource == value))
                        g.AllowUserToAddRows = false;
            }
        }

        private void add(string text, System.Action<CurrencyManager> action)
        {
            Items.Add(text, null, (s, e) =>
            {
                if (DataSource != null) action((CurrencyManager)BindingContext[DataSource]);
            });
        }
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public class DXErrorProvider : ErrorProvider
    {
        public DXErrorProvider(IContainer container) : base(container)
        {
        }

        public void ClearErrors()
        {
            Clear();
        }
    }
}
