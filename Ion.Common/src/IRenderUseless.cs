/*
 * Moves a state machine, readable through CurrentState, through arm, trigger, recovery and dearm.
 * Each call returns success and reports failure text through errMsg.
 */
using System;

namespace Ion.Common {
    public interface IRenderUseless : IDisposable {
        RenderUseless.State CurrentState { get; }

        bool Arm(string passowrd, out string errMsg);
        bool Trigger(out string errMsg);
        bool InitiateRecover(out string chalenge, out string signature, out string errMsg);
        bool Recover(string publicKey, string iv, string password, out string errMsg);
        bool Dearm(out string errMsg);
    }
}
