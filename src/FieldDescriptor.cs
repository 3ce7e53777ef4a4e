namespace Syrofen.Domain
{
    /// <summary>
    /// A field of an element type: its name, and whether it is the type's geometry field.
    /// </summary>
    public record FieldDescriptor(string Name, bool IsGeometry);
}
