using System.Windows;
using AccountingProject.Hyperbolic.Model;
using AccountingProject.Hyperbolic.Vectors;

namespace AccountingProject.Hyperbolic.ViewModel
{
    /// <summary>What the tree view shows for a node: its label, tool tip, place and size.</summary>
    public class NodeViewModel
    {
        public NodeViewModel(NodeModel model, ScreenVector position)
        {
            Model = model;
            Position = position;
        }

        public NodeModel Model { get; private set; }
        public ScreenVector Position { get; private set; }
        public string Label { get { return Model.Node.Name; } }
        public string ToolTip { get { return Model.Node.Description; } }
        /// <summary>Nodes shrink towards the rim of the disc.</summary>
        public double Scale { get { return 1 - Model.Radius * 0.6; } }
    }
}
