/*
 * A tree node exposing its level, text, observable children that bound views track, and a
 * context-menu hook on a WPF element.
 */
using System.Collections.ObjectModel;
using System.Windows;

namespace AccountingProject.Hyperbolic.Model
{
	public interface IBindingNode
	{
		int Level { get; }

		string Name { get; }

		string Description { get; }

		ObservableCollection<IBindingNode> Children { get; }

		bool IsLeaf { get; }

		void ContextMenu(FrameworkElement fe);
	}
}
