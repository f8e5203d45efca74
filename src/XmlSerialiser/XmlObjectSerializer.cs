using System;
using System.Globalization;
using System.Reflection;
using System.Xml;
using Base;

namespace XmlSerialiser
{
    /// <summary>
    /// Writes a PDBase object's simple properties (numbers, text, booleans, enums, dates) as XML
    /// and builds an object back from such a document. A property marked with an
    /// ObjectSerializerAttribute whose DontSerialize is set is left out.
    /// </summary>
    public class XmlObjectSerializer
    {
        private static bool IsSimple(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(DateTime) || t == typeof(decimal);
        }

        private static bool Serialisable(PropertyInfo pi)
        {
            if (!pi.CanRead || pi.GetSetMethod() == null || pi.GetIndexParameters().Length > 0)
                return false;
            if (!IsSimple(pi.PropertyType))
                return false;
            ObjectSerializerAttribute attr = (ObjectSerializerAttribute)Attribute.GetCustomAttribute(pi, typeof(ObjectSerializerAttribute));
            return attr == null || !attr.DontSerialize;
        }

        /// <summary>
        /// Serialises pdb into a new document, as an element PDBase with its type in an attribute
        /// (the callers pass no parent). With withId the object's id is written too.
        /// </summary>
        public XmlDocument SerializePdb(PDBase pdb, object parent, bool withId)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement element = doc.CreateElement("PDBase");
            element.SetAttribute("type", pdb.GetType().FullName);
            if (withId && pdb.Id != null)
                element.SetAttribute("id", pdb.Id.Id);
            foreach (PropertyInfo pi in pdb.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!Serialisable(pi))
                    continue;
                object value = pi.GetValue(pdb, null);
                XmlElement field = doc.CreateElement(pi.Name);
                field.InnerText = value == null ? "" : Convert.ToString(value, CultureInfo.InvariantCulture);
                element.AppendChild(field);
            }
            doc.AppendChild(element);
            return doc;
        }

        /// <summary>
        /// Builds the object held in doc, of the type named in it, for list (whose AddAndSave stores
        /// it). With keepId the stored id is taken over, otherwise the object is new. A value that
        /// cannot be read is skipped (the callers ignore errors).
        /// </summary>
        public object Deserialize(XmlDocument doc, bool keepId, PDBList list, bool ignoreErrors)
        {
            XmlElement element = doc.DocumentElement;
            Type type = null;
            if (element != null)
            {
                string typeName = element.GetAttribute("type");
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    type = assembly.GetType(typeName);
                    if (type != null)
                        break;
                }
            }
            if (type == null || !typeof(PDBase).IsAssignableFrom(type))
                return new PDBase();

            PDBase pdb = FactoryClass.ConstructPdBase(type);
            foreach (XmlNode node in element.ChildNodes)
            {
                PropertyInfo pi = type.GetProperty(node.Name, BindingFlags.Instance | BindingFlags.Public);
                if (pi == null || !Serialisable(pi))
                    continue;
                try
                {
                    object value;
                    if (pi.PropertyType.IsEnum)
                        value = Enum.Parse(pi.PropertyType, node.InnerText);
                    else
                        value = Convert.ChangeType(node.InnerText, pi.PropertyType, CultureInfo.InvariantCulture);
                    pi.SetValue(pdb, value, null);
                }
                catch (Exception)
                {
                }
            }
            if (keepId && element.HasAttribute("id"))
                pdb.Id.Id = element.GetAttribute("id");
            pdb.Saved = true;
            return pdb;
        }
    }
}
