/*
 * Maps a row of table COD_OK through NHibernate attributes and names OkcodManager as its manager
 * class; code holds up to 12 characters and title up to 500.
 */
using System;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.attribute;
using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.ZalsaLio.manager;

namespace JalvaTor.ZalsaLio.models
{
    [ManagerClass(manager = typeof(OkcodManager))]
    [Class(Table = "COD_OK", NameType = typeof(Okcod), Lazy = false)]
    public class Okcod : AbstractModel
    {
        private int id;
        private string code;
        private string title;

        /// <summary>
        /// The increment generator assigns the next integer key on insert, so Id keeps the int
        /// default 0 until the object is saved.
        /// </summary>
        [Id(0, Column = "ID", TypeType = typeof(int), Name = "Id")]
        [Generator(1, Class = "increment")]
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        [Property(0, Column = "CODE", Length = 12)]
        [CriterionElement(value = Condition.Like)]
        public virtual string Code
        {
            get { return code; }
            set { code = value; }
        }

        [Property(0, Column = "TITLE", Length = 500)]
        [CriterionElement(value = Condition.Like)]
        public virtual string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// Gives only the id in parentheses, such as "(7)" for id 7, and leaves out code and title.
        /// </summary>
        public override string getDescription()
        {
            return "(" + id + ")";
        }
    }
}
