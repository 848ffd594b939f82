/*
 * Stand-in for the ribbon control (namespace System.Windows.Forms) that FtpCopy's forms use, which
 * no package registry serves. Built on Windows Forms: the ribbon is a tab control, each ribbon tab a
 * tab page, each panel a captioned group holding a menu strip, and each button a menu item showing
 * its image and text. A drop-down button opens its items as a menu; items added or removed later
 * show at once.
 */
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms
{
    public enum RibbonButtonStyle { Normal, DropDown, SplitDropDown }

    public enum RibbonElementSizeMode { None, Overflow, Compact, Medium, Large, DropDown }

    /// <summary>
    /// A list that puts each added item into the control showing it and takes removed ones out.
    /// </summary>
    public class RibbonCollection<T> : Collection<T>
    {
        private Action<T> added;
        private Action<T> removed;

        internal RibbonCollection(Action<T> added, Action<T> removed)
        {
            this.added = added;
            this.removed = removed;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            added(item);
        }

        protected override void RemoveItem(int index)
        {
            T item = this[index];
            base.RemoveItem(index);
            removed(item);
        }
    }

    public class Ribbon : TabControl
    {
        public Ribbon()
        {
            Dock = DockStyle.Top;
            Tabs = new RibbonCollection<RibbonTab>(t => TabPages.Add(t.Page), t => TabPages.Remove(t.Page));
        }

        public bool Minimized { get; set; }
        public int TabSpacing { get; set; }
        public RibbonCollection<RibbonTab> Tabs { get; private set; }
    }

    public class RibbonTab
    {
        internal TabPage Page = new TabPage();
        private FlowLayoutPanel flow = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };

        public RibbonTab()
        {
            Page.Controls.Add(flow);
            Panels = new RibbonCollection<RibbonPanel>(p => flow.Controls.Add(p.Group), p => flow.Controls.Remove(p.Group));
        }

        public RibbonCollection<RibbonPanel> Panels { get; private set; }
        public object Tag { get; set; }
        public string Text { get { return Page.Text; } set { Page.Text = value; } }
    }

    public class RibbonPanel
    {
        internal GroupBox Group = new GroupBox { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
        private MenuStrip strip = new MenuStrip { Dock = DockStyle.None, Location = new Point(3, 14), AutoSize = true };

        public RibbonPanel()
        {
            Group.Controls.Add(strip);
            Items = new RibbonCollection<RibbonItem>(i => strip.Items.Add(i.Item), i => strip.Items.Remove(i.Item));
        }

        public bool ButtonMoreVisible { get; set; }
        public RibbonCollection<RibbonItem> Items { get; private set; }
        public object Tag { get; set; }
        public string Text { get { return Group.Text; } set { Group.Text = value; } }
    }

    public abstract class RibbonItem
    {
        internal ToolStripItem Item;

        protected RibbonItem(ToolStripItem item)
        {
            Item = item;
        }

        public string AltKey { get; set; }
        public bool Enabled { get { return Item.Enabled; } set { Item.Enabled = value; } }
        public Image Image { get { return Item.Image; } set { Item.Image = value; } }
        public object Tag { get; set; }
        public string Text { get { return Item.Text; } set { Item.Text = value; } }
        public string ToolTip { get { return Item.ToolTipText; } set { Item.ToolTipText = value; } }
        public Image ToolTipImage { get; set; }
        public string ToolTipTitle { get; set; }
    }

    public class RibbonSeparator : RibbonItem
    {
        public RibbonSeparator() : base(new ToolStripSeparator())
        {
        }
    }

    public class RibbonButton : RibbonItem
    {
        private ToolStripMenuItem menu;

        public RibbonButton() : base(new ToolStripMenuItem())
        {
            menu = (ToolStripMenuItem)Item;
            menu.TextImageRelation = TextImageRelation.ImageAboveText;
            menu.AutoToolTip = false;
            menu.Click += (s, e) => Click?.Invoke(this, e);
            menu.MouseEnter += (s, e) => MouseEnter?.Invoke(this, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
            menu.MouseLeave += (s, e) => MouseLeave?.Invoke(this, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
            DropDownItems = new RibbonCollection<RibbonItem>(i => menu.DropDownItems.Add(i.Item), i => menu.DropDownItems.Remove(i.Item));
        }

        public Size DropDownArrowSize { get; set; }
        public Image SmallImage { get; set; }
        public RibbonElementSizeMode MaxSizeMode { get; set; }
        public RibbonButtonStyle Style { get; set; }
        public RibbonCollection<RibbonItem> DropDownItems { get; private set; }

        public event EventHandler Click;
        public event MouseEventHandler MouseEnter;
        public event MouseEventHandler MouseLeave;

        /// <summary>
        /// The menu lays its items out itself, so the bounds asked for are not needed.
        /// </summary>
        public void SetBounds(Rectangle bounds)
        {
        }

        public void ShowDropDown()
        {
            menu.ShowDropDown();
        }
    }
}
