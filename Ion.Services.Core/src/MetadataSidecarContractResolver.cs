using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ion.Services.Core
{
    public class MetadataSidecarContractResolver : DefaultContractResolver
    {
        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            // 1. Get the properties as usual
            var properties = base.CreateProperties(type, memberSerialization);

            // 2. Custom Sorting Logic
            // We sort first by 'Declaring Type' depth (Base types first), 
            // then doing nothing (preserving declaration order) for properties in the same class.

            var sortedProperties = properties.OrderBy(p =>
            {
                // Calculate how many inheritance levels the declaring type is away from 'Object'.
                // 'Object' is 0, a class deriving directly from it is 1, and so on.
                return GetInheritanceDistance(p.DeclaringType);
            }).ToList();

            // Relies on OrderBy being a stable sort, so properties at the same depth keep the
            // order the base resolver returned.
            return sortedProperties;
        }

        /// <summary>
        /// Depth counts base-type steps down to object. For B : A, A gives 1 and B gives 2. A null
        /// type, such as a property with no declaring type, gives 0 and sorts before everything
        /// else.
        /// </summary>
        private static int GetInheritanceDistance(Type type)
        {
            int distance = 0;
            // Interfaces have a null BaseType, so the null check also ends the loop for them.
            while (type != null && type != typeof(object))
            {
                distance++;
                type = type.BaseType;
            }
            return distance;
        }
    }
}
