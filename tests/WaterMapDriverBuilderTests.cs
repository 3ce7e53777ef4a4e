/*
 * Checks the water map driver builder by building it for a fake data set and comparing each field
 * instance with an expected line. Each field instance is flattened to its type name followed by
 * its attributes. The expected lines also name the types to build, so each test lists only the
 * types it covers.
 */
namespace Syrofen.Water.DataExchange.IModelPlugIn.Tests
{
    using Syrofen.Domain;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using Xunit;

    public class WaterMapDriverBuilderTests
    {
        /// <summary>
        /// Attributes the 3D test expects right after the transformation of junctions and pipes, in
        /// this order.
        /// </summary>
        private const string Elevation = " nodeelevationfieldname=Physical_NodeElevation nodeelevationalternativetypename=Physical";

        /// <summary>
        /// The host's part: the given types, a Junction with a Label field too.
        /// </summary>
        private class DataSetType(IEnumerable<string> typeNames) : IDomainDataSetType
        {
            public IEnumerable<string> TypeNames => typeNames;

            /// <summary>
            /// Names ending in Link, and Pipe itself, are polylines; names ending in Station are
            /// polygons; all others are points. So LateralLink gets Polyline.
            /// </summary>
            public string GetGeometryShape(string typeName) =>
                typeName.EndsWith("Link") || typeName == "Pipe" ? "Polyline" : typeName.EndsWith("Station") ? "Polygon" : "Point";

            public IEnumerable<FieldDescriptor> GetFields(string typeName) =>
                typeName == "Junction" ? [new("Label", false), new("Geometry", true)] : [new("Geometry", true)];
        }

        /// <summary>
        /// Builds the map driver of the types that the expected lines start with, and checks each
        /// field instance as its type and attributes, a geometry field as its transformation.
        /// </summary>
        private static void AssertMapDriver(bool use3D, params string[] expected)
        {
            XDocument document = new XDocument();
            using (XmlWriter writer = document.CreateWriter())
            {
                // Distinct builds Junction once although it has two expected lines, and keeps
                // types in the order they first appear.
                new WaterMapDriverBuilder().Build(new DataSetType(expected.Select(line => line.Split(' ')[0]).Distinct()), use3D, writer);
            }
            // Each line is the type name plus " name=value" for each attribute in document order.
            // The geometry field's name and the transformation's namespace prefix collapse to one
            // space, so " fieldname=Geometry
            // transformationclassname=Syrofen.Domain.DataExchange.IModelPlugIn.GeometryPoint3DDataTransformation"
            // becomes " GeometryPoint3DDataTransformation".
            Assert.Equal(expected, document.Descendants("fieldinstance")
                .Select(f => f.Parent.Attribute("typename").Value + string.Concat(f.Attributes().Select(a => " " + a.Name + "=" + a.Value)))
                .Select(line => line.Replace(" fieldname=Geometry transformationclassname=Syrofen.Domain.DataExchange.IModelPlugIn.", " ")));
        }

        [Fact]
        public void Build3DGivesEachWaterTypeItsTransformationAndAttributes()
        {
            // LateralLink is expected to keep the 2D polyline transformation even when building in
            // 3D.
            AssertMapDriver(
                true,
                "Junction fieldname=Label",
                "Junction GeometryPoint3DDataTransformation" + Elevation,
                "Pipe GeometryPolyline3DDataTransformation" + Elevation + " linkdiameterfieldname=Physical_PipeDiameter linkdiameteralternativetypename=Physical",
                "IdahoPumpStation GeometryPolygon3DPumpStation pumpelevationfieldname=Physical_NodeElevation",
                "CustomerNode GeometryPoint3DZeroElevation",
                "TapNode GeometryPoint3DZeroElevation",
                "ScadaElement GeometryPoint3DZeroElevation",
                "LateralLink GeometryPolyline2DDataTransformation");
        }

        [Fact]
        public void Build2DGivesEachTypeTheBaseTransformationOfItsShape()
        {
            AssertMapDriver(
                false,
                "CustomerNode GeometryPoint2DDataTransformation",
                "IdahoPumpStation GeometryPolygon2DDataTransformation",
                "LateralLink GeometryPolyline2DDataTransformation");
        }
    }
}
