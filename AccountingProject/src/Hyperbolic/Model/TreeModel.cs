using System;
using System.Collections.Generic;
using System.Linq;
using AccountingProject.Hyperbolic.Vectors;

namespace AccountingProject.Hyperbolic.Model
{
    /// <summary>
    /// Lays a tree out on the hyperbolic plane around a focus node: each step away from the focus
    /// adds the same hyperbolic distance (Length), so near nodes get room and far ones crowd at
    /// the rim. Each node's sector of directions is shared among its neighbours by leaf count.
    /// </summary>
    public class TreeModel : ITreeModel
    {
        public TreeModel(IBindingNode root)
        {
            RootNodeModel = new NodeModel(root, null);
            Focus = RootNodeModel;
            Length = 1.0;
            ContainerBounds = new ScreenVector(400, 400);
            Layout();
        }

        public NodeModel RootNodeModel { get; private set; }
        public NodeModel Focus { get; private set; }
        public double Length { get; private set; }
        public ScreenVector ContainerOrigin { get; set; }
        public ScreenVector ContainerBounds { get; set; }

        public IEnumerable<NodeModel> Nodes { get { return all(RootNodeModel); } }

        static IEnumerable<NodeModel> all(NodeModel n)
        {
            yield return n;
            foreach (NodeModel c in n.Children)
                foreach (NodeModel d in all(c)) yield return d;
        }

        /// <summary>Moves the centre of the view to a node.</summary>
        public void SetFocus(NodeModel node)
        {
            Focus = node;
            Layout();
        }

        void Layout()
        {
            Focus.Radius = 0;
            Focus.Angle = 0;
            place(Focus, null, 0, 2 * Math.PI, 1);
        }

        void place(NodeModel node, NodeModel from, double start, double sweep, int depth)
        {
            List<NodeModel> next = node.Neighbours.Where(n => n != from).ToList();
            if (next.Count == 0) return;
            double total = next.Sum(weight);
            double angle = start;
            foreach (NodeModel n in next)
            {
                double share = sweep * weight(n) / total;
                n.Angle = angle + share / 2;
                n.Radius = Math.Tanh(depth * Length / 2);
                place(n, node, angle, share, depth + 1);
                angle += share;
            }
        }

        /// <summary>Leaves reached through a neighbour, going away from the focus.</summary>
        double weight(NodeModel n)
        {
            return n == Focus.Parent ? Math.Max(1, RootNodeModel.LeafCount - Focus.LeafCount) : n.LeafCount;
        }

        /// <summary>The screen position of a node inside the container.</summary>
        public ScreenVector ScreenPosition(NodeModel node)
        {
            double rx = ContainerBounds.X / 2, ry = ContainerBounds.Y / 2;
            return new ScreenVector(ContainerOrigin.X + rx + node.Radius * Math.Cos(node.Angle) * rx * 0.95,
                                    ContainerOrigin.Y + ry + node.Radius * Math.Sin(node.Angle) * ry * 0.95);
        }
    }
}
