using System;
using System.Text.RegularExpressions;

namespace valvovel.aldetix.auth.Shared
{
    /// <summary>
    /// Code and description of an exception type: the code is the type's place in the list
    /// below (0 when it is not listed), the description its name in words, e.g.
    /// NoSuchAliasException gives "No such alias".
    /// </summary>
    public class AldetixExceptionDetails
    {
        private static readonly string[] _types =
        {
            "UnknownKeyStoreException", "IncorrectPasswordException", "NoSuchAliasException",
            "KeyStoreNotFoundException", "KeyStoreFoundException", "KeyStoreLoadException",
            "KeyStoreInvalidException", "KeyStoreLockException", "KeyStoreNotWritableException",
            "KeyStoreEmptyException", "PasswordPolicyException", "CannotReplaceCredentialException",
            "InvalidCredentialTypeException", "InvalidIntegrityValueException", "ConfigurationException",
            "IncorrectSourcePasswordException", "IncorrectTargetPasswordException",
            "CredentialParametersExceptionn", "InternalCodeException"
        };

        private readonly int _code;
        private readonly string _description;

        public AldetixExceptionDetails(Type exceptionType)
        {
            _code = Array.IndexOf(_types, exceptionType.Name) + 1;
            string words = Regex.Replace(exceptionType.Name.Replace("Exceptionn", "").Replace("Exception", ""), "(?<=[a-z])(?=[A-Z])", " ");
            _description = words.Substring(0, 1) + words.Substring(1).ToLowerInvariant();
        }

        public int Code { get { return _code; } }

        public string Description { get { return _description; } }
    }
}
