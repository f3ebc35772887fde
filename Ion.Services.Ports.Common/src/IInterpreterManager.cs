/*
 * Reports interpreters being added or removed through one event whose bool tells which case
 * applies, and lists the current interpreters.
 */
using System.Collections.Generic;

namespace Ion.Services.Ports.Common
{
    public delegate void InterpreterUpdate(IInterpreterPublic Interpreter, bool IsAdded);

    public interface IInterpreterManager
    {
        event InterpreterUpdate OnInterpreterUpdate;
        List<IInterpreterPublic> ListInterpreter();
    }
}
