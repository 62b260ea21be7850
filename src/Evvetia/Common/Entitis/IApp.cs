using System;

namespace Evvetia.Common.Entitis
{
    /// <summary>
    /// Application lifetime: background loops stop when the application exits.
    /// </summary>
    public interface IApp
    {
        /// <summary>Raised once, by the first Exit.</summary>
        event Action OnExit;

        bool IsExit { get; }

        void Exit();
    }
}
