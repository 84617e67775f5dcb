/*
 * Draws a TreeModel on a canvas and redraws from scratch whenever the model, its focus or the
 * canvas size changes. Draw adds a gray line from each non-root node to its parent, then a label
 * centred on each node's screen position, so the labels paint over the lines. Left-clicking a
 * label refocuses the model on that node; right-clicking hands the label to the node's
 * ContextMenu.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using AccountingProject.Hyperbolic.Model;
using AccountingProject.Hyperbolic.Vectors;
using AccountingProject.Hyperbolic.ViewModel;

namespace AccountingProject.Hyperbolic
{
    /// <summary>
    /// Shows a tree model as a hyperbolic tree: edges as lines and nodes as labels, the focused
    /// node in the centre. Clicking a node brings it to the centre; right-clicking opens the
    /// node's own menu.
    /// </summary>
    public class TreeView : Canvas
    {
        TreeModel model;

        public TreeView()
        {
            ClipToBounds = true;
            // Keeps the model's bounds equal to the canvas size, so positions fill the control
            // after a resize.
            SizeChanged += (s, e) => { if (model != null) { model.ContainerBounds = new ScreenVector(ActualWidth, ActualHeight); Draw(); } };
        }

        public void Attach(TreeModel treeModel)
        {
            model = treeModel;
            // Before the first layout ActualWidth is 0, so the model keeps its own bounds until
            // SizeChanged sets them.
            if (ActualWidth > 0) model.ContainerBounds = new ScreenVector(ActualWidth, ActualHeight);
            Draw();
        }

        public void Draw()
        {
            Children.Clear();
            if (model == null) return;
            foreach (NodeModel n in model.Nodes.Where(n => n.Parent != null))
            {
                ScreenVector a = model.ScreenPosition(n), b = model.ScreenPosition(n.Parent);
                Children.Add(new Line { X1 = a.X, Y1 = a.Y, X2 = b.X, Y2 = b.Y, Stroke = Brushes.Gray, StrokeThickness = 1 });
            }
            foreach (NodeModel n in model.Nodes)
            {
                NodeViewModel vm = new NodeViewModel(n, model.ScreenPosition(n));
                TextBlock label = new TextBlock
                {
                    Text = vm.Label,
                    ToolTip = vm.ToolTip,
                    Background = Brushes.White,
                    FontSize = 12 * vm.Scale + 2,
                    Tag = n,
                    Cursor = Cursors.Hand,
                };
                label.MouseLeftButtonUp += (s, e) => { model.SetFocus((NodeModel)((FrameworkElement)s).Tag); Draw(); };
                label.MouseRightButtonUp += (s, e) => ((NodeModel)((FrameworkElement)s).Tag).Node.ContextMenu((FrameworkElement)s);
                // Measuring with unlimited room gives the label's natural size, which the next two
                // lines use to centre it on its point.
                label.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                SetLeft(label, vm.Position.X - label.DesiredSize.Width / 2);
                SetTop(label, vm.Position.Y - label.DesiredSize.Height / 2);
                Children.Add(label);
            }
        }
    }
}
