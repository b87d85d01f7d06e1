/*
 * Exception raised when the CSV target file already exists or writing it fails, optionally keeping
 * the causing exception.
 */
using System;

namespace IOLibs
{
    public class CsvException : Exception
    {
        public CsvException(string message)
            : base(message)
        {
        }

        public CsvException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
