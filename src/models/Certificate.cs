/*
 * Certificate is mapped to the CERTIFICATE table through NHibernate attributes and also serialized
 * as an XML row. Dates are stored as DateTime and exported through string wrapper properties in
 * sortable format. Goods and producers are owned child lists loaded together with the certificate
 * and ordered by IDX. Because those lists are inverse, every child must point back to its
 * certificate, so the XML setters and Clone both set that link. Clone yields a detached copy ready
 * to be saved as a new row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Framework.util.enumeration;
using NHibernate.Mapping.Attributes;

namespace JalvaTor.ZalsaLio.models
{
    /// <summary>
    /// A certificate ("act") of a workplace with its goods and producers. As XML it is a row
    /// element: dates are attributes, goods and producers child elements.
    /// </summary>
    [Class(Table = "CERTIFICATE", NameType = typeof(Certificate), Lazy = false)]
    [XmlRoot("row")]
    public class Certificate : AbstractModel
    {
        /// <summary>
        /// The sortable pattern writes yyyy-MM-ddTHH:mm:ss with no zone offset, so the time kind
        /// does not survive an XML round trip; DateTime.Parse reads it back.
        /// </summary>
        private const string XmlDateFormat = "s";
        private const string DefaultFontSize = "10";

        /// <summary>
        /// Lists start empty, so the XML getters and Clone never see null. A new certificate is of
        /// type ZalsaLio with status FORM.
        /// </summary>
        public Certificate()
        {
            Items = new List<CertificateItem>();
            Producers = new List<Producer>();
            CertificateType = CertificateType.ZalsaLio;
            Status = (int)CertificateStatus.FORM;
            // The chained assignment gives all eight font size fields the default "10".
            FSize6 = FSize7 = FSize8 = FSize9 = FSize10 = FSize11 = FSize12 = FSize13 = DefaultFontSize;
        }

        /// <summary>
        /// The "increment" generator assigns the next value above the current maximum on save. Id
        /// is not exported to XML, so a deserialized certificate keeps Id 0 until saved.
        /// </summary>
        [XmlIgnore]
        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        public virtual int Id { get; set; }

        /// <summary>
        /// Fetched by a join in the same select as the certificate. It is marked for equality
        /// filtering and left out of XML.
        /// </summary>
        [XmlIgnore]
        [ManyToOne(ClassType = typeof(Arm), Column = "ARM", Fetch = FetchMode.Join)]
        [CriterionElement(value = Condition.EQ)]
        public virtual Arm Arm { get; set; }

        /// <summary>
        /// CertificateStatus as a number.
        /// </summary>
        [XmlAttribute("status")]
        [Property(0, Column = "STATUS")]
        [CriterionElement(value = Condition.EQ)]
        public virtual int Status { get; set; }

        /// <summary>
        /// 1 once the central server has received the certificate.
        /// </summary>
        [XmlIgnore]
        [Property(0, Column = "SYNC")]
        public virtual uint Sync { get; set; }

        [XmlAttribute("blankNo")]
        [Property(0, Column = "BLANKNO", Length = 10)]
        public virtual string BlankNo { get; set; }

        /// <summary>
        /// Year digit, three digits of the office, six of the number.
        /// </summary>
        [XmlAttribute("referenceNo")]
        [Property(0, Column = "REFERENCENO", Length = 10)]
        [CriterionElement(value = Condition.LIKE)]
        public virtual string ReferenceNo { get; set; }

        /// <summary>
        /// ReferenceNo of the original of a duplicate.
        /// </summary>
        [XmlAttribute("duplicateFor")]
        [Property(0, Column = "DUPLICATEFOR", Length = 10)]
        public virtual string DuplicateFor { get; set; }

        /// <summary>
        /// ReferenceNo of the duplicate of an original.
        /// </summary>
        [XmlAttribute("hasDuplicate")]
        [Property(0, Column = "HASDUPLICATE", Length = 10)]
        public virtual string HasDuplicate { get; set; }

        /// <summary>
        /// Expert, Sender and Customer are marked for case-insensitive pattern filtering, unlike
        /// ReferenceNo, which uses plain LIKE.
        /// </summary>
        [XmlAttribute("expert")]
        [Property(0, Column = "EXPERT", Length = 500)]
        [CriterionElement(value = Condition.Ilike)]
        public virtual string Expert { get; set; }

        [XmlAttribute("modifierExpert")]
        [Property(0, Column = "MODIFIEREXPERT", Length = 500)]
        public virtual string ModifierExpert { get; set; }

        [XmlAttribute("conclusion")]
        [Property(0, Column = "CONCLUSION", Length = 10000)]
        public virtual string Conclusion { get; set; }

        [XmlAttribute("sender")]
        [Property(0, Column = "SENDER", Length = 6900)]
        [CriterionElement(value = Condition.Ilike)]
        public virtual string Sender { get; set; }

        [XmlAttribute("customer")]
        [Property(0, Column = "CUSTOMER", Length = 6900)]
        [CriterionElement(value = Condition.Ilike)]
        public virtual string Customer { get; set; }

        [XmlAttribute("belmevelInfo")]
        [Property(0, Column = "BELMEVELINFO", Length = 2000)]
        public virtual string BelmevelInfo { get; set; }

        [XmlAttribute("madeIn")]
        [Property(0, Column = "MADEIN", Length = 2000)]
        public virtual string MadeIn { get; set; }

        [XmlAttribute("declaratorFio")]
        [Property(0, Column = "DECLARATORFIO", Length = 500)]
        public virtual string DeclaratorFio { get; set; }

        /// <summary>
        /// Declaration has no string wrapper, so unlike the other dates it never appears in XML.
        /// </summary>
        [XmlIgnore]
        [Property(0, Column = "DECLARATION")]
        public virtual DateTime Declaration { get; set; }

        [XmlIgnore]
        [Property(0, Column = "CERTIFICATETYPE")]
        public virtual CertificateType CertificateType { get; set; }

        [XmlIgnore]
        [Property(0, Column = "CREATED")]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Not mapped to a column, this exists only for XML. Unset Created is written as
        /// DateTime.MinValue in sortable form, and unparsable input makes DateTime.Parse throw
        /// FormatException.
        /// </summary>
        [XmlAttribute("created")]
        public string XmlCreated
        {
            get { return Created.ToString(XmlDateFormat); }
            set { Created = DateTime.Parse(value); }
        }

        [XmlIgnore]
        [Property(0, Column = "MODIFIED")]
        public virtual DateTime Modified { get; set; }

        [XmlAttribute("modified")]
        public string XmlModified
        {
            get { return Modified.ToString(XmlDateFormat); }
            set { Modified = DateTime.Parse(value); }
        }

        [XmlIgnore]
        [Property(0, Column = "ISSUED")]
        public virtual DateTime Issued { get; set; }

        [XmlAttribute("issued")]
        public string XmlIssued
        {
            get { return Issued.ToString(XmlDateFormat); }
            set { Issued = DateTime.Parse(value); }
        }

        [XmlIgnore]
        [Property(0, Column = "PREPARED")]
        public virtual DateTime Prepared { get; set; }

        [XmlAttribute("prepared")]
        public string XmlPrepared
        {
            get { return Prepared.ToString(XmlDateFormat); }
            set { Prepared = DateTime.Parse(value); }
        }

        [XmlIgnore]
        [Property(0, Column = "CONTRACTSIGNED")]
        public virtual DateTime? ContractSigned { get; set; }

        /// <summary>
        /// A null ContractSigned yields a null string, which XmlSerializer leaves out as an
        /// attribute. On reading, a missing or empty attribute gives null again.
        /// </summary>
        [XmlAttribute("contractSigned")]
        public string XmlContractSigned
        {
            get { return ContractSigned == null ? null : ContractSigned.Value.ToString(XmlDateFormat); }
            set { ContractSigned = string.IsNullOrEmpty(value) ? (DateTime?)null : DateTime.Parse(value); }
        }

        /// <summary>
        /// The later of Created and Modified, stored for the list's order and the numbering year.
        /// </summary>
        [XmlIgnore]
        [Property(0, Column = "CREATEDMODIFIED")]
        public virtual DateTime CreatedModified
        {
            // Computed from Created and Modified. For example, Created 10:00 and Modified 12:00
            // return Modified, while an unset Modified (MinValue) falls back to Created. The
            // setter discards the value, so loading a row cannot override the computed result, but
            // saving still writes it to the column.
            get { return Modified > Created ? Modified : Created; }
            set { }
        }

        /// <summary>
        /// The font sizes are kept as strings, are not exported to XML, and all start at "10".
        /// </summary>
        [XmlIgnore]
        [Property(0, Column = "FSIZE6", Length = 10)]
        public virtual string FSize6 { get; set; }

        [XmlIgnore]
        [Property(0, Column = "FSIZE7", Length = 10)]
        public virtual string FSize7 { get; set; }

        [XmlIgnore]
        [Property(0, Column = "FSIZE8", Length = 10)]
        public virtual string FSize8 { get; set; }

        [XmlIgnore]
        [Property(0, Column = "FSIZE9", Length = 10)]
        public virtual string FSize9 { get; set; }

        [XmlIgnore]
        [Property(0, Column = "FSIZE10", Length = 10)]
        public virtual string FSize10 { get; set; }

        [XmlIgnore]
        [Property(0, Column = "FSIZE11", Length = 10)]
        public virtual string FSize11 { get; set; }

        [XmlIgnore]
        [Property(0, Column = "FSIZE12", Length = 10)]
        public virtual string FSize12 { get; set; }

        [XmlIgnore]
        [Property(0, Column = "FSIZE13", Length = 10)]
        public virtual string FSize13 { get; set; }

        /// <summary>
        /// Inverse means each item's own Certificate reference writes the foreign key, so an item
        /// without it is saved unlinked. all-delete-orphan deletes an item's row once it is removed
        /// from this list, and cascades saves and deletes. The list is loaded eagerly and ordered
        /// by IDX.
        /// </summary>
        [XmlIgnore]
        [Bag(0, Name = "Items", Inverse = true, Cascade = "all-delete-orphan", Lazy = CollectionLazy.False, OrderBy = "IDX")]
        [Key(1, Column = "Certificate")]
        [OneToMany(2, ClassType = typeof(CertificateItem))]
        public virtual IList<CertificateItem> Items { get; set; }

        /// <summary>
        /// Same mapping as Items: producers are eager, ordered by IDX, cascaded, and need their
        /// Certificate set.
        /// </summary>
        [XmlIgnore]
        [Bag(0, Name = "Producers", Inverse = true, Cascade = "all-delete-orphan", Lazy = CollectionLazy.False, OrderBy = "IDX")]
        [Key(1, Column = "Certificate")]
        [OneToMany(2, ClassType = typeof(Producer))]
        public virtual IList<Producer> Producers { get; set; }

        /// <summary>
        /// The goods as XML elements; read back, each item points to this certificate.
        /// </summary>
        [XmlElement("CertificateItem")]
        public CertificateItem[] XmlItems
        {
            // Returns a snapshot array, so changing the array does not change Items.
            get { return Items.ToArray(); }
            set
            {
                // The array is copied into a new list. Each element is then pointed at this
                // certificate, which the inverse mapping needs when saving.
                Items = new List<CertificateItem>(value);
                foreach (CertificateItem item in Items)
                {
                    item.Certificate = this;
                }
            }
        }

        [XmlElement("Producer")]
        public Producer[] XmlProducers
        {
            get { return Producers.ToArray(); }
            set
            {
                Producers = new List<Producer>(value);
                foreach (Producer producer in Producers)
                {
                    producer.Certificate = this;
                }
            }
        }

        public virtual CertificateStatus CertificateStatus
        {
            // Converts the stored Status number into the enum. It has no mapping attributes, so it
            // is not a column.
            get { return ExtentionCertificateStatus.GetStatusByValue(Status); }
        }

        /// <summary>
        /// The status's name for the list.
        /// </summary>
        public virtual string CertificateStatusStr
        {
            // Looks up the status's description key in the global resource manager to get the
            // localized name.
            get { return GlobalContextService.GetGlobalResourseManager().GetString(CertificateStatus.GetDescription()); }
        }

        public virtual string CreatedCert
        {
            // Shows the last change time (CreatedModified) as day.month.year with 24-hour hours
            // and minutes.
            get { return CreatedModified.ToString("dd.MM.yyyy HH:mm"); }
        }

        public virtual string PreparedCert
        {
            get { return Prepared.ToString("dd.MM.yyyy"); }
        }

        public virtual bool IsContractSigned
        {
            // True once a contract date is set; there is no separate column for it.
            get { return ContractSigned != null; }
        }

        /// <summary>
        /// The year digit of the reference number.
        /// </summary>
        public virtual string GetRefNoYNr()
        {
            // Takes the first character, so a ReferenceNo of "3001000123" gives "3". Null or empty
            // gives null instead of throwing.
            return string.IsNullOrEmpty(ReferenceNo) ? null : ReferenceNo.Substring(0, 1);
        }

        public override string getDescription()
        {
            // Id 42 with ReferenceNo "3001000123" gives "3001000123(42)". A null ReferenceNo
            // concatenates as empty, giving "(42)".
            return ReferenceNo + "(" + Id + ")";
        }

        /// <summary>
        /// An unsaved copy (Id 0, no duplicate links) with copies of the goods and producers.
        /// </summary>
        public new Certificate Clone()
        {
            // This method hides the base Clone with new, so calling Clone through an AbstractModel
            // reference skips these resets. Id 0 makes the copy save as a new row, and the
            // duplicate links are cleared so the copy is not tied to another certificate.
            Certificate copy = (Certificate)base.Clone();
            copy.Id = 0;
            copy.HasDuplicate = null;
            copy.DuplicateFor = null;
            // The copy gets its own lists, so changing the copy's goods or producers leaves the
            // original's lists untouched. Each cloned child is pointed at the copy, as the inverse
            // mapping requires.
            copy.Items = new List<CertificateItem>();
            foreach (CertificateItem item in Items)
            {
                CertificateItem itemCopy = item.Clone();
                itemCopy.Certificate = copy;
                copy.Items.Add(itemCopy);
            }
            copy.Producers = new List<Producer>();
            foreach (Producer producer in Producers)
            {
                Producer producerCopy = producer.Clone();
                producerCopy.Certificate = copy;
                copy.Producers.Add(producerCopy);
            }
            return copy;
        }
    }
}
