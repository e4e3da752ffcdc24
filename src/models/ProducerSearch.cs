/*
 * Maps a PRODUCER_SEARCH row, with its ID, TITLE and CODE columns, to an entity that loads eagerly
 * because Lazy is false.
 */
using System;
using JalvaTor.Framework.model;
using NHibernate.Mapping.Attributes;

namespace JalvaTor.ZalsaLio.models
{
    [Class(Table = "PRODUCER_SEARCH", NameType = typeof(ProducerSearch), Lazy = false)]
    public class ProducerSearch : AbstractModel
    {
        private int id;
        private string title;
        private string code;

        public ProducerSearch() { }

        public ProducerSearch(int id, string titles, string codes)
        {
            this.id = id;
            title = titles;
            code = codes;
        }

        /// <summary>
        /// ID is the primary key, mapped as Int32 and exposed as Id; ProducerSearchManager reads
        /// this property's type by reflection to convert lookup keys.
        /// </summary>
        [Id(0, TypeType = typeof(Int32), Column = "ID", Name = "Id")]
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        [Property(0, Column = "TITLE")]
        public virtual string Title
        {
            get { return title; }
            set { title = value; }
        }

        [Property(0, Column = "CODE")]
        public virtual string Code
        {
            get { return code; }
            set { code = value; }
        }

        /// <summary>
        /// The description shows only the id, so id 7 gives "(7)".
        /// </summary>
        public override string getDescription()
        {
            return "(" + id + ")";
        }
    }
}
