/*
 * Tests the data type classes of an Informix connection. Most tests call Connect first, so that
 * the static VSDataType.ClassFactory creates Informix type classes. The tests check how the
 * factory handles names (trimming, case, aliases, FOR BIT DATA), the lookups between type names,
 * system types and IfxType, and the lists of types offered per .NET type. They also check
 * declarations built from attributes, converting values to and from strings, copying and comparing
 * types, two XML writers that must agree, and the static web service and .NET-to-SQL mapping
 * tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using IBM.Data.Informix;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.WebService.IfxCommon;
using Xunit;

namespace Tests
{
    /// <summary>The data types of an Informix connection: factory, lookups, declarations, values, copies, XML, mappings.</summary>
    public class DataTypeTests
    {
        /// <summary>The connection's data type, which the static factory creates through.</summary>
        private static VSDataType Connect()
        {
            return Server.Connect().VsDataTypeInst;
        }

        /// <summary>Sets "key=value;..." attributes as the TypeDecl job does.</summary>
        private static VSDataType Create(string name, string attributes)
        {
            VSDataType type = VSDataType.ClassFactory(name);
            // Attributes are applied left to right, so a repeated key overwrites the earlier one
            // and the order of setters can matter. A null or empty string sets nothing.
            foreach (string pair in (attributes ?? "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Splits on '=', so a value cannot itself contain '='. Spaces in a value are kept,
                // as in "storage= bs1 ".
                string[] kv = pair.Split('=');
                switch (kv[0])
                {
                    case "length": type.Length = int.Parse(kv[1]); break;
                    case "precision": type.Precision = int.Parse(kv[1]); break;
                    case "scale": type.Scale = int.Parse(kv[1]); break;
                    case "start": type.StartIndexForSerial = int.Parse(kv[1]); break;
                    case "storage": type.StorageForTextByte = kv[1]; break;
                    case "qualifier": type.TimeQualifierForDateTime = kv[1]; break;
                    case "reserve": type.ReserveForNVarchar = int.Parse(kv[1]); break;
                    case "default": type.DefaultValue = kv[1]; break;
                    // An unknown key throws, so a misspelled attribute in the test data fails the
                    // test instead of being ignored.
                    default: throw new ArgumentException(kv[0]);
                }
            }
            return type;
        }

        /// <summary>
        /// Names are trimmed and matched without regard to case (" char ", "money"), and aliases
        /// map to one class (int to INTEGER, CHARACTER VARYING to VARCHAR). BINARY and LONG
        /// VARBINARY become character types with ForBitData set. An unknown name gives the base
        /// VSDataTypeIfx holding the name in upper case.
        /// </summary>
        [Theory]
        [InlineData("int", "IBMDB2Integer", "INTEGER", false)]
        [InlineData(" char ", "IBMDB2Character", "CHARACTER", false)]
        [InlineData("BINARY", "IBMDB2Character", "CHARACTER", true)]
        [InlineData("LONG VARBINARY", "IBMDB2LongVarChar", "LONG VARCHAR", true)]
        [InlineData("CHARACTER VARYING", "IBMDB2VarChar", "VARCHAR", false)]
        [InlineData("SERIAL", "IBMIfxSerial", "SERIAL", false)]
        [InlineData("money", "IBMIfxMoney", "MONEY", false)]
        [InlineData("LVARCHAR", "IBMIfxLVarchar", "LVARCHAR", false)]
        [InlineData("DOUBLE PRECISION", "IBMIfxDoublePrecision", "DOUBLE PRECISION", false)]
        [InlineData("CLOB", "IBMDB2Clob", "CLOB", false)]
        [InlineData("nosuch", "VSDataTypeIfx", "NOSUCH", false)]
        public void DataTypes_StaticFactoryCreatesThroughTheInformixDataType(string name, string className, string typeName, bool bitData)
        {
            VSDataType dataType = Connect();
            Assert.Equal("VSDataTypeIfx", dataType.GetType().Name);

            VSDataType type = VSDataType.ClassFactory(name);
            Assert.Equal(className, type.GetType().Name);
            Assert.Equal(typeName, type.Type);
            Assert.Equal(bitData, type.ForBitData);
            // The instance factory on the connection's data type must give the same class as the
            // static one.
            Assert.Equal(className, dataType._ClassFactory(name).GetType().Name);
        }

        /// <summary>
        /// CHAR(10) FOR BIT DATA maps to IfxType.Binary, and Binary maps back to VARCHAR, so the
        /// round trip does not give back the original name. The bit-data cases give a bare enum
        /// name where the others give a fully qualified one.
        /// </summary>
        [Theory]
        [InlineData("SERIAL8", typeof(long), "long", IfxType.BigInt, "IBM.Data.Informix.IfxType.BigInt", "BIGINT")]
        [InlineData("CHAR(10) FOR BIT DATA", typeof(string), "string", IfxType.Binary, "Binary", "VARCHAR")]
        [InlineData("LONG VARCHAR FOR BIT DATA", typeof(string), "string", IfxType.LongVarBinary, "LongVarBinary", "LONG VARBINARY")]
        [InlineData("FLOAT", typeof(double), "double", IfxType.Float, "IBM.Data.Informix.IfxType.Float", "FLOAT")]
        public void DataTypes_LookupsOfTheInformixDataType(string name, Type system, string shown, IfxType code, string codeText, string back)
        {
            VSDataType dataType = Connect();

            Assert.Equal(system, dataType._GetVSSystemEquivDataType(name));
            Assert.Equal(shown, dataType._GetVSSystemEquivDataTypeToString(name));
            Assert.Equal(code, dataType._GetIBMDataDB2EquivalentDtypeEnum(name));
            Assert.Equal(codeText, dataType._GetIBMDataDB2EquivalentDtype(name));
            Assert.Equal(back, dataType._GetDB2TypeFromIBMDataDB2DtypeEnum(code));
        }

        [Fact]
        public void DotNetTypes_OffersTheTypesOfADotNetTypeElseAll()
        {
            VSDataType dataType = Connect();
            SortedList all = dataType._GetAllInstancesOfTheDataTypesAsArray();
            // The full set has 31 types, keyed by type name in a SortedList.
            Assert.Equal(31, all.Count);
            Assert.Equal("IBMIfxSerial8", all["SERIAL8"].GetType().Name);

            // Keys come back sorted because the result is a SortedList: Int64 gives BIGINT, INT8
            // and SERIAL8.
            SortedList longs = dataType._DotNetClassFactory("Int64");
            Assert.Equal(new object[] { "BIGINT", "INT8", "SERIAL8" }, new ArrayList(longs.Keys).ToArray());
            Assert.Equal("IBMIfxInt8", longs["INT8"].GetType().Name);

            SortedList strings = dataType._DotNetClassFactory("String");
            Assert.Equal(new object[] { "BOOLEAN", "CHARACTER", "CLOB", "DBCLOB", "GRAPHIC", "INTERVAL", "LONG VARCHAR", "LONG VARGRAPHIC", "LVARCHAR", "NCHAR", "NVARCHAR", "TEXT", "VARCHAR", "VARGRAPHIC" }, new ArrayList(strings.Keys).ToArray());
            // The offered instances carry default sizes: VARCHAR has length 254, and DECIMAL below
            // has precision 31.
            Assert.Equal(254, ((VSDataType)strings["VARCHAR"]).Length);

            SortedList decimals = dataType._DotNetClassFactory("System.Decimal");
            Assert.Equal(new object[] { "DECIMAL", "MONEY" }, new ArrayList(decimals.Keys).ToArray());
            Assert.Equal(31, ((VSDataType)decimals["DECIMAL"]).Precision);

            // Byte[] offers BLOB and BYTE, plus three character types that all have ForBitData
            // set.
            SortedList bytes = dataType._DotNetClassFactory("Byte[]");
            Assert.Equal(new object[] { "BLOB", "BYTE", "CHARACTER", "LONG VARCHAR", "VARCHAR" }, new ArrayList(bytes.Keys).ToArray());
            foreach (string key in new string[] { "CHARACTER", "LONG VARCHAR", "VARCHAR" })
                Assert.True(((VSDataType)bytes[key]).ForBitData);

            // An unresolved name gives every type.
            Assert.Equal(all.Count, dataType._DotNetClassFactory("NoSuchType").Count);
        }

        /// <summary>
        /// MONEY shows how precision and scale interact. "precision=8;scale=2" gives (8,2). Setting
        /// scale before precision loses it, giving (8,0). Precision 8, then scale 4, then precision
        /// 2 gives (2,2), so scale is pulled down to the new precision. A SERIAL start of 0 is left
        /// out. TEXT defaults to NULL and DATETIME to CURRENT, and the storage name is trimmed.
        /// </summary>
        [Theory]
        [InlineData("MONEY", "precision=8;scale=2;default=0", "MONEY ( 8,2 )", "MONEY ( 8,2 )\tDEFAULT\t0")]
        [InlineData("MONEY", "scale=2;precision=8", "MONEY ( 8,0 )", null)]
        [InlineData("MONEY", "precision=8;scale=4;precision=2", "MONEY ( 2,2 )", null)]
        [InlineData("MONEY", "", "MONEY", null)]
        [InlineData("SERIAL", "start=100", "SERIAL ( 100 )", "SERIAL ( 100 )")]
        [InlineData("SERIAL8", "start=0", "SERIAL8", null)]
        [InlineData("TEXT", "storage= bs1 ", "TEXT IN bs1", "TEXT IN bs1\tDEFAULT\tNULL")]
        [InlineData("BYTE", "", "BYTE", null)]
        [InlineData("DATETIME", "qualifier=YEAR TO SECOND", "DATETIME YEAR TO SECOND", "DATETIME YEAR TO SECOND\tDEFAULT\tCURRENT")]
        [InlineData("INTERVAL", "qualifier=DAY TO HOUR", "INTERVAL DAY TO HOUR", null)]
        [InlineData("NVARCHAR", "length=100;reserve=10", "NVARCHAR ( 100,10 )", null)]
        [InlineData("LVARCHAR", "length=2048", "LVARCHAR ( 2048 )", null)]
        [InlineData("VARCHAR", "length=20;default='x'", "VARCHAR(20)", "VARCHAR(20)\tDEFAULT\t'x'")]
        [InlineData("BINARY", "length=4", "CHARACTER(4) FOR BIT DATA", null)]
        [InlineData("DECIMAL", "precision=10;scale=2", "DECIMAL(10,2)", null)]
        [InlineData("FLOAT", "precision=53", "FLOAT(53)", null)]
        [InlineData("BLOB", "", "BLOB(1M)", null)]
        [InlineData("DOUBLE PRECISION", "", "DOUBLE PRECISION", null)]
        [InlineData("LONG VARCHAR", "length=10", "LONG VARCHAR", null)]
        public void TypeDecl_DeclarationText(string name, string attributes, string decl, string withDefault)
        {
            // Called only for its side effect, so that ClassFactory inside Create builds Informix
            // types.
            Connect();
            VSDataType type = Create(name, attributes);

            // The first flag pair leaves out the default. With the second flag true, the
            // tab-separated DEFAULT clause is appended.
            Assert.Equal(decl, type.GetFormalDecl(false, false));
            if (withDefault != null)
                Assert.Equal(withDefault, type.GetFormalDecl(false, true));
        }

        /// <summary>
        /// Text that cannot be parsed gives a null value and then a null string. TIME becomes a
        /// TimeSpan, and BLOB text becomes a byte[] that converts back to the same text.
        /// </summary>
        [Theory]
        [InlineData("MONEY", "12.50", typeof(decimal), "12.50")]
        [InlineData("MONEY", "abc", null, null)]
        [InlineData("SERIAL", "7", typeof(int), "7")]
        [InlineData("TIME", "10:20:30", typeof(TimeSpan), "10:20:30")]
        [InlineData("BLOB", "hi", typeof(byte[]), "hi")]
        [InlineData("VARCHAR", "abc", typeof(string), "abc")]
        [InlineData("CLOB", "abc", typeof(string), "abc")]
        [InlineData("DOUBLE PRECISION", "x", null, null)]
        public void TypeDecl_ValueConversion(string name, string text, Type valueType, string back)
        {
            Connect();
            VSDataType type = VSDataType.ClassFactory(name);

            object value = type.ConvertValue(text);
            Assert.Equal(valueType, value == null ? null : value.GetType());
            // ConvertToString reads the value from an IfxParameter, so the converted value is
            // carried through one.
            IfxParameter parameter = new IfxParameter();
            parameter.Value = value;
            Assert.Equal(back, type.ConvertToString(parameter));
        }

        [Theory]
        [InlineData("DATETIME", "qualifier=YEAR TO DAY;storage= x ;start=5;reserve=2;default='a'")]
        [InlineData("VARCHAR", "length=10")]
        public void TypeCopy_CopyComparesEqualAndXmlWritersAgree(string name, string attributes)
        {
            VSDataType dataType = Connect();
            VSDataType type = Create(name, attributes);

            // Copies every attribute into a fresh instance of the same type; the comparisons use
            // the returned object.
            VSDataType copy = type.CopyAllAttributes(VSDataType.ClassFactory(name));
            Assert.True(dataType._AreTypesTheSame(type, copy));
            // The comparison must agree whether it is called on the connection's data type or on
            // the type itself.
            Assert.True(type._AreTypesTheSame(type, copy));
            // Raising scale by 1 and precision by 2 must make the types compare as different.
            copy.Scale = copy.Scale + 1;
            copy.Precision = copy.Precision + 2;
            Assert.False(dataType._AreTypesTheSame(type, copy));

            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("COLUMN");
            doc.AppendChild(root);
            // ToXML appends a child element under root, while GetXML writes the same type to an
            // XmlWriter. Both must give the same element name and the same children in the same
            // order.
            type.ToXML(root);
            StringWriter text = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(text);
            type.GetXML(writer);
            writer.Flush();
            XmlDocument written = new XmlDocument();
            written.LoadXml(text.ToString());
            Assert.Equal(Elements(root.FirstChild), Elements(written.DocumentElement));
            Assert.Contains("TYPENAME=" + type.Type, Elements(written.DocumentElement));
        }

        /// <summary>
        /// Flattens an element into its name followed by "childname=innertext" for each child, in
        /// document order, so the order of children affects equality.
        /// </summary>
        private static List<string> Elements(XmlNode element)
        {
            List<string> list = new List<string> { element.Name };
            foreach (XmlNode child in element.ChildNodes)
                list.Add(child.Name + "=" + child.InnerText);
            return list;
        }

        [Fact]
        public void TypeMappings_WebServiceParameterTypes()
        {
            // The web service mapping has exactly 17 IfxType entries; VarChar and LVarChar both
            // map to string.
            Assert.Equal(17, TypeMapping.Mapping.Count);
            Assert.Equal(typeof(string), TypeMapping.Mapping[IfxType.VarChar]);
            Assert.Equal(typeof(string), TypeMapping.Mapping[IfxType.LVarChar]);
            Assert.Equal(typeof(int), TypeMapping.Mapping[IfxType.Serial]);
            Assert.Equal(typeof(double), TypeMapping.Mapping[IfxType.Float]);
        }

        [Theory]
        [InlineData("Byte[]", "BLOB")]
        [InlineData("System.Int32", "VARCHAR")]
        public void TypeMappings_DotNetToSqlType(string dotNetName, string sqlType)
        {
            // Byte[] maps to BLOB, while System.Int32 maps to VARCHAR.
            Assert.Equal(sqlType, Mappings.dotNetToDB2(dotNetName));
        }
    }
}
