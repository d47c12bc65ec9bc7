using System;
using System.Windows.Forms;
using System.Net.Sockets;
using Microsoft.Reporting.WinForms;
using System.Runtime.Serialization;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

namespace RALTAVEL
{
    /// <summary>
    /// Resolves type names read during binary deserialization.
    /// </summary>
    public class ProjectSerializeBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type tyType = null;
            var currAssemblyName = Assembly.GetExecutingAssembly().FullName;
            // Names containing "LaserProtect" get "LS" instead and resolve without the stream's
            // assembly name; all others keep it.
            if (typeName.IndexOf("LaserProtect") != -1)
            {
                typeName = typeName.Replace("LaserProtect", "LS");
                tyType = Type.GetType(typeName);
            }
            else
            {
                tyType = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
            }

            return tyType;
        }
    }
}
