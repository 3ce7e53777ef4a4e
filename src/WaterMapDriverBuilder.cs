/*
 * Extends a map driver builder for water networks by choosing geometry transformation class names
 * per element type in 3D mode and by writing extra XML attributes that name the elevation and
 * diameter fields for some transformations. For those transformation names, AddFieldInstanceImpl
 * adds attributes after the base output.
 */
namespace Syrofen.Water.DataExchange.IModelPlugIn
{
    using Syrofen.Domain;
    using Syrofen.Domain.DataExchange.IModelPlugIn;
    using System;
    using System.Collections.Generic;
    using System.Xml;

    public class WaterMapDriverBuilder : MapDriverBuilder
    {
        protected override void AddFieldInstanceImpl(FieldDescriptor fd, string typeName, bool use3D, XmlWriter writer, KeyValuePair<string, string> transformationClassName)
        {
            // The base call must leave its element open, because the attributes written below
            // attach to whatever start element the writer currently has open.
            base.AddFieldInstanceImpl(fd, typeName, use3D, writer, transformationClassName);
            // A null or empty class name leaves only the base output; the pair's Key is ignored
            // and Value is matched exactly and case-sensitively.
            if (!string.IsNullOrEmpty(transformationClassName.Value))
            {
                // Polylines get both node elevation and link diameter sources, points get
                // elevation only, and the pump station polygon reads its elevation from the same
                // node elevation field.
                if (transformationClassName.Value.Equals("Syrofen.Domain.DataExchange.IModelPlugIn.GeometryPolyline3DDataTransformation"))
                {
                    writer.WriteAttributeString("nodeelevationfieldname", "Physical_NodeElevation");
                    writer.WriteAttributeString("nodeelevationalternativetypename", "Physical");
                    writer.WriteAttributeString("linkdiameterfieldname", "Physical_PipeDiameter");
                    writer.WriteAttributeString("linkdiameteralternativetypename", "Physical");
                }
                else if (transformationClassName.Value.Equals("Syrofen.Domain.DataExchange.IModelPlugIn.GeometryPoint3DDataTransformation"))
                {
                    writer.WriteAttributeString("nodeelevationfieldname", "Physical_NodeElevation");
                    writer.WriteAttributeString("nodeelevationalternativetypename", "Physical");
                }
                else if (transformationClassName.Value.Equals("Syrofen.Domain.DataExchange.IModelPlugIn.GeometryPolygon3DPumpStation"))
                {
                    writer.WriteAttributeString("pumpelevationfieldname", "Physical_NodeElevation");
                }
            }
        }

        protected override KeyValuePair<string, string> GetGeometryTransformationAssemblyClassName(IDomainDataSetType dataSetType, string typeName, bool use3D)
        {
            // In 2D every type defers to the base selection.
            if (!use3D)
            {
                return base.GetGeometryTransformationAssemblyClassName(dataSetType, typeName, false);
            }
            // Type names match exactly, so a null typeName throws here when use3D is true; every
            // returned pair has a null Key.
            if (typeName.Equals("IdahoPumpStation"))
            {
                return new KeyValuePair<string, string>(null, "Syrofen.Domain.DataExchange.IModelPlugIn.GeometryPolygon3DPumpStation");
            }
            if (typeName.Equals("CustomerNode"))
            {
                // Customer, tap and SCADA nodes share a zero-elevation point class, which matches
                // none of the attribute branches above, so they get no extra attributes.
                return new KeyValuePair<string, string>(null, "Syrofen.Domain.DataExchange.IModelPlugIn.GeometryPoint3DZeroElevation");
            }
            if (typeName.Equals("TapNode"))
            {
                return new KeyValuePair<string, string>(null, "Syrofen.Domain.DataExchange.IModelPlugIn.GeometryPoint3DZeroElevation");
            }
            if (typeName.Equals("ScadaElement"))
            {
                return new KeyValuePair<string, string>(null, "Syrofen.Domain.DataExchange.IModelPlugIn.GeometryPoint3DZeroElevation");
            }
            if (typeName.Equals("LateralLink"))
            {
                // Lateral links stay on a 2D polyline transformation even in 3D mode.
                return new KeyValuePair<string, string>(null, "Syrofen.Domain.DataExchange.IModelPlugIn.GeometryPolyline2DDataTransformation");
            }
            return base.GetGeometryTransformationAssemblyClassName(dataSetType, typeName, use3D);
        }
    }
}
