using System;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// ReleaseObject hands an instance back for reuse, and a pooling factory may give it out again,
    /// so callers clear its state before releasing it.
    /// </summary>
    public interface IObjectFactory
    {
        /// <summary>
        /// Return the type of objects created by this factory
        /// </summary>
        Type ObjectType
        {
            get;
        }

        /// <summary>
        /// Request an instance of a object of type ObjectType
        /// </summary>
        /// <returns></returns>
        object CreateObject();

        /// <summary>
        /// Return an instance of an object of type ObjectType back to the 
        /// factory for reclaim / reuse. It is the caller's responsibility, 
        /// to clear the instance value. Object factories are free to 
        /// take any action on a passed in object instance, typically this 
        /// is for a pool factory.
        /// </summary>
        /// <param name="obj"></param>
        void ReleaseObject(object obj);
    }
}
