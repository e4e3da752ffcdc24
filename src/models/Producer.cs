/*
 * Maps a producer row of a certificate to the PRODUCER table through NHibernate attributes and to
 * an XML Producer element that carries only the title and WMI as attributes, leaving the key, IDX
 * and owning certificate out of the XML.
 */
using System.Xml.Serialization;
using JalvaTor.Framework.model;
using NHibernate.Mapping.Attributes;

namespace JalvaTor.ZalsaLio.models
{
    /// <summary>
    /// A producer row of a certificate.
    /// </summary>
    [Class(Table = "PRODUCER", NameType = typeof(Producer), Lazy = false)]
    [XmlRoot("Producer")]
    public class Producer : AbstractModel
    {
        [XmlIgnore]
        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        public virtual int Id { get; set; }

        [XmlIgnore]
        [Property(Column = "IDX")]
        public virtual int Idx { get; set; }

        [XmlAttribute("title")]
        [Property(Column = "TITLE", Length = 2000)]
        public virtual string Title { get; set; }

        [XmlAttribute("wmi")]
        [Property(Column = "WMI", Length = 30)]
        public virtual string Wmi { get; set; }

        [XmlIgnore]
        [ManyToOne(ClassType = typeof(Certificate), Column = "Certificate", Fetch = FetchMode.Select)]
        public virtual Certificate Certificate { get; set; }

        public override string getDescription()
        {
            return "(" + Id + ")";
        }

        /// <summary>
        /// An unsaved copy with no certificate.
        /// </summary>
        public new Producer Clone()
        {
            // The base copy is cast back; clearing Id and Certificate gives a copy that the
            // increment generator keys afresh when it is saved, and that the caller must attach to
            // a certificate itself.
            Producer producer = (Producer)base.Clone();
            producer.Id = 0;
            producer.Certificate = null;
            return producer;
        }
    }
}
