// Stand-in for the NHibernate.Mapping.Attributes package (which no registry serves),
// written for this project: the mapping attributes its model classes use.
using System;

namespace NHibernate.Mapping.Attributes
{
    /// <summary>Fetch strategy of a many-to-one association.</summary>
    public enum FetchMode
    {
        Select,
        Join
    }

    /// <summary>Laziness of a many-to-one association.</summary>
    public enum Laziness
    {
        False,
        Proxy,
        NoProxy
    }

    /// <summary>Laziness of a collection.</summary>
    public enum CollectionLazy
    {
        True,
        False,
        Extra
    }

    /// <summary>Fetch strategy of a collection.</summary>
    public enum CollectionFetchMode
    {
        Select,
        Join,
        Subselect
    }

    /// <summary>Base of the member attributes.</summary>
    public abstract class MemberMappingAttribute : Attribute
    {
        protected MemberMappingAttribute(int position)
        {
            Position = position;
        }

        /// <summary>Ordering index among the mapping attributes of one member.</summary>
        public int Position { get; }
    }

    /// <summary>Maps a class to a table. Unset optional values are not written.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ClassAttribute : Attribute
    {
        internal bool? lazy;

        public string Table { get; set; }

        /// <summary>Mapped type; defaults to the class carrying the attribute.</summary>
        public Type NameType { get; set; }

        public bool Lazy { get => lazy ?? true; set => lazy = value; }
    }

    /// <summary>Maps the identifier property.</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class IdAttribute : MemberMappingAttribute
    {
        public IdAttribute() : base(0) { }
        public IdAttribute(int position) : base(position) { }

        /// <summary>Property name; defaults to the member name.</summary>
        public string Name { get; set; }
        public string Column { get; set; }
        public Type TypeType { get; set; }
    }

    /// <summary>Identifier generator; an id without one is assigned.</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class GeneratorAttribute : MemberMappingAttribute
    {
        public GeneratorAttribute() : base(0) { }
        public GeneratorAttribute(int position) : base(position) { }

        /// <summary>Generator class, e.g. "increment".</summary>
        public string Class { get; set; }
    }

    /// <summary>Maps a simple property to a column.</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class PropertyAttribute : MemberMappingAttribute
    {
        internal int? length;
        internal bool? notNull;

        public PropertyAttribute() : base(0) { }
        public PropertyAttribute(int position) : base(position) { }

        /// <summary>Property name; defaults to the member name.</summary>
        public string Name { get; set; }
        public string Column { get; set; }
        public int Length { get => length ?? 0; set => length = value; }
        public bool NotNull { get => notNull ?? false; set => notNull = value; }

        /// <summary>Property type; NHibernate infers it when not set.</summary>
        public Type TypeType { get; set; }
    }

    /// <summary>Maps a many-to-one association.</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class ManyToOneAttribute : MemberMappingAttribute
    {
        internal FetchMode? fetch;
        internal Laziness? lazy;
        internal bool? notNull;

        public ManyToOneAttribute() : base(0) { }
        public ManyToOneAttribute(int position) : base(position) { }

        /// <summary>Property name; defaults to the member name.</summary>
        public string Name { get; set; }
        public Type ClassType { get; set; }
        public string Column { get; set; }
        public FetchMode Fetch { get => fetch ?? FetchMode.Select; set => fetch = value; }
        public Laziness Lazy { get => lazy ?? Laziness.Proxy; set => lazy = value; }
        public string Cascade { get; set; }
        public bool NotNull { get => notNull ?? false; set => notNull = value; }
    }

    /// <summary>Maps a bag; its member also needs <see cref="KeyAttribute"/> and <see cref="OneToManyAttribute"/>.</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class BagAttribute : MemberMappingAttribute
    {
        internal bool? inverse;
        internal CollectionLazy? lazy;
        internal CollectionFetchMode? fetch;

        public BagAttribute() : base(0) { }
        public BagAttribute(int position) : base(position) { }

        /// <summary>Property name; defaults to the member name.</summary>
        public string Name { get; set; }
        public bool Inverse { get => inverse ?? false; set => inverse = value; }
        public string Cascade { get; set; }
        public CollectionLazy Lazy { get => lazy ?? CollectionLazy.True; set => lazy = value; }

        /// <summary>SQL ORDER BY clause used when loading the collection.</summary>
        public string OrderBy { get; set; }
        public CollectionFetchMode Fetch { get => fetch ?? CollectionFetchMode.Select; set => fetch = value; }
    }

    /// <summary>Foreign key column of a collection, in the child table.</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class KeyAttribute : MemberMappingAttribute
    {
        public KeyAttribute() : base(0) { }
        public KeyAttribute(int position) : base(position) { }

        public string Column { get; set; }
    }

    /// <summary>Element class of a one-to-many collection.</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class OneToManyAttribute : MemberMappingAttribute
    {
        public OneToManyAttribute() : base(0) { }
        public OneToManyAttribute(int position) : base(position) { }

        public Type ClassType { get; set; }
    }
}
