using System;

namespace valvovel.aldetix.auth.Exceptions
{
    /// <summary>
    /// Base of every exception the library throws. Carries the code and description of the
    /// exception type; when no message is given, the description is the message.
    /// </summary>
    [Serializable]
    public abstract class AldetixException : Exception
    {
        private readonly int _errorCode;
        private readonly string _description;

        protected AldetixException() {}
        protected AldetixException(string message) : base(message) {}
        protected AldetixException(string message, Exception innerException) : base(message, innerException) {}
        protected AldetixException(int errorCode, string description, string message, Exception innerException)
            : base(string.IsNullOrEmpty(message) ? description : message, innerException)
        {
            _errorCode = errorCode;
            _description = description;
        }

        /// <summary>Code of the exception type.</summary>
        public int ErrorCode { get { return _errorCode; } }

        /// <summary>Description of the exception type.</summary>
        public string Description { get { return _description; } }
    }
}
