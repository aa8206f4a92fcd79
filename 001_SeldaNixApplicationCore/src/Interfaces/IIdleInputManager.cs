/*
 * Starts idle watching with a threshold and active and inactive callbacks; Stop ends it.
 */
using System;

namespace SeldaNix.ApplicationCore.Interfaces
{
    public interface IIdleInputManager
    {
        void Start(int idleTime, Action fnActive, Action fnInactive);

        void Stop();
    }
}
