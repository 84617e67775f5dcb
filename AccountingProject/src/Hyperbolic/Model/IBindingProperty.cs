/*
 * Exposes one read-only value of type T under a shared property name.
 */
namespace AccountingProject.Hyperbolic.Model
{
	public interface IBindingProperty<T>
	{
		T BindingProperty { get; }
	}
}
