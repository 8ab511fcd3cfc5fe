// The data type jobs. As the host, each job takes the connection's data type (VsDataTypeInst, the
// Informix one) and the static factory, which creates through it, and prints what they give.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

using IBM.Data.Informix;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.WebService.IfxCommon;

namespace Example
{
    public static partial class Jobs
    {
        /// <summary>
        /// The factory over the type names given (default: a few with aliases): class, type name,
        /// declaration, .NET type, Informix type code and the name back from that code.
        /// </summary>
        public static void DataTypes(Context ctx, string[] args)
        {
            VSDataType dataType = ctx.Connection.VsDataTypeInst;
            string[] names = args.Length > 0 ? args : new string[] { "int", "CHAR", "BINARY", "LONG VARBINARY", "SERIAL", "MONEY", "LVARCHAR", "DOUBLE PRECISION", "BLOB", "NOSUCHTYPE" };
            Console.WriteLine("data type in use: " + dataType.GetType().Name);
            Console.WriteLine("name | class | type | bit data | declaration | .NET type | shown as | IfxType | as text | back");
            foreach (string name in names)
            {
                VSDataType type = VSDataType.ClassFactory(name);
                object code = dataType._GetIBMDataDB2EquivalentDtypeEnum(name);
                Console.WriteLine(string.Join(" | ", new string[] {
                    name, type.GetType().Name, type.Type, type.ForBitData.ToString(), type.GetFormalDecl(false, false),
                    dataType._GetVSSystemEquivDataType(name).FullName, dataType._GetVSSystemEquivDataTypeToString(name),
                    code.ToString(), dataType._GetIBMDataDB2EquivalentDtype(name.Trim().ToUpper()) ?? "null",
                    dataType._GetDB2TypeFromIBMDataDB2DtypeEnum((Enum)code) }));
            }
        }

        /// <summary>
        /// The types offered for each .NET type named (e.g. Int64, System.DateTime, String); with no
        /// name, every type the data type in use lists.
        /// </summary>
        public static void DotNetTypes(Context ctx, string[] args)
        {
            VSDataType dataType = ctx.Connection.VsDataTypeInst;
            if (args.Length == 0)
            {
                PrintTypes("all", dataType._GetAllInstancesOfTheDataTypesAsArray());
                return;
            }
            foreach (string name in args)
                PrintTypes(name, dataType._DotNetClassFactory(name));
        }

        /// <summary>
        /// A declaration and a value conversion. Args: type name, then attributes as key=value
        /// (length, precision, scale, unit, start, storage, qualifier, reserve, default, bitdata)
        /// and value=text to convert to the type's value and back to text through a parameter.
        /// </summary>
        public static void TypeDecl(Context ctx, string[] args)
        {
            VSDataType type = VSDataType.ClassFactory(args.Length > 0 ? args[0] : null);
            string value = SetAttributes(type, args);
            Console.WriteLine("class: " + type.GetType().Name);
            Console.WriteLine("declaration: " + type.GetFormalDecl(false, false));
            Console.WriteLine("without extras: " + type.GetFormalDecl(true, false));
            Console.WriteLine("with default: " + type.GetFormalDecl(false, true).Replace("\t", "\\t"));
            if (value != null)
            {
                object converted = type.ConvertValue(value);
                Console.WriteLine("value: " + (converted == null ? "null" : converted.GetType().FullName + " " + ValueText(converted)));
                IfxParameter parameter = new IfxParameter();
                parameter.Value = converted;
                Console.WriteLine("back to text: " + (type.ConvertToString(parameter) ?? "null"));
            }
        }

