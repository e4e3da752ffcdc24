/*
 * Maps a row of table CONTRAGENT through NHibernate attributes, with an incrementing integer key,
 * a title of up to 1500 characters and an unsigned sign value.
 */
using System;
using JalvaTor.Framework.model;
using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.ZalsaLio.models
{
	[Class(Table = "CONTRAGENT", NameType = typeof(Contragent), Lazy = false)]
	public class Contragent : AbstractModel
    {
        private int id;
        private string title;
        private uint sign;

		[Id(0, Column="ID", TypeType=typeof(int), Name="Id")]
		[Generator(1, Class="increment")]
		public virtual int Id
		{
			get { return id; }
			set { id = value; }
		}

        [Property(0, Column = "TITLE", Length=1500)]
		[CriterionElement(value=Condition.Like)]
        public virtual string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// Tagged for EQ criteria, while Title is tagged for Like.
        /// </summary>
        [Property(0, Column = "SIGN")]
        [CriterionElement(value = Condition.EQ)]
        public virtual uint Sign
        {
            get { return sign; }
            set { sign = value; }
        }

        /// <summary>
        /// Title followed by the id in parentheses, so title "Steel" with id 5 gives "Steel(5)".
        /// </summary>
        public override string getDescription()
        {
            return title + "(" + id + ")";
        }
    }
}
