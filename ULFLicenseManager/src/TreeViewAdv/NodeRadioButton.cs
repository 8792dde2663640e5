using System.Drawing;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;

namespace Drarivan.ULF.LicenseManager.TreeViewAdv
{
    /// <summary>
    /// A radio button bound to a boolean property: checking a node unchecks its siblings, so one
    /// edition is chosen per component. Nodes without the property show no button.
    /// </summary>
    internal class NodeRadioButton : NodeControl
    {
        private const int Size = 13;

        public override int MeasureWidth( TreeNodeAdv node, Graphics graphics, Font font )
        {
            return GetValue( node.Tag ) is bool ? Size + 2 : 0;
        }

        public override void Draw( TreeNodeAdv node, Graphics graphics, Rectangle bounds, Font font, Color foreColor )
        {
            object value = GetValue( node.Tag );
            if( value is bool )
            {
                ControlPaint.DrawRadioButton( graphics, bounds.X, bounds.Y + ( bounds.Height - Size ) / 2, Size, Size, (bool)value ? ButtonState.Checked : ButtonState.Normal );
            }
        }

        public override bool MouseDown( TreeNodeAdv node )
        {
            if( !( GetValue( node.Tag ) is bool ) )
            {
                return false;
            }

            Node clicked = (Node)node.Tag;
            foreach( Node sibling in clicked.Parent.Nodes )
            {
                if( GetValue( sibling ) is bool )
                {
                    SetValue( sibling, sibling == clicked );
                }
            }
            return true;
        }
    }
}
