// Stand-in for the NHibernate.Mapping.Attributes package (which no registry serves),
// written for this project: turns the mapping attributes into an hbm.xml document.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;

namespace NHibernate.Mapping.Attributes
{
    /// <summary>Writes NHibernate hbm.xml mappings from the attributes of an assembly's classes.</summary>
    public class HbmSerializer
    {
        private const string Ns = "urn:nhibernate-mapping-2.2";

        /// <summary>Shared instance.</summary>
        public static HbmSerializer Default { get; } = new HbmSerializer();

        /// <summary>
        /// Returns a stream at position 0 holding one hibernate-mapping document, with a class
        /// element for each type of <paramref name="assembly"/> that carries <see cref="ClassAttribute"/>.
        /// </summary>
        public MemoryStream Serialize(Assembly assembly)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException(nameof(assembly));
            }

            var stream = new MemoryStream();
            var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true };
            using (var writer = XmlWriter.Create(stream, settings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("hibernate-mapping", Ns);
                foreach (var type in assembly.GetTypes())
                {
                    var mapping = type.GetCustomAttribute<ClassAttribute>(false);
                    if (mapping != null)
                    {
                        WriteClass(writer, type, mapping);
                    }
                }

                writer.WriteEndElement();
                writer.WriteEndDocument();
            }

            stream.Position = 0;
            return stream;
        }

        private static void WriteClass(XmlWriter writer, Type type, ClassAttribute mapping)
        {
            var properties = GetProperties(type);
            var idProperty = properties.FirstOrDefault(p => Get<IdAttribute>(p) != null)
                ?? throw new InvalidOperationException($"{type.FullName} has [Class] but no [Id] property.");

            writer.WriteStartElement("class", Ns);
            Attr(writer, "name", ClassName(mapping.NameType ?? type));
            Attr(writer, "table", mapping.Table);
            Attr(writer, "lazy", mapping.lazy);

            var id = Get<IdAttribute>(idProperty);
            writer.WriteStartElement("id", Ns);
            Attr(writer, "name", id.Name ?? idProperty.Name);
            Attr(writer, "column", id.Column);
            Attr(writer, "type", TypeName(id.TypeType));
            writer.WriteStartElement("generator", Ns);
            Attr(writer, "class", Get<GeneratorAttribute>(idProperty)?.Class ?? "assigned");
            writer.WriteEndElement();
            writer.WriteEndElement();

            foreach (var property in properties.Where(p => p != idProperty))
            {
                WriteMember(writer, type, property);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Only the property, many-to-one and bag mappings (a bag with its key and one-to-many) are
        /// written here, so a property that carries only another mapping attribute, such as set,
        /// list or component, is left out of the document. The real NHibernate.Mapping.Attributes
        /// serializer writes those elements as well.
        /// </summary>
        private static void WriteMember(XmlWriter writer, Type type, PropertyInfo property)
        {
            var simple = Get<PropertyAttribute>(property);
            if (simple != null)
            {
                writer.WriteStartElement("property", Ns);
                Attr(writer, "name", simple.Name ?? property.Name);
                Attr(writer, "column", simple.Column);
                Attr(writer, "length", simple.length);
                Attr(writer, "not-null", simple.notNull);
                Attr(writer, "type", TypeName(simple.TypeType));
                writer.WriteEndElement();
            }

            var manyToOne = Get<ManyToOneAttribute>(property);
            if (manyToOne != null)
            {
                writer.WriteStartElement("many-to-one", Ns);
                Attr(writer, "name", manyToOne.Name ?? property.Name);
                Attr(writer, "class", ClassName(manyToOne.ClassType));
                Attr(writer, "column", manyToOne.Column);
                Attr(writer, "fetch", manyToOne.fetch);
                Attr(writer, "lazy", manyToOne.lazy == Laziness.NoProxy ? "no-proxy" : (object)manyToOne.lazy);
                Attr(writer, "cascade", manyToOne.Cascade);
                Attr(writer, "not-null", manyToOne.notNull);
                writer.WriteEndElement();
            }

            var bag = Get<BagAttribute>(property);
            if (bag != null)
            {
                var oneToMany = Get<OneToManyAttribute>(property)
                    ?? throw new InvalidOperationException($"Bag {type.FullName}.{property.Name} needs [OneToMany].");
                writer.WriteStartElement("bag", Ns);
                Attr(writer, "name", bag.Name ?? property.Name);
                Attr(writer, "inverse", bag.inverse);
                Attr(writer, "cascade", bag.Cascade);
                Attr(writer, "lazy", bag.lazy);
                Attr(writer, "order-by", bag.OrderBy);
                Attr(writer, "fetch", bag.fetch);
                writer.WriteStartElement("key", Ns);
                Attr(writer, "column", Get<KeyAttribute>(property)?.Column);
                writer.WriteEndElement();
                writer.WriteStartElement("one-to-many", Ns);
                Attr(writer, "class", ClassName(oneToMany.ClassType));
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }

        /// <summary>Public instance properties, base classes first, each class in metadata order.</summary>
        private static List<PropertyInfo> GetProperties(Type type)
        {
            var chain = new List<Type>();
            for (var current = type; current != null && current != typeof(object); current = current.BaseType)
            {
                chain.Insert(0, current);
            }

            var seen = new HashSet<string>();
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            return chain
                .SelectMany(t => t.GetProperties(flags).OrderBy(p => p.MetadataToken))
                .Where(p => seen.Add(p.Name))
                .ToList();
        }

        private static T Get<T>(PropertyInfo property) where T : Attribute
        {
            return (T)Attribute.GetCustomAttribute(property, typeof(T), true);
        }

        /// <summary>"Full.Type.Name, AssemblyName", or null for no type.</summary>
        private static string ClassName(Type type)
        {
            return type == null ? null : type.FullName + ", " + type.Assembly.GetName().Name;
        }

        /// <summary>CLR full name for core types (e.g. System.Int32), else the class name.</summary>
        private static string TypeName(Type type)
        {
            type = type == null ? null : Nullable.GetUnderlyingType(type) ?? type;
            return type?.Assembly == typeof(object).Assembly ? type.FullName : ClassName(type);
        }

        /// <summary>Writes an attribute unless the value is null; bools and enums in lower case.</summary>
        private static void Attr(XmlWriter writer, string name, object value)
        {
            if (value != null)
            {
                var text = value is bool || value is Enum ? value.ToString().ToLowerInvariant() : value.ToString();
                writer.WriteAttributeString(name, text);
            }
        }
    }
}
