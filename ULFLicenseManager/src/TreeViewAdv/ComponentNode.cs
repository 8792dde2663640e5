using System.Collections.Generic;
using Aga.Controls.Tree;

namespace Drarivan.ULF.LicenseManager.TreeViewAdv
{
    /// <summary>
    /// An edition of a component, with every component license of that edition and category.
    /// </summary>
    internal class ComponentNode : Node
    {
        private DrarivanComponentCollection licenses = new DrarivanComponentCollection();

        public DrarivanComponentCollection Licenses
        {
            get
            {
                return this.licenses;
            }
        }

        public bool IsChecked { get; set; }

        public string Name
        {
            get
            {
                return this.licenses[0].Edition;
            }
        }

        public string LicenseType
        {
            get
            {
                return this.licenses[0].Category;
            }
        }

        /// <summary>
        /// The names of the products that include this edition, separated by ';'.
        /// </summary>
        public string ParentName
        {
            get
            {
                List<string> names = new List<string>();
                foreach( DrarivanComponent component in this.licenses )
                {
                    if( !names.Contains( component.License.ParentName ) )
                    {
                        names.Add( component.License.ParentName );
                    }
                }
                return string.Join( ";", names.ToArray() );
            }
        }

        /// <summary>
        /// Adds the component to the node of its edition under its header, or to a new node that
        /// the caller inserts there.
        /// </summary>
        public static ComponentNode AddComponentNode( TreeModel model, DrarivanComponent component )
        {
            ComponentHeaderNode header = ComponentHeaderNode.GetComponentHeaderNode( model, component );

            foreach( ComponentNode node in header.Nodes )
            {
                if( node.licenses[0].License.IsSameEdition( component.License ) && node.licenses[0].License.IsSameCategory( component.License ) )
                {
                    node.licenses.Add( component );
                    return node;
                }
            }

            ComponentNode newNode = new ComponentNode();
            newNode.licenses.Add( component );
            return newNode;
        }
    }
}
