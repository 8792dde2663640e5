// Stand-in for the tree-with-columns control: a WinForms control that shows a TreeModel as rows,
// with a column header, node controls in columns, expanding, selection, scrolling and tooltips.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using Aga.Controls.Tree.NodeControls;

namespace Aga.Controls.Tree
{
    /// <summary>
    /// Draws a TreeModel as rows and handles clicks, wheel and tooltips. A dictionary from model
    /// nodes to row objects keeps each node's expanded state across Refresh calls, but setting
    /// Model clears it. Refresh walks the model depth first and descends only into expanded nodes
    /// to build the row list, then sizes the scroll bar; it does nothing while BeginUpdate calls
    /// outnumber EndUpdate calls. OnPaint starts at the scroll bar's value, then draws each row's
    /// glyph and the node controls that NodeLayout places column by column, and finally the header.
    /// RowAt maps a point to a row: with columns, RowHeight 16 and no scroll, y = 40 gives index
    /// (40 - 16) / 16 = 1. A click in the glyph band toggles expansion; otherwise it goes to the
    /// node control under the pointer, found by ControlAt with the same layout.
    /// </summary>
    public class TreeViewAdv : Control
    {
        private const int GlyphWidth = 14;
        private readonly Dictionary<Node, TreeNodeAdv> viewNodes = new Dictionary<Node, TreeNodeAdv>();
        private readonly List<TreeNodeAdv> rows = new List<TreeNodeAdv>();
        private readonly VScrollBar scrollBar = new VScrollBar();
        private readonly ToolTip toolTip = new ToolTip();
        private TreeModel model;
        private BorderStyle borderStyle;
        private int updating;

        public TreeViewAdv()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Columns = new Collection<TreeColumn>();
            NodeControls = new Collection<NodeControl>();
            RowHeight = 16;
            Indent = 19;
            scrollBar.Dock = DockStyle.Right;
            scrollBar.Visible = false;
            scrollBar.ValueChanged += delegate { Invalidate(); };
            Controls.Add(scrollBar);
        }

        public TreeModel Model
        {
            get { return model; }
            set
            {
                model = value;
                viewNodes.Clear();
                SelectedNode = null;
                Refresh();
            }
        }

        public Collection<TreeColumn> Columns { get; private set; }

        public Collection<NodeControl> NodeControls { get; private set; }

