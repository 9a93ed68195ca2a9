/*
 * Builds a communication object by reflection. CommunicationTypes maps the requested kind to a
 * concrete class, and that class's constructor taking (string, ISettings) is invoked with the
 * handle and settings. A class without such a constructor produces an exception that names the
 * class.
 */
namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Helpers
{
    using System;
    using System.Reflection;

    using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Interfaces;
    using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Types;

    internal class CommunicationFactory
    {
        internal static ICommunication CreateInstance(string handle, CommunicationType communicationType, ISettings settings)
        {
            // The signature order must match consArgs: the handle first, then the settings.
            Type[] consDef = new Type[] { typeof(string), typeof(ISettings) };
            object[] consArgs = new object[] { handle, settings };
            Type type = CommunicationTypes.GetType(communicationType);
            // GetConstructor with a Type array searches public instance constructors only, so a
            // non-public constructor yields null here.
            ConstructorInfo constructor = type.GetConstructor(consDef);

            if (constructor != null)
            {
                // Create the object:
                object ret = constructor.Invoke(consArgs);
                return (ICommunication)ret;
            }
            else
            {
                throw new Exception("Cannot access the constructor of type: "
                    + type.FullName + ". Is the required permission granted? Does the constructor take name as string parameter?");
            }
        }
    }
}
