/*
 * Database lifecycle contract; the grooming delay is set at Initialize and changeable later.
 */
using System;

namespace Ion.Services.Core;

public interface IIonDatabase
{
    bool Initialize(TimeSpan groomingDelay);
    void Shutdown();

    void SetGroomingDelay(TimeSpan groomingDelay);

    string QueryTable(string tableName);
}
