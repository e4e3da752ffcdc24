/*
 * NHibernate-mapped entity for rows of the PRODUCT table, holding an integer key and a long title.
 */
using System;
using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.ZalsaLio.models
{
  [Class(Table = "PRODUCT", NameType = typeof(Product), Lazy = false)]
  public class Product : AbstractModel
  {
    private Int32 id;
    private String title;


    public Product() { }

    public Product(String title)
    {
      this.title = title;
    }

    /// <summary>
    /// Keys come from NHibernate's increment generator rather than from callers.
    /// </summary>
    [Id(0, Column = "ID", Name = "Id", TypeType = typeof(Int32))]
    [Generator(1, Class = "increment")]
    public virtual Int32 Id
    {
      get { return this.id; }
      set { this.id = value; }
    }

    [Property(0, Column = "TITLE", Length = 10000)]
    [CriterionElement(value = Condition.Ilike)]
    public virtual String Title
    {
      get { return this.title; }
      set { this.title = value; }
    }

    
    /// <summary>
    /// Shows only the key in parentheses, so an id of 42 gives "(42)"; the title is not included.
    /// </summary>
    public override string getDescription()
    {
      return "(" + this.id + ")";
    }
  }
}
