/*
 * Limits binary deserialization of project data to an allow-list of types. BindToType resolves
 * each requested name to a Type, then hands it to IsProjectType, which checks arrays and generic
 * arguments recursively. A name that does not resolve, or a type that fails the check, throws
 * SerializationException and stops deserialization.
 */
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
    /// Resolves type names read during binary deserialization, and refuses every type that a
    /// project file does not hold.
    /// </summary>
    public class ProjectSerializeBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type tyType = null;
            var currAssemblyName = Assembly.GetExecutingAssembly().FullName;
            if (typeName.IndexOf("LaserProtect") != -1)
            {
                // Names containing "LaserProtect" are rewritten to "LS" and looked up without the
                // recorded assembly name, so they resolve by the runtime's default search rather
                // than by the assembly stored in the stream.
                typeName = typeName.Replace("LaserProtect", "LS");
                tyType = Type.GetType(typeName);
            }
            else
            {
                tyType = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
            }

            if (tyType == null || !IsProjectType(tyType))
                throw new SerializationException("不支持的数据类型：" + typeName);
            return tyType;
        }

        //项目文件反序列化时只允许的数据类型
        private static bool IsProjectType(Type t)
        {
            if (t.IsArray) return IsProjectType(t.GetElementType());
            if (t.IsGenericType)
            {
                // List<> is the only generic type accepted, and each of its type arguments must
                // pass as well; List<PointF> passes, while Dictionary<,> fails.
                if (t.GetGenericTypeDefinition() != typeof(System.Collections.Generic.List<>)) return false;
                foreach (Type a in t.GetGenericArguments())
                {
                    if (!IsProjectType(a)) return false;
                }
                return true;
            }
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime)) return true;
            if (t == typeof(System.Collections.ArrayList)) return true;
            // Any type from the assembly that defines ProjectSerialize is accepted, along with
            // value types from the assembly that holds PointF.
            if (t.Assembly == typeof(ProjectSerialize).Assembly) return true;
            return t.IsValueType && t.Assembly == typeof(System.Drawing.PointF).Assembly;
        }
    }
}
