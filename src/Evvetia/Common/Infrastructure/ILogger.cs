using System;

namespace Evvetia.Common.Infrastructure
{
    /// <summary>
    /// Application log. Formatted overloads use string.Format placeholders; withTrace adds the stack
    /// trace (the exception's, or the caller's for a message).
    /// </summary>
    public interface ILogger
    {
        void Debug(string message, params object[] args);
        void Debug(Exception exception);

        void Info(string message, params object[] args);

        void Error(string message);
        void Error(string message, bool withTrace);
        void Error(string message, Exception exception);
        void Error(Exception exception);
        void Error(Exception exception, bool withTrace);
    }
}
