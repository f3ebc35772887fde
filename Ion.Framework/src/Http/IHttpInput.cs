using System;
using System.Collections.Generic;
using System.Collections;

namespace Ion.Framework.Http
{
    public interface IHttpInput : IEnumerable<HttpInputItem>
    {
        void Add(String name, String value);

        HttpInputItem this[String name]
        {
            get;
        }

        /// <summary>
        /// Check Contains first, because the indexer's result for an absent name is left to
        /// implementations.
        /// </summary>
        bool Contains(String name);

        /// <summary>
        /// The names of the inputs, in the order they were added.
        /// </summary>
        String[] AllKeys
        {
            get;
        }
    }
}
