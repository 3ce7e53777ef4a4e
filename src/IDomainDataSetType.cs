namespace Syrofen.Domain
{
    using System.Collections.Generic;

    /// <summary>
    /// The data set type that the host product hands in.
    /// </summary>
    public interface IDomainDataSetType
    {
        /// <summary>
        /// The element type names, in order.
        /// </summary>
        IEnumerable<string> TypeNames { get; }

        /// <summary>
        /// A type's geometry shape: "Point", "Polyline" or "Polygon".
        /// </summary>
        string GetGeometryShape(string typeName);

        /// <summary>
        /// A type's fields.
        /// </summary>
        IEnumerable<FieldDescriptor> GetFields(string typeName);
    }
}
