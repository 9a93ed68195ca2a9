/*
 * An MMS exception with a single type, TechnicalKeyNotFound, that hands its type and a
 * caller-supplied message to MmsException.
 */
using System;
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.MMS.Exceptions
{
    public class GeneralException : MmsException<GeneralException.Type>
    {
        public enum Type
        {
            TechnicalKeyNotFound
        }
        public GeneralException(Type type, String message) : base(type, message)
        {
        }
    }
}