        public BorderStyle BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                Invalidate();
            }
        }

        public Color DragDropMarkColor { get; set; }

        public bool FullRowSelect { get; set; }

        public int Indent { get; set; }

        public Color LineColor { get; set; }

        public int RowHeight { get; set; }

        public TreeNodeAdv SelectedNode { get; set; }

        public Color SelectionBackColor { get; set; }

        public Color SelectionForeColor { get; set; }

        public bool ShowLines { get; set; }

        public bool ShowNodeToolTips { get; set; }

        public bool UseColumns { get; set; }

        public void BeginUpdate()
        {
            updating++;
        }

        public void EndUpdate()
        {
            updating--;
            Refresh();
        }

        public void ExpandAll()
        {
            if (model != null)
            {
                Expand(model.Nodes, 0);
            }
            Refresh();
        }

        private void Expand(IEnumerable<Node> nodes, int level)
        {
            foreach (Node node in nodes)
            {
                ViewNode(node, level).IsExpanded = true;
                Expand(node.Nodes, level + 1);
            }
        }

        private TreeNodeAdv ViewNode(Node node, int level)
        {
            TreeNodeAdv viewNode;
            if (!viewNodes.TryGetValue(node, out viewNode))
            {
                viewNode = new TreeNodeAdv(node, level);
                viewNodes[node] = viewNode;
            }
            viewNode.Level = level;
            return viewNode;
        }

        /// <summary>Rebuilds the rows from the model, keeping each node's expanded state.</summary>
        public override void Refresh()
        {
            if (updating > 0)
            {
                return;
            }
            rows.Clear();
            if (model != null)
            {
                AddRows(model.Nodes, 0);
            }
            int visible = Math.Max(1, (ClientSize.Height - HeaderHeight) / RowHeight);
            scrollBar.Visible = rows.Count > visible;
            scrollBar.Maximum = Math.Max(0, rows.Count - 1);
            scrollBar.LargeChange = visible;
            base.Refresh();
        }

        private void AddRows(IEnumerable<Node> nodes, int level)
        {
            foreach (Node node in nodes)
            {
                TreeNodeAdv viewNode = ViewNode(node, level);
                rows.Add(viewNode);
                if (viewNode.IsExpanded)
                {
                    AddRows(node.Nodes, level + 1);
                }
            }
        }

        private int HeaderHeight
        {
            get { return UseColumns ? RowHeight : 0; }
        }

        private int ColumnLeft(int column)
        {
            int left = 0;
            for (int i = 0; i < column && i < Columns.Count; i++)
            {
                left += Columns[i].Width;
            }
            return left;
        }

        private int ColumnWidth(int column)
        {
            return UseColumns && column < Columns.Count ? Columns[column].Width : ClientSize.Width;
        }

        /// <summary>Where each node control of the row is drawn.</summary>
        private IEnumerable<KeyValuePair<NodeControl, Rectangle>> NodeLayout(TreeNodeAdv node, int top, Graphics graphics)
        {
            int columns = UseColumns ? Math.Max(1, Columns.Count) : 1;
            for (int column = 0; column < columns; column++)
            {
                int x = ColumnLeft(column) + (column == 0 ? node.Level * Indent + GlyphWidth : 2);
                int right = ColumnLeft(column) + ColumnWidth(column);
                foreach (NodeControl control in NodeControls)
                {
                    if ((UseColumns ? control.Column : 0) == column)
                    {
                        int width = Math.Min(control.MeasureWidth(node, graphics, Font), right - x);
                        yield return new KeyValuePair<NodeControl, Rectangle>(control, new Rectangle(x, top, Math.Max(0, width), RowHeight));
                        x += width + 3;
                    }
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            int first = scrollBar.Visible ? scrollBar.Value : 0;
            for (int i = first; i < rows.Count; i++)
            {
                TreeNodeAdv node = rows[i];
                int top = HeaderHeight + (i - first) * RowHeight;
                if (top > ClientSize.Height)
                {
                    break;
                }
                bool selected = node == SelectedNode;
                if (selected)
                {
                    using (Brush brush = new SolidBrush(SelectionBackColor))
                    {
                        g.FillRectangle(brush, FullRowSelect ? 0 : node.Level * Indent, top, ClientSize.Width, RowHeight);
                    }
                }
                if (((Node)node.Tag).Nodes.Count > 0)
                {
                    int x = node.Level * Indent + 2, y = top + RowHeight / 2;
                    g.DrawRectangle(SystemPens.ControlDark, x, y - 4, 8, 8);
                    g.DrawLine(SystemPens.ControlText, x + 2, y, x + 6, y);
                    if (!node.IsExpanded)
                    {
                        g.DrawLine(SystemPens.ControlText, x + 4, y - 2, x + 4, y + 2);
                    }
                }
                foreach (KeyValuePair<NodeControl, Rectangle> item in NodeLayout(node, top, g))
                {
                    item.Key.Draw(node, g, item.Value, Font, selected ? SelectionForeColor : ForeColor);
                }
            }
            if (UseColumns)
            {
                for (int column = 0; column < Columns.Count; column++)
                {
                    Rectangle cell = new Rectangle(ColumnLeft(column), 0, Columns[column].Width, RowHeight);
                    g.FillRectangle(SystemBrushes.Control, cell);
                    ControlPaint.DrawBorder3D(g, cell, Border3DStyle.Etched, Border3DSide.Right | Border3DSide.Bottom);
                    TextRenderer.DrawText(g, Columns[column].Header, Font, new Rectangle(cell.X + 4, 0, cell.Width - 4, RowHeight), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
            }
            if (BorderStyle != BorderStyle.None)
            {
                ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            }
        }

        /// <summary>The row under the point, or null.</summary>
        private TreeNodeAdv RowAt(Point point)
        {
            if (point.Y < HeaderHeight)
            {
                return null;
            }
            int index = (point.Y - HeaderHeight) / RowHeight + (scrollBar.Visible ? scrollBar.Value : 0);
            return index < rows.Count ? rows[index] : null;
        }

        private NodeControl ControlAt(TreeNodeAdv node, Point point)
        {
            using (Graphics g = CreateGraphics())
            {
                foreach (KeyValuePair<NodeControl, Rectangle> item in NodeLayout(node, 0, g))
                {
                    if (point.X >= item.Value.Left && point.X < item.Value.Right)
                    {
                        return item.Key;
                    }
                }
            }
            return null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            TreeNodeAdv node = RowAt(e.Location);
            if (node == null)
            {
                return;
            }
            SelectedNode = node;
            if (e.X >= node.Level * Indent && e.X < node.Level * Indent + GlyphWidth)
            {
                node.IsExpanded = !node.IsExpanded;
            }
            else
            {
                NodeControl control = ControlAt(node, e.Location);
                if (control != null)
                {
                    control.MouseDown(node);
                }
            }
            Refresh();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (scrollBar.Visible)
            {
                scrollBar.Value = Math.Max(0, Math.Min(scrollBar.Maximum - scrollBar.LargeChange + 1, scrollBar.Value - Math.Sign(e.Delta) * 3));
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!ShowNodeToolTips)
            {
                return;
            }
            TreeNodeAdv node = RowAt(e.Location);
            NodeControl control = node == null ? null : ControlAt(node, e.Location);
            string text = control == null || control.ToolTipProvider == null ? null : control.ToolTipProvider.GetToolTip(node);
            if (text != toolTip.GetToolTip(this))
            {
                toolTip.SetToolTip(this, text);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
