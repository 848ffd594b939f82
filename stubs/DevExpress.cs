/*
 * Stand-ins for the DevExpress controls that FtpCopy's forms use, which no package registry serves.
 * Each is built on the Windows Forms control it resembles, with only the members the forms call.
 */
using System.Collections.Generic;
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
    }

    public class SimpleButton : Button
    {
    }

    /// <summary>
    /// A tool strip that moves through, appends to and removes from the list in DataSource. It
    /// works through the form's CurrencyManager for that list, which a grid bound to the same list
    /// shares, so both stay in step. A grid of the same parent bound to the list hides its new row
    /// meanwhile: Mono's grid takes a move onto that row for a user's own add.
    /// </summary>
    public class DataNavigator : ToolStrip
    {
        public DataNavigator()
        {
            add("|<", cm => cm.Position = 0);
            add("<", cm => cm.Position--);
            add(">", cm => cm.Position++);
            add(">|", cm => cm.Position = cm.Count - 1);
            add("+", cm => cm.AddNew());
            add("x", cm => { if (cm.Count > 0) cm.RemoveAt(cm.Position); });
        }

        public object DataSource { get; set; }

        private void add(string text, System.Action<CurrencyManager> action)
        {
            Items.Add(text, null, (s, e) =>
            {
                if (DataSource == null) return;
                List<DataGridView> grids = Parent.Controls.OfType<DataGridView>().Where(g => g.DataSource == DataSource && g.AllowUserToAddRows).ToList();
                grids.ForEach(g => g.AllowUserToAddRows = false);
                action((CurrencyManager)BindingContext[DataSource]);
                grids.ForEach(g => g.AllowUserToAddRows = true);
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
