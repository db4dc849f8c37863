/*
 * Exception that carries only a message, derived from ApplicationException.
 */
using System;

namespace EMarketingHelper
{
    public class CSVReaderException : ApplicationException
    {
        public CSVReaderException(string message) : base(message)
        { }
    }
}
