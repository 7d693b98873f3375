/*
 * ValidateVersionAttribute throws this exception when its NumberOfParts is outside 2 to 4, instead
 * of returning a validation result. The protected constructor supports binary serialization.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace CertifiedVersionEngine.DataModel.Exceptions
{
    [Serializable]
    public class ValidateVersionAttributeException : Exception
    {
        public ValidateVersionAttributeException(string message) :
            base(message)
        {
        }

        [ExcludeFromCodeCoverage]
        protected ValidateVersionAttributeException(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
        }
    }
}
