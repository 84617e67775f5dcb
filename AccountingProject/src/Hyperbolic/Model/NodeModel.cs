using System;
using System.Collections.Generic;
using System.Linq;

namespace AccountingProject.Hyperbolic.Model
{
    /// <summary>
    /// A node of the tree with its place in the Poincaré disc: polar coordinates around the
    /// focused node, where the radius r = tanh(d/2) of the hyperbolic distance d stays below 1.
    /// </summary>
    public class NodeModel
    {
        public NodeModel(IBindingNode node, NodeModel parent)
        {
            Node = node;
            Parent = parent;
            Children = node.Children.Select(c => new NodeModel(c, this)).ToList();
        }

        public IBindingNode Node { get; private set; }
        public NodeModel Parent { get; private set; }
        public List<NodeModel> Children { get; private set; }

        /// <summary>Distance from the focus in the disc, 0 (centre) to below 1 (rim).</summary>
        public double Radius { get; set; }
        /// <summary>Direction from the focus, in radians.</summary>
        public double Angle { get; set; }

        /// <summary>The neighbours of the node in the tree: its parent and its children.</summary>
        public IEnumerable<NodeModel> Neighbours
        {
            get
            {
                if (Parent != null) yield return Parent;
                foreach (NodeModel c in Children) yield return c;
            }
        }

        public int LeafCount
        {
            get { return Children.Count == 0 ? 1 : Children.Sum(c => c.LeafCount); }
        }
    }
}
