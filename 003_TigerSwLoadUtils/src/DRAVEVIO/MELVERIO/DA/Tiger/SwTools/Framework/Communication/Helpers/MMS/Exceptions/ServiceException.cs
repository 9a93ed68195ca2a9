/*
 * Specialises MmsException with a Type enum naming the service step that failed, such as
 * concluding an association or reading or writing a named variable; every constructor requires a
 * return code and forwards everything to the base.
 */
using System;
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers.MMS.Exceptions
{
    public class ServiceException : MmsException<ServiceException.Type>
    {
        public enum Type
        {
            Association_Conclude_Failed, Association_Initiate_Auth_Failed, VMD_GetNameList_Failed, NamedVariableRead, NamedVariableWrite
        }
        public ServiceException(Type type, int returnCode) : base(type, returnCode)
        {
        }
        public ServiceException(Type type, String message, int returnCode) : base(type, message, returnCode)
        {
        }
        public ServiceException(Type type, String message, Exception innerException, int returnCode) : base(type, message, innerException, returnCode)
        {
        }
    }
}
