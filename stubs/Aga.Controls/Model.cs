// Stand-in for the tree-with-columns control: the tree model that the view shows.
using System.Collections.ObjectModel;

namespace Aga.Controls.Tree
{
    /// <summary>A model node; its children know it as their Parent.</summary>
    public class Node
    {
        public Node()
        {
            Nodes = new NodeCollection(this);
        }

        public Collection<Node> Nodes { get; private set; }

        public Node Parent { get; private set; }

        private class NodeCollection : Collection<Node>
        {
            private readonly Node owner;

            public NodeCollection(Node owner)
            {
                this.owner = owner;
            }

            protected override void InsertItem(int index, Node item)
            {
                item.Parent = owner;
                base.InsertItem(index, item);
            }

            protected override void RemoveItem(int index)
            {
                this[index].Parent = null;
                base.RemoveItem(index);
            }
        }
    }

    /// <summary>The model's top level nodes are the children of its hidden root.</summary>
    public class TreeModel
    {
        private readonly Node root = new Node();

        public Collection<Node> Nodes
        {
            get { return root.Nodes; }
        }
    }

    /// <summary>A row of the view: a model node and its place in the tree.</summary>
    public class TreeNodeAdv
    {
        internal TreeNodeAdv(Node node, int level)
        {
            Tag = node;
            Level = level;
        }

        public object Tag { get; private set; }

        internal int Level { get; set; }

        internal bool IsExpanded { get; set; }
    }

    public class TreeColumn
    {
        public TreeColumn()
        {
            Width = 100;
        }

        public string Header { get; set; }

        public int Width { get; set; }
    }

    public interface IToolTipProvider
    {
        string GetToolTip(TreeNodeAdv node);
    }
}
