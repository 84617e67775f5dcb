using System;

namespace Pelvitia.XML.XBase.Resolver.Helper
{
    /// <summary>
    /// MalformedURIException class

    /// </summary>
    public class MalformedURIException: SystemException
    {
        /// <summary>
        ///constructor
        /// </summary>
        public MalformedURIException()
        {
        }
    }
}