        /// <summary>
        /// A type with attributes (args as for TypeDecl) copied onto a new one of the same name and
        /// compared, then compared after one change, and written as XML both ways.
        /// </summary>
        public static void TypeCopy(Context ctx, string[] args)
        {
            VSDataType dataType = ctx.Connection.VsDataTypeInst;
            string name = args.Length > 0 ? args[0] : null;
            VSDataType type = VSDataType.ClassFactory(name);
            SetAttributes(type, args);
            VSDataType copy = type.CopyAllAttributes(VSDataType.ClassFactory(name));
            Console.WriteLine("copy compares equal: " + dataType._AreTypesTheSame(type, copy));
            copy.Length = copy.Length + 1;
            Console.WriteLine("after a length change: " + dataType._AreTypesTheSame(type, copy));

            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("COLUMN");
            doc.AppendChild(root);
            type.ToXML(root);
            StringWriter text = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(text);
            type.GetXML(writer);
            writer.Flush();
            XmlDocument written = new XmlDocument();
            written.LoadXml(text.ToString());
            string fromToXml = Elements(root.FirstChild);
            Console.WriteLine("ToXML:  " + fromToXml);
            Console.WriteLine("GetXML: " + text);
            Console.WriteLine("same elements: " + (fromToXml == Elements(written.DocumentElement)));
        }

        /// <summary>
        /// The web service's parameter types: TypeMapping for every Informix type code it maps, then
        /// the SQL type of each .NET type name given (default: a few).
        /// </summary>
        public static void TypeMappings(Context ctx, string[] args)
        {
            List<string> keys = new List<string>();
            foreach (IfxType key in TypeMapping.Mapping.Keys)
                keys.Add(key.ToString());
            keys.Sort(StringComparer.Ordinal);
            foreach (string key in keys)
                Console.WriteLine("IfxType." + key + " -> " + TypeMapping.Mapping[(IfxType)Enum.Parse(typeof(IfxType), key)].FullName);
            string[] names = args.Length > 0 ? args : new string[] { "String", "Int32", "Byte[]", "Single", "System.Int32" };
            foreach (string name in names)
                Console.WriteLine(name + " -> " + Mappings.dotNetToDB2(name));
        }

        private static void PrintTypes(string title, SortedList types)
        {
            Console.WriteLine(title + ": " + types.Count + " types");
            foreach (DictionaryEntry entry in types)
            {
                VSDataType type = (VSDataType)entry.Value;
                Console.WriteLine("  " + entry.Key + " = " + type.GetType().Name + (type.ForBitData ? " (bit data)" : ""));
            }
        }

        /// <summary>Sets the key=value attributes of args (after the type name); returns value= if given.</summary>
        private static string SetAttributes(VSDataType type, string[] args)
        {
            string value = null;
            for (int i = 1; i < args.Length; i++)
            {
                int eq = args[i].IndexOf('=');
                string key = eq < 0 ? args[i] : args[i].Substring(0, eq);
                string text = eq < 0 ? "" : args[i].Substring(eq + 1);
                switch (key.ToLower())
                {
                    case "length": type.Length = int.Parse(text); break;
                    case "precision": type.Precision = int.Parse(text); break;
                    case "scale": type.Scale = int.Parse(text); break;
                    case "unit": type.Unit = text; break;
                    case "start": type.StartIndexForSerial = int.Parse(text); break;
                    case "storage": type.StorageForTextByte = text; break;
                    case "qualifier": type.TimeQualifierForDateTime = text; break;
                    case "reserve": type.ReserveForNVarchar = int.Parse(text); break;
                    case "default": type.DefaultValue = text; break;
                    case "bitdata": type.ForBitData = true; break;
                    case "value": value = text; break;
                    default: throw new ArgumentException("unknown attribute " + key);
                }
            }
            return value;
        }

        /// <summary>An element's name and its children as NAME=text, in order.</summary>
        private static string Elements(XmlNode element)
        {
            StringBuilder text = new StringBuilder(element.Name + ":");
            foreach (XmlNode child in element.ChildNodes)
                text.Append(" " + child.Name + "=" + child.InnerText);
            return text.ToString();
        }

        private static string ValueText(object value)
        {
            byte[] bytes = value as byte[];
            return bytes != null ? BitConverter.ToString(bytes) : Convert.ToString(value);
        }
    }
}
