/*
 * CertificateItem is an NHibernate-mapped entity for one line of a certificate: a code, title,
 * quantity, wmi and okTitle, plus a many-to-one link to its parent Certificate. Quantity is
 * persisted as a string with a comma decimal separator, and QuantityStr exposes the same value to
 * XML with a dot. Validation goes through the IDataErrorInfo indexer, which writes its message
 * into shared state that Error then reports. Clone produces a copy detached from the original's
 * identity and parent.
 */
using System;
using System.Linq;
using System.Xml.Serialization;

using JalvaTor.Framework.model;
using NHibernate;
using NHibernate.Mapping.Attributes;
using System.ComponentModel;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Framework.util;
using System.Text.RegularExpressions;

namespace JalvaTor.ZalsaLio.models {
    /**
     * Модель для хранения позиции сертификата
     */
    [Class(NameType = typeof(CertificateItem), Table = "CERTIFICATE_ITEM", Lazy = false)]
    [XmlRoot("CertificateItem")]
    public class CertificateItem : AbstractModel, IDataErrorInfo {
        /// <summary>
        /// Holds the message from the most recent indexer call; an empty string means that column
        /// passed.
        /// </summary>
        private String _lastError = "";

        public CertificateItem() {
        }

        private int id;

        [XmlIgnore]
        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        public virtual int Id {
            get {
                return id;
            }
            set {
                id = value;
            }
        }

        private int idx;

        [XmlIgnore]
        [Property(Column = "IDX")]
        public virtual int Idx {
            get {
                return idx;
            }
            set {
                idx = value;
            }
        }
        private String code;

        [Property(Column = "CODE", Length=100)]
        [XmlAttribute("code")]
        public virtual String Code {
            get {
                return code;
            }
            set {
                code = value;
            }
        }

        private String title;
        [Property(Column = "TITLE")]
        [CriterionElement(value = Condition.CONTAINS)]
        [XmlAttribute("title")]
        public virtual String Title {
            get {
                return title;
            }
            set {
                title = value;
            }
        }

        private String quantity;
        [XmlIgnore]
        [Property(Column = "QUANTITY", Length = 19)]
        public virtual String Quantity
        {
            get
            {
                return quantity;
            }
            set
            {
                quantity = value;
            }
        }

        /// <summary>
        /// QuantityStr has no Property attribute, so it is not a mapped column; the database sees
        /// only Quantity. It swaps separators in both directions: a stored "12,5" is read as
        /// "12.5", and setting "3.0" stores "3,0".
        /// </summary>
        [XmlAttribute("quantity")]
        public String QuantityStr {
            get {
                if (!string.IsNullOrEmpty(this.quantity))
                {
                    return this.quantity.Replace(",", ".");
                }
                // A null or empty quantity is shown in XML as "0" rather than an empty attribute.
                return "0";
            }
            set {
                this.quantity = value.Replace(".", ",");
            }
        }

        private String wmi;
        [Property(Column = "WMI", Length = 30)]
        [XmlAttribute("wmi")]
        [CriterionElement(value = Condition.CONTAINS)]
        public virtual String Wmi {
            get {
                return wmi;
            }
            set {
                wmi = value;
            }
        }

        private String okTitle;
        [Property(Column = "OKTITLE", Length = 500)]
        [XmlAttribute("okTitle")]
        [CriterionElement(value = Condition.CONTAINS)]
        public virtual String OkTitle
        {
            get
            {
                return okTitle;
            }
            set
            {
                okTitle = value;
            }
        }

        private Certificate certificate;

        [XmlIgnore]
        [ManyToOne(ClassType = typeof(Certificate), Column = "Certificate", Fetch = NHibernate.Mapping.Attributes.FetchMode.Select)]
        public Certificate Certificate  {
            get {
                return certificate;
            }
            set {
                certificate = value;
            }
        }

        /// <summary>
        /// Produces the id in parentheses, for example "(42)"; an item whose Id was reset by Clone
        /// shows "(0)".
        /// </summary>
        public override string getDescription() {
            return "(" + id + ")";
        }

        /// <summary>
        /// Resets _lastError before the switch, so checking a column that passes also clears an
        /// earlier column's message.
        /// </summary>
        public string this[string columnName] {
            get {
                _lastError = "";
                switch(columnName) {
                    case "Code":
                        if (string.IsNullOrEmpty(code)) {
                            _lastError = "Поле код, обязательное поле.";
                        }
                        break;
                    case "Title":
                        if (string.IsNullOrEmpty(title) || (title.Length > 10000)) {
                            _lastError = "Поле описание товара, обязательное поле, не может привышать 10000 символов.";
                        }
                        break;
                    case "Quantity":
                        // The pattern accepts only positive integers without a leading zero: "12"
                        // passes, while "0", "012" and "1,5" fail. A value set through QuantityStr
                        // as "1.5" is stored as "1,5" and so fails here.
                        if (string.IsNullOrEmpty(quantity) || (Regex.Matches(quantity, @"^[1-9]\d*$", RegexOptions.Singleline).Count<1))
                        {
                            _lastError = "Поле количество, обязательное поле, должно быть целым положительным числом.";
                        }
                        break;
                    case "Wmi":
                        // Wmi is optional: null or empty passes, and only text longer than 30
                        // characters is rejected, the same as the column length.
                        if (!String.IsNullOrEmpty(wmi) && wmi.Length > 30) {
                            _lastError = "Текст в поле wmi не может привышать 30 символов.";
                        }
                        break;
                    // Unlisted columns such as OkTitle always pass and also clear _lastError.
                    default:
                        _lastError = "";
                        break;
                }
                return _lastError;
            }
        }

        /// <summary>
        /// Returns only the message from the last column checked through the indexer, not a
        /// combined result for the whole item.
        /// </summary>
        public String Error {
            get {
                return _lastError;
            }
        }

        /// <summary>
        /// After the base copy, Id is set to 0 and Certificate to null. The copy therefore keeps
        /// neither the original's identity nor its parent, and the caller must attach it to a
        /// certificate.
        /// </summary>
        public new CertificateItem Clone() {
            CertificateItem copy = (CertificateItem)base.Clone();
            copy.Id = 0;
            copy.Certificate = null;
            return copy;
        }
    }
}
