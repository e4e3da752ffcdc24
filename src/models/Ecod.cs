/*
 * Maps rows of table COD_E_PACKAGETYPE to an NHibernate entity with id, code, title and type
 * columns, loaded non-lazily.
 */
using System;
using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.ZalsaLio.manager;

namespace JalvaTor.ZalsaLio.models
{
	[ManagerClass(manager = typeof(CodEManager))]
	[Class(Table = "COD_E_PACKAGETYPE", NameType = typeof (Ecod), Lazy = false)]
	public class Ecod : AbstractModel
	{
		private int id;
		private int code;
		private string title;
		private int type;


		public Ecod()
		{
			// Type starts at 1 on every construction path, because the title constructor chains
			// here through this().
			type = 1;
		}

		public Ecod(string title) : this()
		{
			code = 0;
			this.title = title;
		}


		/// <summary>
		/// The "increment" generator has NHibernate assign new ids as the table's current maximum
		/// plus one.
		/// </summary>
		[Id(0, Name = "Id", TypeType = typeof (Int32), Column = "ID")]
		[Generator(1, Class = "increment")]
		public virtual int Id
		{
			get { return id; }
			set { id = value; }
		}

		[Property(Column = "CODE")]
		public virtual int Code
		{
			get { return code; }
			set { code = value; }
		}

		[Property(Column = "TITLE")]
		[CriterionElement(value = Condition.LIKE)]
		public virtual string Title
		{
			get { return title; }
			set { title = value; }
		}

		[Property(Column = "TYPE")]
		public virtual int Type
		{
			get { return type; }
			set { type = value; }
		}

		public override string getDescription()
		{
			// Joins code and id, leaving out title; code 7 with id 3 gives "7(3)".
			return code + "(" + id + ")";
		}
	}
}
