// Stand-in for the tree-with-columns control: the controls that draw a node's values in the
// view's columns, each bound to a property of the model node by name.
using System.Drawing;
using System.Windows.Forms;

namespace Aga.Controls.Tree.NodeControls
{
    public abstract class NodeControl
    {
        /// <summary>The column the control draws in; controls of one column are laid out left to right.</summary>
        public int Column { get; set; }

        public string DataPropertyName { get; set; }

        public IToolTipProvider ToolTipProvider { get; set; }

        /// <summary>The bound property's value on a model node, or null when it has no such property.</summary>
        protected object GetValue(object modelNode)
        {
            var property = DataPropertyName == null ? null : modelNode.GetType().GetProperty(DataPropertyName);
            return property == null ? null : property.GetValue(modelNode, null);
        }

        protected void SetValue(object modelNode, object value)
        {
            modelNode.GetType().GetProperty(DataPropertyName).SetValue(modelNode, value, null);
        }

        /// <summary>The width the control takes for the node.</summary>
        public abstract int MeasureWidth(TreeNodeAdv node, Graphics graphics, Font font);

        public abstract void Draw(TreeNodeAdv node, Graphics graphics, Rectangle bounds, Font font, Color foreColor);

        /// <summary>A click on the control; returns true when it changed the node.</summary>
        public virtual bool MouseDown(TreeNodeAdv node)
        {
            return false;
        }
    }

    /// <summary>Draws the bound value as text.</summary>
    public class NodeTextBox : NodeControl
    {
        public override int MeasureWidth(TreeNodeAdv node, Graphics graphics, Font font)
        {
            object value = GetValue(node.Tag);
            return value == null ? 0 : TextRenderer.MeasureText(graphics, value.ToString(), font).Width;
        }

        public override void Draw(TreeNodeAdv node, Graphics graphics, Rectangle bounds, Font font, Color foreColor)
        {
            object value = GetValue(node.Tag);
            if (value != null)
            {
                TextRenderer.DrawText(graphics, value.ToString(), font, bounds, foreColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
        }
    }
}
