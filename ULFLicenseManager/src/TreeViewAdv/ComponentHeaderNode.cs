using Aga.Controls.Tree;

namespace Drarivan.ULF.LicenseManager.TreeViewAdv
{
    /// <summary>
    /// A component in the component manager: its editions are the child nodes.
    /// </summary>
    internal class ComponentHeaderNode : Node
    {
        private DrarivanComponent component;

        private ComponentHeaderNode( DrarivanComponent component )
        {
            this.component = component;
        }

        public string Name
        {
            get
            {
                return this.component.Name;
            }
        }

        /// <summary>
        /// The model's header of the same product as the component, added to the model when there
        /// is none yet.
        /// </summary>
        public static ComponentHeaderNode GetComponentHeaderNode( TreeModel model, DrarivanComponent component )
        {
            foreach( ComponentHeaderNode header in model.Nodes )
            {
                if( header.component.License.IsSameProduct( component.License ) )
                {
                    return header;
                }
            }

            ComponentHeaderNode newHeader = new ComponentHeaderNode( component );
            model.Nodes.Add( newHeader );
            return newHeader;
        }
    }
}
