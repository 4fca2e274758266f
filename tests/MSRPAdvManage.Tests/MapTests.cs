/*
 * Exercises WFMAOUtil against an in-memory map and workspace. Each test builds feature layers,
 * features and database rows, calls one WFMAOUtil routine, then checks the map's elements, its
 * extent, the layers or the tables. The constructor installs this test's workspace as
 * SdeGDBManager's current workspace, which lets AddLayer find each feature class it has just
 * created by name. The geometry helpers build points, polylines and box polygons from flat
 * coordinate lists. AddFeature stores shapes whose global IDs then link the features to the
 * database rows.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using IXVOTEC.MSRP.ExcMetadataLib;
using IXVOTEC.MSRP.MapCommonLib;
using IXVOTEC.MSRP.ZipName;
using Xunit;

namespace IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage.Tests
{
    /// <summary>
    /// WFMAOUtil 在替代的地图和空间数据库上的各项调用
    /// </summary>
    public class MapTests
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets an empty map and
        /// workspace. The map collects the layers from AddLayer and the graphics that the tests
        /// inspect.
        /// </summary>
        MapClass m_Map = new MapClass();
        InMemoryWorkspaceClass m_Workspace = new InMemoryWorkspaceClass("SDE");

        /// <summary>
        /// Resets the test database and points the shared SdeGDBManager singleton at this test's
        /// workspace. The singleton is static state, so this must run before any lookup by layer
        /// name.
        /// </summary>
        public MapTests()
        {
            TestDB.Clear();
            SdeGDBManager.Instance.CurSdeWorkspace = m_Workspace;
        }

        static IPoint Pt(double X, double Y)
        {
            IPoint Point = new PointClass();
            Point.PutCoords(X, Y);
            return Point;
        }

        /// <summary>
        /// Reads XY as (X, Y) pairs in order. Passing Type.Missing for both reference arguments
        /// leaves the before/after position unset, so each point is appended at the end.
        /// </summary>
        static IPointCollection Points(IPointCollection Collection, params double[] XY)
        {
            object missing = Type.Missing;
            for (int i = 0; i < XY.Length; i += 2) Collection.AddPoint(Pt(XY[i], XY[i + 1]), ref missing, ref missing);
            return Collection;
        }

        static IPolyline Line(params double[] XY) { return (IPolyline)Points(new PolylineClass(), XY); }
        /// <summary>
        /// Corners are taken in the order (X1,Y1), (X2,Y1), (X2,Y2), (X1,Y2). For example,
        /// Box(0,0,10,10) gives 0,0 10,0 10,10 0,10.
        /// </summary>
        static IPolygon Box(double X1, double Y1, double X2, double Y2) { return (IPolygon)Points(new PolygonClass(), X1, Y1, X2, Y1, X2, Y2, X1, Y2); }

        /// <summary>
        /// Creates the class in the workspace, finds it by name through SdeGDBManager (which uses
        /// the workspace set in the constructor) and adds it to the map. Fields are passed through
        /// unchanged as field specs.
        /// </summary>
        IFeatureLayer AddLayer(string FeatureClassName, esriGeometryType ShapeType, params string[] Fields)
        {
            m_Workspace.CreateFeatureClass(FeatureClassName, ShapeType, Fields);
            IFeatureLayer Layer = SdeGDBManager.FindFeatureLayerByNameFromSDE(FeatureClassName);
            m_Map.AddLayer(Layer);
            return Layer;
        }

        /// <summary>
        /// Field is optional. When it is given, it is looked up by name and set before Store
        /// persists the feature.
        /// </summary>
        static IFeature AddFeature(IFeatureLayer Layer, IGeometry Shape, string Field = null, object Value = null)
        {
            IFeature Feature = Layer.FeatureClass.CreateFeature();
            Feature.Shape = Shape;
            if (Field != null) Feature.set_Value(Feature.Fields.FindField(Field), Value);
            Feature.Store();
            return Feature;
        }

        /// <summary>
        /// A null filter returns every row, so this counts all features in the class.
        /// </summary>
        static int FeatureCount(IFeatureLayer Layer)
        {
            int Count = 0;
            IFeatureCursor Cursor = Layer.FeatureClass.Search(null, false);
            while (Cursor.NextFeature() != null) Count++;
            return Count;
        }

        /// <summary>
        /// Builds the full name of a base-data line layer, which is the naming the dug-face tests
        /// use for the design and construction tunnel layers.
        /// </summary>
        static string LineName(EnumLayerName LayerName)
        {
            return ZipClassName.GetLayerFullName(LayerName, EnumGeometryType.线图层, EnumLayerDatasetType.基础数据);
        }

        [Fact]
        public void DistancesFollowTheGeometry()
        {
            IPolyline Tunnel = Line(0, 0, 100, 0, 100, 50);
            // (103,20) projects to (100,20) on the second segment, so the distance along the line
            // is 100 + 20 = 120.
            Assert.Equal(120, WFMAOUtil.GetLineAlongDistByPoint(Tunnel, Pt(103, 20), esriSegmentExtension.esriNoExtension), 6);
            // The offsets are (4-1, 5-1) = (3, 4), so the distance is 5.
            Assert.Equal(5, WFMAOUtil.TwoPointDistance(Pt(1, 1), Pt(4, 5)), 6);
            // A null second point and a point with no coordinates both give 0 rather than failing.
            Assert.Equal(0, WFMAOUtil.TwoPointDistance(Pt(1, 1), null));
            Assert.Equal(0, WFMAOUtil.TwoPointDistance(Pt(1, 1), new PointClass()));
        }

        [Fact]
        public void GraphicsAreDrawnFoundAndReplaced()
        {
            // The element kind follows the geometry: a point becomes a marker and a polygon a fill
            // element. The last argument is the name that FindElementByName matches.
            IElement Marker = WFMAOUtil.DrawGraphic(m_Map, Pt(5, 5), null, 255, 0, 0, 8, 0, "基点");
            IElement Fill = WFMAOUtil.DrawGraphic(m_Map, (IGeometry)Box(0, 0, 10, 10), null, 0, 255, 0, 1, 0, "范围");
            Assert.IsAssignableFrom<IMarkerElement>(Marker);
            Assert.IsAssignableFrom<IFillShapeElement>(Fill);
            Assert.Same(Fill, WFMAOUtil.FindElementByName("范围", m_Map));
            // An unknown name gives null.
            Assert.Null(WFMAOUtil.FindElementByName("没有", m_Map));

            // Only the line element is left afterwards, so the two graphics drawn above are gone
            // from the map.
            WFMAOUtil.DrawGeometryElement(Line(0, 0, 10, 0), m_Map);
            Assert.Equal(1, m_Map.ElementCount);
            // Reset rewinds the map's element enumeration before Next is called.
            m_Map.Reset();
            Assert.IsAssignableFrom<ILineElement>(m_Map.Next());
        }

        [Fact]
        public void DugFaceIsShownWithTunnelsBasePointAndName()
        {
            // The design layer carries an integer STATUS field. The dug-face row links both
            // tunnels by the global IDs read back from the stored features.
            IFeatureLayer DesignLayer = AddLayer(LineName(EnumLayerName.设计巷道), esriGeometryType.esriGeometryPolyline, "STATUS:Integer");
            IFeatureLayer ConstructLayer = AddLayer(LineName(EnumLayerName.施工巷道), esriGeometryType.esriGeometryPolyline);
            Guid DesignUID = FeatureGlobalIDUtil.GetFeatureGlobalID(AddFeature(DesignLayer, Line(0, 0, 200, 0)));
            Guid ConstructUID = FeatureGlobalIDUtil.GetFeatureGlobalID(AddFeature(ConstructLayer, Line(0, 0, 80, 0)));
            int TeamID = TestDB.AddDugTeam("掘进一队");
            TestDB.Exec("INSERT INTO MSRP_DugFaceInfo(DugFaceID,DugFaceName,DugTeamID,DesignTunnUID,ConstructTunnUID,StartX,StartY) VALUES('D01','1201运输巷',@p0,@p1,@p2,0,0)",
                TeamID, DesignUID.ToString(), ConstructUID.ToString());

            WFMAOUtil.DisplayDugFace(new WFMDugFaceInfo("D01"), m_Map, new WFMSettingInfo(), DesignLayer, ConstructLayer);

            // Four elements are expected; the test checks that one is a marker and one is a text
            // carrying the face name.
            Assert.Equal(4, m_Map.ElementCount);
            List<object> Elements = new List<object>();
            m_Map.Reset();
            for (IElement Element = m_Map.Next(); Element != null; Element = m_Map.Next()) Elements.Add(Element);
            Assert.Contains(Elements, e => e is IMarkerElement);
            Assert.Contains(Elements, e => e is ITextElement && ((ITextElement)e).Text == "1201运输巷");
            IEnvelope Extent = m_Map.Extent;
            // The expected extent is the 0..200 design line widened by 50 on each side, giving
            // -50..250 in X and -50..50 in Y.
            Assert.Equal(new[] { -50.0, -50, 250, 50 }, new[] { Extent.XMin, Extent.YMin, Extent.XMax, Extent.YMax });
        }

        [Fact]
        public void CoalFaceIsCutAtTheLoggedTotals()
        {
            int TeamID = TestDB.AddCoalTeam("综采一队");
            TestDB.AddCoalFace("C01", "1301综采面", TeamID);
            TestDB.Exec("INSERT INTO MSRP_CoalTunInfo(CoalTunID,TunType,TunPoints) VALUES('C01_J',1,'0 0,100 0')");
            TestDB.Exec("INSERT INTO MSRP_CoalTunInfo(CoalTunID,TunType,TunPoints) VALUES('C01_F',2,'0 50,100 50')");
            // This earlier graphic shows whether DisplayCoalFace clears the map once it has
            // something to draw.
            WFMAOUtil.DrawGraphic(m_Map, Pt(5, 5), null, 255, 0, 0, 8, 0, "旧图元");

            // 还没有采煤日志：地图不变
            WFMAOUtil.DisplayCoalFace(new WFMCoalFaceInfo("C01"), m_Map, new WFMSettingInfo());
            Assert.Equal(1, m_Map.ElementCount);

            // Each log carries two totals. The expected envelopes below match the latest pair, 30
            // and 40, and not the first pair or the sums.
            TestDB.AddCoalLog("C01", new DateTime(2026, 11, 19), TestDB.CoalClassID(TeamID, 1), 10, 10);
            TestDB.AddCoalLog("C01", new DateTime(2026, 11, 20), TestDB.CoalClassID(TeamID, 1), 30, 40);

            WFMAOUtil.DisplayCoalFace(new WFMCoalFaceInfo("C01"), m_Map, new WFMSettingInfo());

            Assert.Equal(2, m_Map.ElementCount);
            m_Map.Reset();
            // The first element is expected to be the part on the low-X side.
            IEnvelope Left = m_Map.Next().Geometry.Envelope, Right = m_Map.Next().Geometry.Envelope;
            // Tunnel J runs along y=0 and tunnel F along y=50, both spanning 0..100. Cutting 30
            // back from x=100 on J and 40 back on F puts the cut points at x=70 and x=60, so the
            // left part spans 0..70 and the right part 60..100.
            Assert.Equal(new[] { 0.0, 0, 70, 50 }, new[] { Left.XMin, Left.YMin, Left.XMax, Left.YMax });
            Assert.Equal(new[] { 60.0, 0, 100, 50 }, new[] { Right.XMin, Right.YMin, Right.XMax, Right.YMax });
            IEnvelope Extent = m_Map.Extent;
            // The expected extent is the 100 by 50 face widened by 10 in X and 5 in Y, a tenth of
            // each side.
            Assert.Equal(new[] { -10.0, -5, 110, 55 }, new[] { Extent.XMin, Extent.YMin, Extent.XMax, Extent.YMax });
        }

        [Fact]
        public void SoleplateZComesFromTheSeamRaster()
        {
            // Each cell value encodes its position; for example, row 2, column 2 holds -300 + 20 +
            // 2 = -278.
            double[,] Values = new double[10, 10];
            for (int Row = 0; Row < 10; Row++)
                for (int Col = 0; Col < 10; Col++) Values[Row, Col] = -300 + Row * 10 + Col;
            m_Workspace.CreateRasterDataset(ZipClassName.GetLayerFullName(EnumLayerName.煤层底板等值线, "3", EnumGeometryType.栅格数据集), 0, 100, 10, Values);

            // The expected -278 matches row (100 - 75) / 10 = 2 and column 25 / 10 = 2, with 100
            // as the top edge and 10 as the cell size.
            Assert.Equal(-278, WFMAOUtil.GetCoalSoleplateZ(m_Map, "3", Pt(25, 75)));
            // Seam "5" has no raster, so the result falls back to 0.
            Assert.Equal(0, WFMAOUtil.GetCoalSoleplateZ(m_Map, "5", Pt(25, 75)));
        }

        [Fact]
        public void WorkSectionsAndCoalSeamComeFromTheSeamLayers()
        {
            // The sections live in seam 3's relation-dataset polygon layer, with a NAME field.
            string SectionName = ZipClassName.GetLayerFullName(EnumLayerName.采区, "3", EnumGeometryType.面图层, EnumLayerDatasetType.关系图层);
            IFeatureLayer SectionLayer = AddLayer(SectionName, esriGeometryType.esriGeometryPolygon, "NAME");
            Guid EastUID = FeatureGlobalIDUtil.GetFeatureGlobalID(AddFeature(SectionLayer, Box(0, 0, 10, 10), "NAME", "东一采区"));
            AddFeature(SectionLayer, Box(10, 0, 20, 10), "NAME", "西一采区");
            // This section has no NAME value, and the expected count of 2 shows it is left out of
            // the list.
            AddFeature(SectionLayer, Box(20, 0, 30, 10));

            // Section names are keyed by the feature's global ID.
            SortedList<Guid, string> Sections = WFMAOUtil.GetWkSctnInfoListFromCoalSeam("3");
            Assert.Equal(2, Sections.Count);
            Assert.Equal("东一采区", Sections[EastUID]);
            // A seam with no layer gives an empty list, not null.
            Assert.Empty(WFMAOUtil.GetWkSctnInfoListFromCoalSeam("5"));

            // The seam polygon covers the 0..100 square, so (50,50) is inside it and (150,50) is
            // not.
            IFeatureLayer SeamLayer = AddLayer(ZipClassName.GetLayerFullName(EnumLayerName.煤层, "3", EnumGeometryType.面图层, EnumLayerDatasetType.基础数据), esriGeometryType.esriGeometryPolygon);
            AddFeature(SeamLayer, Box(0, 0, 100, 100));
            Assert.True(WFMAOUtil.IsPointInCoalSeam(m_Map, Pt(50, 50)));
            Assert.False(WFMAOUtil.IsPointInCoalSeam(m_Map, Pt(150, 50)));
        }

        [Fact]
        public void DeletingDugFaceRemovesRowAndTunnelAndResetsDesign()
        {
            IFeatureLayer DesignLayer = AddLayer(LineName(EnumLayerName.设计巷道), esriGeometryType.esriGeometryPolyline, "STATUS:Integer");
            IFeatureLayer ConstructLayer = AddLayer(LineName(EnumLayerName.施工巷道), esriGeometryType.esriGeometryPolyline);
            // STATUS starts at 1 so that the reset to 0 after deletion is visible.
            IFeature Design = AddFeature(DesignLayer, Line(0, 0, 200, 0), "STATUS", 1);
            Guid ConstructUID = FeatureGlobalIDUtil.GetFeatureGlobalID(AddFeature(ConstructLayer, Line(0, 0, 80, 0)));
            int TeamID = TestDB.AddDugTeam("掘进一队");
            TestDB.Exec("INSERT INTO MSRP_DugFaceInfo(DugFaceID,DugFaceName,DugTeamID,DesignTunnUID,ConstructTunnUID) VALUES('D01','1201运输巷',@p0,@p1,@p2)",
                TeamID, FeatureGlobalIDUtil.GetFeatureGlobalID(Design).ToString(), ConstructUID.ToString());
            string Msg;

            // Deleting removes the row and the construction tunnel feature and sets the design
            // tunnel's STATUS back to 0. Msg reports how many main rows were removed.
            Assert.True(WFMAOUtil.DeleteDugFaceInfo("D01", m_Map, out Msg));
            Assert.Contains("删除掘进面信息主记录1条", Msg);
            Assert.Equal(0, Convert.ToInt32(TestDB.Exec("SELECT COUNT(*) FROM MSRP_DugFaceInfo")));
            Assert.Equal(0, FeatureCount(ConstructLayer));
            // The design feature is the only one in its class, so the first row the cursor returns
            // is that feature.
            Assert.Equal(0, Convert.ToInt32(DesignLayer.FeatureClass.Search(null, false).NextFeature().get_Value(Design.Fields.FindField("STATUS"))));
            // A second delete finds no row and returns false.
            Assert.False(WFMAOUtil.DeleteDugFaceInfo("D01", m_Map, out Msg));
        }

        [Fact]
        public void FailedMapEditOfDugFaceIsUndone()
        {
            IFeatureLayer ConstructLayer = AddLayer(LineName(EnumLayerName.施工巷道), esriGeometryType.esriGeometryPolyline);
            Guid ConstructUID = FeatureGlobalIDUtil.GetFeatureGlobalID(AddFeature(ConstructLayer, Line(0, 0, 80, 0)));
            int TeamID = TestDB.AddDugTeam("掘进一队");
            // DesignTunnUID is a new random GUID, and no design layer is in the map, so the design
            // step cannot complete.
            TestDB.Exec("INSERT INTO MSRP_DugFaceInfo(DugFaceID,DugFaceName,DugTeamID,DesignTunnUID,ConstructTunnUID) VALUES('D01','1201运输巷',@p0,@p1,@p2)",
                TeamID, Guid.NewGuid().ToString(), ConstructUID.ToString());
            string Msg;

            // 地图里没有设计巷道图层：施工巷道的删除被撤销，返回失败和出错信息
            Assert.False(WFMAOUtil.DeleteDugFaceInfo("D01", m_Map, out Msg));
            // Trim rules out a message that is only whitespace.
            Assert.NotEqual("", Msg.Trim());
            Assert.DoesNotContain("成功", Msg);
            Assert.Equal(1, FeatureCount(ConstructLayer));
        }

        [Fact]
        public void DeletingCoalFaceRemovesItsRowsAndFeatures()
        {
            EnumGeometryType Polygon = EnumGeometryType.面图层;
            // The face and goaf layers are seam 3 relation-dataset polygon layers.
            IFeatureLayer FaceLayer = AddLayer(ZipClassName.GetLayerFullName(EnumLayerName.采煤工作面, "3", Polygon, EnumLayerDatasetType.关系图层), esriGeometryType.esriGeometryPolygon);
            IFeatureLayer GolfLayer = AddLayer(ZipClassName.GetLayerFullName(EnumLayerName.采空区, "3", Polygon, EnumLayerDatasetType.关系图层), esriGeometryType.esriGeometryPolygon);
            Guid FaceUID = FeatureGlobalIDUtil.GetFeatureGlobalID(AddFeature(FaceLayer, Box(0, 0, 70, 50)));
            Guid GolfUID = FeatureGlobalIDUtil.GetFeatureGlobalID(AddFeature(GolfLayer, Box(70, 0, 100, 50)));
            // This goaf feature is not linked to C01, so it must survive the delete.
            AddFeature(GolfLayer, Box(200, 0, 300, 50));
            int TeamID = TestDB.AddCoalTeam("综采一队");
            TestDB.Exec("INSERT INTO MSRP_CoalFaceInfo(CoalFaceID,CoalFaceName,CoalTeamID,ToCoalSeamCode,FaceUID,GolfUID) VALUES('C01','1301综采面',@p0,'3',@p1,@p2)",
                TeamID, FaceUID.ToString(), GolfUID.ToString());
            // C02 and its own tunnel row act as the control that must be left untouched.
            TestDB.AddCoalFace("C02", "1302综采面", TeamID);
            TestDB.Exec("INSERT INTO MSRP_CoalTunInfo(CoalTunID,TunType,TunPoints) VALUES('C01_J',1,'0 0,100 0')");
            TestDB.Exec("INSERT INTO MSRP_CoalTunInfo(CoalTunID,TunType,TunPoints) VALUES('C02_J',1,'0 0,100 0')");
            TestDB.AddCoalLog("C01", new DateTime(2026, 11, 20), TestDB.CoalClassID(TeamID, 1), 30, 40);
            string Msg;

            // Only C01's rows in the face, tunnel and log tables go (C01_J is removed, C02_J
            // stays), along with the two features linked by FaceUID and GolfUID.
            Assert.True(WFMAOUtil.DeleteCoalFaceInfo("C01", m_Map, out Msg));
            Assert.Contains("删除采煤面组成巷道记录1条", Msg);
            Assert.Equal("C02", TestDB.Exec("SELECT CoalFaceID FROM MSRP_CoalFaceInfo"));
            Assert.Equal("C02_J", TestDB.Exec("SELECT CoalTunID FROM MSRP_CoalTunInfo"));
            Assert.Equal(0, Convert.ToInt32(TestDB.Exec("SELECT COUNT(*) FROM MSRP_CoalLogInfo")));
            Assert.Equal(0, FeatureCount(FaceLayer));
            Assert.Equal(1, FeatureCount(GolfLayer));

            // 图元已经不在了：返回失败和出错信息
            TestDB.Exec("UPDATE MSRP_CoalFaceInfo SET ToCoalSeamCode='3',FaceUID=@p0 WHERE CoalFaceID='C02'", FaceUID.ToString());
            Assert.False(WFMAOUtil.DeleteCoalFaceInfo("C02", m_Map, out Msg));
            Assert.DoesNotContain("成功", Msg);
        }
    }
}
