/*
 * Maps a row of table WMI through NHibernate attributes and names WmiManager as its manager, which
 * fills and searches this table. Title, code and address are capped at 500, 20 and 2000
 * characters.
 */
using System;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.attribute;
using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.ZalsaLio.manager;

namespace JalvaTor.ZalsaLio.models
{
    [ManagerClass(manager = typeof(WmiManager))]
    [Class(Table="WMI", NameType = typeof(Wmicod), Lazy=false)]
    public class Wmicod : AbstractModel
    {
        private int id;
        private string title;
        private string code;
        private string address;


        [Id(0, Column="ID", TypeType=typeof(int), Name="Id")]
        [Generator(1, Class="increment")]
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        [Property(0, Column = "TITLE", Length=500)]
        [CriterionElement(value=Condition.Like)]
        public virtual string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// Tagged for Like, though WmiManager's lookup by code uses a case-insensitive equality
        /// condition instead.
        /// </summary>
        [Property(0, Column = "CODE", Length = 20)]
        [CriterionElement(value = Condition.Like)]
        public virtual string Code
        {
            get { return code; }
            set { code = value; }
        }

        [Property(0, Column = "ADDRESS", Length = 2000)]
        [CriterionElement(value = Condition.Like)]
        public virtual string Address
        {
            get { return address; }
            set { address = value; }
        }

        /// <summary>
        /// Code followed by the id in parentheses: code "A1" with id 3 gives "A1(3)", and a null
        /// code yields "(3)".
        /// </summary>
        public override string getDescription()
        {
            return code + "(" + id + ")";
        }
    }
}
