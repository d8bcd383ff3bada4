/*
 * Exception type for commodity errors, offering the usual message, inner-exception and
 * serialization constructors. The protected one lets the exception be rebuilt from
 * SerializationInfo.
 */
using System;
using System.Runtime.Serialization;

namespace Infrastructure.Exceptions
{
    public class CommodityException : Exception
    {
        public CommodityException()
        {
        }

        public CommodityException(string message) : base(message)
        {
        }

        public CommodityException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected CommodityException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
