/*
 * Reads element types from standard input and writes their map driver as indented XML to standard
 * output, in 3D when the first argument is "3d".
 */
#:project ../src
// Plays the host product's part, as the README tells.
using System.Xml;
using Syrofen.Domain;
using Syrofen.Water.DataExchange.IModelPlugIn;

// "Junction Point Label Geometry" keys Junction to all four tokens: index 1 is the shape and the
// later ones are fields; a repeated type name throws.
Dictionary<string, string[]> types = Console.In.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(line => line.Split(' ')).ToDictionary(type => type[0]);
using XmlWriter writer = XmlWriter.Create(Console.Out, new XmlWriterSettings { Indent = true });
new WaterMapDriverBuilder().Build(new DataSetType(types), args.FirstOrDefault() == "3d", writer);

class DataSetType(Dictionary<string, string[]> types) : IDomainDataSetType
{
    public IEnumerable<string> TypeNames => types.Keys;

    public string GetGeometryShape(string typeName) => types[typeName][1];

    public IEnumerable<FieldDescriptor> GetFields(string typeName) =>
        types[typeName].Skip(2).Select(field => new FieldDescriptor(field, field == "Geometry"));
}
