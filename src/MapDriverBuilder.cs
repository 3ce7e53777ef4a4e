namespace Syrofen.Domain.DataExchange.IModelPlugIn
{
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Writes the map driver: how the export carries over each field of each element type.
    /// </summary>
    public class MapDriverBuilder
    {
        /// <summary>
        /// Writes one map for each element type, with one field instance for each field.
        /// </summary>
        public void Build(IDomainDataSetType dataSetType, bool use3D, XmlWriter writer)
        {
            writer.WriteStartElement("mapdriver");
            foreach (string typeName in dataSetType.TypeNames)
            {
                writer.WriteStartElement("map");
                writer.WriteAttributeString("typename", typeName);
                foreach (FieldDescriptor fd in dataSetType.GetFields(typeName))
                {
                    KeyValuePair<string, string> transformationClassName = fd.IsGeometry
                        ? GetGeometryTransformationAssemblyClassName(dataSetType, typeName, use3D)
                        : default;
                    writer.WriteStartElement("fieldinstance");
                    AddFieldInstanceImpl(fd, typeName, use3D, writer, transformationClassName);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the field's name and, when one was chosen, its transformation class name.
        /// </summary>
        protected virtual void AddFieldInstanceImpl(FieldDescriptor fd, string typeName, bool use3D, XmlWriter writer, KeyValuePair<string, string> transformationClassName)
        {
            writer.WriteAttributeString("fieldname", fd.Name);
            if (!string.IsNullOrEmpty(transformationClassName.Value))
            {
                writer.WriteAttributeString("transformationclassname", transformationClassName.Value);
            }
        }

        /// <summary>
        /// Chooses the 2D or 3D transformation of the type's shape, in the plug-in's own assembly.
        /// </summary>
        protected virtual KeyValuePair<string, string> GetGeometryTransformationAssemblyClassName(IDomainDataSetType dataSetType, string typeName, bool use3D)
        {
            return new KeyValuePair<string, string>(null, "Syrofen.Domain.DataExchange.IModelPlugIn.Geometry" + dataSetType.GetGeometryShape(typeName) + (use3D ? "3D" : "2D") + "DataTransformation");
        }
    }
}
