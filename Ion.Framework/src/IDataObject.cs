/*
 * An API component that is also a stored object, with an id, enabled and internal flags, and its
 * own persist and remove.
 */
using System.Collections.Generic;
using Ion.Framework.Service;

namespace Ion.Framework;

public interface IDataObject : IApiComponent
{
    int Id { get; }

    bool Enabled { get; set; }

    bool IsInternal { get; set; }

    void CleanUpComponents();

    List<PropertyDescription> Persist(PropertyNameList propertyNames);

    bool Remove();
}
