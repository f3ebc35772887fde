/*
 * Declares exception types for user, role, initialization, license and duplicate errors; each adds
 * no members and offers only Exception's parameterless and message constructors.
 */
using System;

namespace Ion.Framework
{
    /// <summary>
    /// SerializableAttribute is not inherited, so each class below repeats it.
    /// </summary>
    [Serializable]
    public class UserAlreadyExistException: Exception
    {
        public UserAlreadyExistException() : base() { }
        public UserAlreadyExistException(string message) : base(message) { }
    }

    [Serializable]
    public class InvalidRoleException : Exception
    {
        public InvalidRoleException() : base() { }
        public InvalidRoleException(string message) : base(message) { }
    }

    [Serializable]
    public class InexistantUserException : Exception
    {
        public InexistantUserException() : base() { }
        public InexistantUserException(string message) : base(message) { }
    }


    [Serializable]
    public class InitializationException : Exception
    {
        public InitializationException() : base() { }
        public InitializationException(string message) : base(message) { }
    }

    [Serializable]
    public class InvalidLicenseException : Exception
    {
        public InvalidLicenseException() : base() { }
        public InvalidLicenseException(string message) : base(message) { }
    }

    /// <summary>
    /// This is not a base of UserAlreadyExistException; both derive directly from Exception, so
    /// catching one does not catch the other.
    /// </summary>
    [Serializable]
    public class AlreadyExistException : Exception
    {
        public AlreadyExistException() : base() { }
        public AlreadyExistException(string message) : base(message) { }
    }
}
