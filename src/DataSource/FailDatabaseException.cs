/*
 * An exception whose Message returns the text given to its constructor. The text is kept in a
 * private field and is not passed to the base Exception.
 */
using System;


namespace DataSource
{
    public class FailDatabaseException : Exception
    {
        private string _message = string.Empty;

        /// <summary>
        /// Конструктор
        /// </summary>
        public FailDatabaseException(string message)
        {
            this._message = message;
        }

        public override string Message
        {
            get
            {
                return _message;
            }
        }
    }
}
