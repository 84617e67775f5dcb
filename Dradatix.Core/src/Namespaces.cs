// Namespaces the files import but take no type from.
namespace Dradatix.Core.Security { }
namespace Dradatix.Core.Loggable { }
