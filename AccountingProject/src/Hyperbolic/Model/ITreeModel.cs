/*
 * Tree model with a read-only root node and length, plus settable container origin and bounds as
 * screen vectors.
 */
using AccountingProject.Hyperbolic.Vectors;

namespace AccountingProject.Hyperbolic.Model
{
	public interface ITreeModel
	{
		NodeModel RootNodeModel { get; }

		double Length { get; }

		ScreenVector ContainerOrigin
		{
			get;
			set;
		}

		ScreenVector ContainerBounds
		{
			get;
			set;
		}
	}
}
