// Stand-in for System.ServiceModel.Configuration.BehaviorExtensionElement from the .NET Framework WCF
// configuration, which the .NET WCF client packages do not ship. A configuration element that names a
// behaviour type and creates the behaviour; only the members Dradatix.Core's signing element overrides.
namespace System.ServiceModel.Configuration
{
  using System.Configuration;

  public abstract class BehaviorExtensionElement : ConfigurationElement
  {
    public abstract Type BehaviorType { get; }

    protected internal abstract object CreateBehavior();
  }
}
