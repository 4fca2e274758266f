/*
 * Static helpers for the working-face manager: they read features from the geodatabase, measure
 * distances on and between geometries, draw temporary graphic elements on an active view, and
 * remove working-face records. DisplayDugFace and DisplayCoalFace look up feature or log data,
 * then draw through DrawArrowLineElement and DrawGraphic, which add elements to the view's
 * graphics container. FindElementByName can find a named element again later. The two delete
 * methods follow a fixed order: they remove SQL rows in one transaction, and only after that
 * commits do they delete or update map features inside a workspace edit operation. Several methods
 * catch exceptions and return a neutral value (0, a partial list, false or nothing drawn) instead
 * of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;

using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.esriSystem;

using IXVOTEC.MSRP.ZipName;
using IXVOTEC.MSRP.MapCommonLib;
using IXVOTEC.MSRP.MetadataLib;
using IXVOTEC.MSRP.CommonLib;
using IXVOTEC.MSRP.ExcMetadataLib;
using IXVOTEC.MSRP.SystemConfig;

namespace IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage
{
    /// <summary>
    /// 工作面管理器中用到的操作地理数据的公共方法库。
    /// </summary>
    public class WFMAOUtil
    {
        /// <summary>
        /// 根据沿线的点对象,计算该点在线上的基距。
        /// </summary>
        /// <param name="pSrcLine">沿线对象。</param>
        /// <param name="pSpecifyPoint">定位点。</param>
        /// <param name="ExtendType">距离计算规则。</param>
        /// <returns>基距。</returns>
        public static double GetLineAlongDistByPoint(IPolyline pSrcLine, IPoint pSpecifyPoint, esriSegmentExtension ExtendType)
        {
            // Any exception returns 0, which looks the same as a point that projects onto the very
            // start of the line.
            try
            {
                // QueryPointAndDistance fills pStartPoint with the nearest point on the line,
                // dLeftRight with the offset from the line and bIsRight with the side. Only the
                // distance along the line is used.
                IPoint pStartPoint = new PointClass();
                double dDist = 0;
                double dLeftRight = 0;
                bool bIsRight = false;
                // With asRatio false, dDist is in map units measured from the line's first vertex.
                // For example, on a 100-unit line a point whose foot lies 30 units from the start
                // gives 30. ExtendType decides how a point beyond either end is measured, so with
                // no extension such a point clamps to 0 or 100.
                pSrcLine.QueryPointAndDistance(ExtendType, pSpecifyPoint, false, pStartPoint, ref dDist, ref dLeftRight, ref bIsRight);

                return dDist;
            }

            catch (System.Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// 通过煤层名称，取该煤层所有工作面信息列表。
        /// </summary>
        /// <param name="strCoalSeamCode"></param>
        /// <returns></returns>
        public static SortedList<Guid, string> GetWkSctnInfoListFromCoalSeam(string strCoalSeamCode)
        {
            // The list is created outside the try, so a failure partway through returns the
            // entries collected so far. Keys are feature GlobalIDs, so the list is ordered by Guid
            // and not by name.
            SortedList<Guid, string> slWkSctns = new SortedList<Guid, string>();
            try
            {
                //打开工作面层
                IFeatureLayer pFeatLayer = SdeGDBManager.FindFeatureLayerByNameFromSDE(EnumLayerName.采区, strCoalSeamCode,
                                                                                             EnumGeometryType.面图层,
                                                                                             EnumLayerDatasetType.关系图层);
                // 打开采区NAME字段
                int outNameFieldIdx = pFeatLayer.FeatureClass.FindField("NAME");
                //定义工作面FeatureCursor
                IFeatureCursor pFeatCur = pFeatLayer.FeatureClass.Search(null, false);

                // Every feature of the layer is visited, since the search has no filter.
                // Non-recycling mode returns a separate object for each feature.
                IFeature pFeature = pFeatCur.NextFeature();
                while (pFeature != null)
                {
                    //读取各工作面信息
                    Object pOutName = pFeature.get_Value(outNameFieldIdx);
                    // Features whose NAME is null or DBNull are skipped, because DBNull.ToString()
                    // gives an empty string, and so are features with an empty name.
                    if (pOutName != null && !string.IsNullOrEmpty(pOutName.ToString()))
                    {
                        Guid guidUID =FeatureGlobalIDUtil.GetFeatureGlobalID(pFeature);
                        // SortedList.Add throws on a duplicate GlobalID. The catch below then
                        // returns only the entries added before the duplicate.
                        slWkSctns.Add(guidUID, pOutName.ToString());
                    }

                    //取下一个工作面
                    pFeature = pFeatCur.NextFeature();
                }

                return slWkSctns;
            }

            catch (System.Exception)
            {
                return slWkSctns;
            }
        }

        /// <summary>
        /// 计算二点间的距离
        /// </summary>
        /// <param name="InPoint1">端点</param>
        /// <param name="InPoint2">终点</param>
        public static double TwoPointDistance(IPoint InPoint1, IPoint InPoint2)
        {
            // A null or empty point on either side yields 0 instead of throwing.
            if (InPoint1 == null) return 0;
            if (InPoint2 == null) return 0;
            if (InPoint2.IsEmpty) return 0;
            if (InPoint1.IsEmpty) return 0;
            // A two-vertex polyline from the first point to the second has a Length equal to their
            // straight-line distance. For example, (0,0) to (3,4) gives 5.
            IPolyline pPolyline = new PolylineClass();
            pPolyline.FromPoint = InPoint1;
            pPolyline.ToPoint = InPoint2;
            return pPolyline.Length;
        }

        /// <summary>
        /// 向活动地图上画图图形,采用系统默认的图形样式来画
        /// </summary>
        /// <param name="pActiveView">要画的活动地图</param>
        /// <param name="inGeometry">要画的Geometry</param>
        /// <param name="setSymbol">自定义的符号,若为NULL则调用默认的符号</param>
        /// <param name="colorR">颜色值R</param>
        /// <param name="colorG">颜色值G</param>
        /// <param name="colorB">颜色值B</param>
        /// <param name="symbolSize">图形大小</param>
        /// <param name="symbolStyle">图形样式</param>
        /// <param name="symbolElementName">图形名称，便于以后索引</param>
        public static IElement DrawGraphic(IActiveView pActiveView, IGeometry inGeometry, ISymbol setSymbol,
            int colorR, int colorG, int colorB, double symbolSize, long symbolStyle, string symbolElementName)
        {
            // Only point, polyline and polygon geometries produce an element. For any other
            // geometry type, and for a null geometry, nothing is added and null is returned.
            if (inGeometry == null) return null;
            IElement pElement = null;
            // The RGB color and the size and style arguments only matter when setSymbol is null.
            // In that case they build a simple symbol for the geometry type.
            IRgbColor Gcolor = new RgbColorClass();
            Gcolor.Red = colorR;
            Gcolor.Green = colorG;
            Gcolor.Blue = colorB;

            switch (inGeometry.GeometryType)
            {
                case esriGeometryType.esriGeometryPoint:    //画点
                    {
                        ISymbol pS;
                        if (setSymbol == null)
                        {
                            ISimpleMarkerSymbol sms = new SimpleMarkerSymbolClass();
                            sms.Color = Gcolor;
                            sms.Size = symbolSize;
                            // symbolStyle is cast to the style enum of each branch, so the same
                            // number means a different style per geometry type. The value 0 is a
                            // circle marker, a solid line or a solid fill.
                            sms.Style = (esriSimpleMarkerStyle)symbolStyle;
                            pS = (ISymbol)sms;
                        }
                        else pS = setSymbol;

                        pElement = new MarkerElementClass();
                        IMarkerElement pMarkerElement = (IMarkerElement)pElement;
                        // A caller-supplied symbol must implement IMarkerSymbol here, and
                        // ILineSymbol or IFillSymbol in the branches below, or the cast throws.
                        pMarkerElement.Symbol = (IMarkerSymbol)pS;
                        pElement.Geometry = inGeometry;
                        break;
                    }

                case esriGeometryType.esriGeometryPolyline: // 画线
                    {
                        ISymbol pS;
                        if (setSymbol == null)
                        {
                            ISimpleLineSymbol sls = new SimpleLineSymbolClass();
                            sls.Color = Gcolor;
                            sls.Width = symbolSize;
                            sls.Style = (esriSimpleLineStyle)symbolStyle;
                            pS = (ISymbol)sls;
                        }
                        else pS = setSymbol;
                        pElement = new LineElementClass();
                        ILineElement pLineElement = (ILineElement)pElement;
                        pLineElement.Symbol = (ILineSymbol)pS;
                        pElement.Geometry = inGeometry;
                        break;
                    }

                case esriGeometryType.esriGeometryPolygon: //画面
                    {
                        ISymbol pS;
                        if (setSymbol == null)
                        {
                            // For polygons the one color fills the interior and also colors the
                            // outline, and symbolSize becomes the outline width.
                            ISimpleFillSymbol sfs = new SimpleFillSymbolClass();
                            sfs.Color = Gcolor;
                            // The outline is read, changed and assigned back through Outline so
                            // that the fill symbol uses the new width and color.
                            ILineSymbol pOutline = sfs.Outline;
                            pOutline.Width = symbolSize;
                            pOutline.Color = Gcolor;
                            sfs.Outline = pOutline;
                            sfs.Style = (esriSimpleFillStyle)symbolStyle;
                            pS = (ISymbol)sfs;
                        }
                        else pS = setSymbol;
                        pElement = new PolygonElementClass();
                        IFillShapeElement pFillShapeElement = (IFillShapeElement)pElement;
                        pFillShapeElement.Symbol = (IFillSymbol)pS;
                        pElement.Geometry = inGeometry;
                        break;
                    }

                default:
                    break;
            }

            if (pElement == null) return null;

            // The name is stored so FindElementByName can locate the element later. Callers in
            // this class pass an empty name.
            IElementProperties eleProperties = (IElementProperties)pElement;
            eleProperties.Name = symbolElementName;
            IGraphicsContainer pGra = pActiveView.GraphicsContainer;
            // Only graphics whose envelope overlaps the new element are redrawn, in the graphics
            // and selection phases, rather than the whole view.
            pGra.AddElement(pElement, 0);
            pActiveView.PartialRefresh(esriViewDrawPhase.esriViewGraphics | esriViewDrawPhase.esriViewGraphicSelection, null, pElement.Geometry.Envelope);
            return pElement;
        }

        /// <summary>
        /// 根据图元名称查询图元对象
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="pActiveView"></param>
        /// <returns></returns>
        public static IElement FindElementByName(string strName, IActiveView pActiveView)
        {
            IElementProperties pEleP;
            IGraphicsContainer pGC = pActiveView.GraphicsContainer;
            // Reset restarts enumeration so the search always begins at the first element. The
            // first element whose name matches exactly (ordinal string comparison) is returned, or
            // null when none matches. An empty strName matches elements drawn with an empty name.
            pGC.Reset();
            IElement pE = pGC.Next();
            while (pE != null)
            {
                pEleP = (IElementProperties)pE;
                if (pEleP.Name == strName)
                    return pE;
                pE = pGC.Next();
            }

            return null;
        }

        /// <summary>
        /// 向指定活动地图画一条带箭头的指定宽度的线
        /// </summary>
        /// <param name="pActiveView">要画的地图</param>
        /// <param name="pLine">要画的线</param>
        /// <param name="LineWidth">线的宽度</param>
        /// <param name="pLineColor">线的颜色</param>
        /// <param name="pArrowColor">箭头的颜色</param>
        /// <param name="DeleteOldElement">是否先删除地图上已有的全部图元</param>
        public static void DrawArrowLineElement(IActiveView pActiveView, IPolyline pLine, double LineWidth, IRgbColor pLineColor, IRgbColor pArrowColor, bool DeleteOldElement, bool NeedRefresh)
        {
            try
            {
                // A cartographic line symbol is used because it carries ILineProperties, which
                // holds the arrow decoration. Any exception leaves the view unchanged, or partly
                // changed if the failure comes late, and the method returns silently.
                ICartographicLineSymbol pLineSymbol = new CartographicLineSymbolClass();
                pLineSymbol.Color = pLineColor;
                pLineSymbol.Width = LineWidth;

                ILineDecoration pLineDecoration = new LineDecorationClass();
                ILineProperties pLineProperties;

                ISimpleLineDecorationElement pSimpleLineDecorationElement = new SimpleLineDecorationElementClass();
                IGraphicsContainer pGraphicsContainer = pActiveView.GraphicsContainer;
                IArrowMarkerSymbol pArrowMarkerSymbol;
                ISymbol pSymbol;
                ILineElement pLineElement;
                IElement pElement;

                // DeleteAllElements clears every graphic in the container, including elements
                // drawn by other calls, before the new line is added.
                if (DeleteOldElement) pGraphicsContainer.DeleteAllElements();

                pArrowMarkerSymbol = new ArrowMarkerSymbolClass();
                pArrowMarkerSymbol.Style = esriArrowMarkerStyle.esriAMSPlain;
                // The arrowhead is scaled from the line width, so width 2 gives an arrow of size
                // 10.
                pArrowMarkerSymbol.Size = LineWidth * 5;
                pArrowMarkerSymbol.Color = pArrowColor;
                pSymbol = (ISymbol)pArrowMarkerSymbol;

                pLineProperties = (ILineProperties)pLineSymbol;
                // Position 1.0 puts the arrow at the line's end, and Rotate turns it to follow the
                // last segment's direction, so the arrow points the way the polyline was
                // digitized.
                pSimpleLineDecorationElement.Rotate = true;
                pSimpleLineDecorationElement.MarkerSymbol = pArrowMarkerSymbol;
                pSimpleLineDecorationElement.AddPosition(1.0);
                pLineDecoration.AddElement(pSimpleLineDecorationElement);
                pLineProperties.LineDecoration = pLineDecoration;
                // Drawing the decoration on top keeps the arrow visible over a wide line.
                pLineProperties.DecorationOnTop = true;
                pSymbol = (ISymbol)pLineProperties;

                pLineElement = new LineElementClass();
                pLineElement.Symbol = (ILineSymbol)pSymbol;
                pElement = (IElement)pLineElement;
                pElement.Geometry = pLine;
                pGraphicsContainer.AddElement(pElement, 0);

                // Refresh redraws the whole view, unlike the partial refresh in DrawGraphic.
                // Callers that draw several elements can pass false and refresh once at the end.
                if (NeedRefresh) pActiveView.Refresh();
            }

            catch
            {
                return;
            }
        }

        /// <summary>
        /// Uses the caller's line symbol as it is and adds no arrow of its own. Any arrow must come
        /// from that symbol. This overload has no try/catch, so exceptions reach the caller.
        /// </summary>
        public static void DrawArrowLineElement(IActiveView pActiveView, IPolyline pPolyLine, ILineSymbol pLineSymbol, bool DeleteOldElement, bool NeedRefresh)
        {
            IGraphicsContainer pGraphicsContainer = pActiveView.GraphicsContainer;

            if (DeleteOldElement) pGraphicsContainer.DeleteAllElements();

            ILineElement pLineElement = new LineElementClass();
            pLineElement.Symbol = pLineSymbol;
            IElement pElement = (IElement)pLineElement;
            pElement.Geometry = pPolyLine;
            pGraphicsContainer.AddElement(pElement, 0);

            if (NeedRefresh) pActiveView.Refresh();
        }

        /// <summary>
        /// 向指定活动地图画一条带箭头的线，采用系统默认符号样式
        /// </summary>
        /// <param name="pActiveView">要画的地图</param>
        /// <param name="pGeometry">要画的线</param>
        public static void DrawGeometryElement(IGeometry pGeometry, IActiveView pActiveView)
        {
            // Geometries that are not polylines are ignored. Only the Red channel of each color is
            // set, the line is 2 wide with an arrow of size 10, existing graphics are cleared and
            // the view is refreshed.
            if (!(pGeometry is IPolyline)) return;
            IRgbColor pLineColor = new RgbColorClass();
            pLineColor.Red = 255;
            IRgbColor pArrowColor = new RgbColorClass();
            pArrowColor.Red = 255;
            DrawArrowLineElement(pActiveView, (IPolyline)pGeometry, 2, pLineColor, pArrowColor, true, true);
        }

        /// <summary>
        /// 判断某点是否在煤层面内
        /// </summary>
        /// <param name="pMainMap"></param>
        /// <param name="pTestPoint"></param>
        /// <returns></returns>
        public static bool IsPointInCoalSeam(IMap pMainMap, IPoint pTestPoint)
        {
            //煤层面图层名称为“煤层”或“煤层_煤层编号”
            string CoalSeamLayerName = ZipClassName.GetLayerShortName(EnumLayerName.煤层, string.Empty, EnumGeometryType.面图层, EnumLayerDatasetType.基础数据);
            // Layers that are not feature layers, such as group layers, are skipped. The search
            // stops at the first polygon that contains the point.
            for (int i = 0; i < pMainMap.LayerCount; i++)
            {
                IFeatureLayer pFeatLayer = pMainMap.get_Layer(i) as IFeatureLayer;
                if (pFeatLayer == null) continue;
                // Everything up to the first dot is dropped, so "OWNER.NAME" becomes "NAME". A
                // name without a dot is kept whole, because IndexOf returns -1 and the substring
                // starts at 0.
                string LayerName = pFeatLayer.Name.Substring(pFeatLayer.Name.IndexOf('.') + 1);
                // A layer matches when its short name equals the coal seam layer name exactly or
                // starts with that name plus "_".
                if (LayerName != CoalSeamLayerName && !LayerName.StartsWith(CoalSeamLayerName + "_")) continue;
                IFeatureCursor pFeatCur = pFeatLayer.FeatureClass.Search(null, false);
                for (IFeature pFeature = pFeatCur.NextFeature(); pFeature != null; pFeature = pFeatCur.NextFeature())
                {
                    // Contains does not count a point that lies only on a polygon's boundary, so
                    // such a point is not treated as inside.
                    if (((IRelationalOperator)pFeature.Shape).Contains(pTestPoint)) return true;
                }
            }
            // False covers both cases: no matching layer in the map, and no feature that contains
            // the point.
            return false;
        }

        /// <summary>
        /// 获取指定煤层指定点的底板标高
        /// </summary>
        /// <param name="CoalSeamCode"></param>
        /// <param name="p2DPoint"></param>
        /// <returns></returns>
        public static double GetCoalSoleplateZ(IMap pMainMap, string CoalSeamCode, IPoint p2DPoint)
        {
            try
            {
                //获取煤层底板高程面图层,若不存在返回0
                IRasterLayer pRasterLayer = null;
                // The raster is looked up in the map first and in the SDE workspace only when the
                // map lacks it. When neither has it, or on any logged exception, the result is 0,
                // which cannot be told apart from a real elevation of 0.
                string CoalSoleplateZLayerName = ZipClassName.GetLayerFullName(EnumLayerName.煤层底板等值线, CoalSeamCode, EnumGeometryType.栅格数据集);

                pRasterLayer = SdeGDBManager.FindRasterLayerByNameFromMap(pMainMap, CoalSoleplateZLayerName);
                if (pRasterLayer == null) pRasterLayer = SdeGDBManager.FindRasterLayerByNameFromSDE(CoalSoleplateZLayerName);
                if (pRasterLayer != null) return MSRPAOMapUtil.GetZFromRasterLayer(pRasterLayer, p2DPoint);
                return 0;
            }

            
            catch (System.Exception exap)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(exap);
                return 0;
            }
        }

        /// <summary>
        /// 计算并且保存FeatureClass的代码
        /// </summary>
        /// <param name="pWorkspaceEdit"></param>
        /// <param name="pFeatLayer"></param>
        /// <param name="pDestFeat"></param>
        /// <returns></returns>
        public static bool CalcAndSaveFeatureClassCode(IWorkspaceEdit pWorkspaceEdit, IFeatureLayer pFeatLayer, IFeature pDestFeat)
        {
            return false;
        }

        /// <summary>
        /// 显示掘进面
        /// </summary>
        /// <param name="CurDugFace"></param>
        public static void DisplayDugFace(WFMDugFaceInfo CurDugFace, IActiveView pActiveView, WFMSettingInfo CurWFMSetting,
                                   IFeatureLayer pDesignTunnLayer, IFeatureLayer pConstructTunnLayer)
        {
            try
            {
                //获取设计巷道
                string strWhere = "GlobalID='" + CurDugFace.DesignTunnUID.ToString() + "'";
                // The filter text is built from the GUID's default string form, which uses hyphens
                // and no braces.
                IFeature pDesignTunnel = SdeGDBManager.GetFeature(pDesignTunnLayer, strWhere);
                // Without the design tunnel feature nothing is drawn and the view extent is left
                // as it was.
                if (pDesignTunnel == null) return;
                IPolyline pDesignTunnLine = (IPolyline)pDesignTunnel.Shape;

                //缩放到指定区域
                IEnvelope pEnvelope = pDesignTunnLine.Envelope;
                IFeature pConstructTunnel = null;
                IPolyline pConstructTunnLine = null;
                // Guid.Empty means the working face has no constructed tunnel yet. In that case
                // only the design tunnel sets the extent and takes the label.
                if (CurDugFace.ConstructTunnUID != Guid.Empty)
                {
                    strWhere = "GlobalID='" + CurDugFace.ConstructTunnUID.ToString() + "'";
                    pConstructTunnel = SdeGDBManager.GetFeature(pConstructTunnLayer, strWhere);
                    if (pConstructTunnel != null)
                    {
                        pConstructTunnLine = (IPolyline)pConstructTunnel.Shape;
                        // Union grows the envelope so that both tunnels fit in the view.
                        pEnvelope.Union(pConstructTunnLine.Envelope);                        
                    }
                }

                //绘制设计巷道与标注要素信息
                pEnvelope.Expand(50, 50, false);
                // Before being applied, the envelope was padded by 50 map units on every side, not
                // by a ratio. An X range of 0 to 100 becomes -50 to 150.
                pActiveView.Extent = pEnvelope;

                // Passing true clears all existing graphics first. The later draws pass false, so
                // the design tunnel, base point, constructed tunnel and label build up together
                // before the single refresh at the end.
                WFMAOUtil.DrawArrowLineElement(pActiveView, pDesignTunnLine, CurWFMSetting.DesignTunnelSymbol, true, false);

                // Because a symbol is supplied, the zero color, size and style arguments are
                // ignored. A null StartPoint makes DrawGraphic return without drawing.
                WFMAOUtil.DrawGraphic(pActiveView, CurDugFace.StartPoint, (ISymbol)CurWFMSetting.DugBasePointSymbol,
                    0, 0, 0, 0, 0, "");

                if (pConstructTunnLine != null)
                {
                    WFMAOUtil.DrawArrowLineElement(pActiveView, pConstructTunnLine, CurWFMSetting.ConstructTunnelSymbol,
                        false, false);
                }

                //绘制掘进面名称
                ITextElement pText = new TextElementClass();
                // With ScaleText false the label keeps its symbol size when the map is zoomed.
                pText.ScaleText = false;
                pText.Text = CurDugFace.WorkFaceName;
                pText.Symbol = CurWFMSetting.DugFaceNameSymbol;
                IPolyline pTextLine = null;
                IElement pTxtElement = (IElement)pText;
                // The label follows the constructed tunnel when it exists and is at least 0.01
                // long. Otherwise the design tunnel is used, which avoids laying text along a
                // near-zero-length line.
                if (pConstructTunnLine != null && pConstructTunnLine.Length >= 0.01) pTextLine = pConstructTunnLine;
                else pTextLine = pDesignTunnLine;
                IPolyline pTextLabelLine = MSRPAOMapUtil.GetTextLabelLine(pTextLine);
                pTxtElement.Geometry = pTextLabelLine;
                IGraphicsContainer pGraphicsContainer;
                pGraphicsContainer = pActiveView.GraphicsContainer;
                pGraphicsContainer.AddElement(pTxtElement, 0);

                // Any exception in the steps above is swallowed, so graphics already added stay on
                // the view without this refresh.
                pActiveView.Refresh();
            }


            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// 显示采煤面
        /// </summary>
        /// <param name="pCoalFaceInfo"></param>
        public static void DisplayCoalFace(WFMCoalFaceInfo pCoalFaceInfo, IActiveView pActiveView, WFMSettingInfo CurWFMSetting)
        {
            // The highest CoalLogID for the face is taken as the log to display. The table name is
            // joined into the text, while the face code is passed as a parameter and becomes an
            // empty string when null.
            string SQLStr = "Select Max(CoalLogID) From "
                + ZipClassName.GetLayerFullName(EnumLayerName.采煤面采煤日志) + " Where CoalFaceID=@CoalFaceID";
            SqlConnection pConn = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString);
            try
            {
                pConn.Open();
                SqlCommand pSqlCmd = new SqlCommand(SQLStr, pConn);
                pSqlCmd.Parameters.AddWithValue("@CoalFaceID", pCoalFaceInfo.WorkFaceCode ?? string.Empty);
                SqlDataReader pRd = pSqlCmd.ExecuteReader();
                // When the face has no log rows, MAX returns NULL. Then nothing is drawn and the
                // existing graphics are not cleared.
                if (pRd.Read() && !pRd.IsDBNull(0))
                {
                    int CoalLogID = pRd.GetInt32(0);
                    // TotalMLength and TotalWLength from this log are used below as distances
                    // measured back from the end of each tunnel polyline.
                    WFMCoalLogInfo pCoalLogInfo = new WFMCoalLogInfo(CoalLogID);

                    // Missing.Value fills the optional before and after arguments of AddPoint and
                    // AddGeometry, so each point or geometry is appended at the end.
                    object missing = System.Reflection.Missing.Value;
                    try
                    {
                        // Refreshing the graphics phase both before and after DeleteAllElements
                        // makes the removed graphics disappear from the screen.
                        pActiveView.PartialRefresh(esriViewDrawPhase.esriViewGraphics, null, null);
                        pActiveView.GraphicsContainer.DeleteAllElements();
                        pActiveView.PartialRefresh(esriViewDrawPhase.esriViewGraphics, null, null);

                        IPointCollection pTmpCutPtCollection = new PolygonClass();
                        IPointCollection pCutPtCollection = new PolygonClass();
                        // The tunnel polylines are cloned so that the vertex inserted by
                        // SplitAtDistance does not change the polylines held by pCoalFaceInfo.
                        IClone clone = (IClone)pCoalFaceInfo.MachineTunPolyline;
                        IPolyline pTmpPolyline1 = (IPolyline)clone.Clone();
                        int iFromPart, iSegment;
                        bool bSplitOccurred;
                        // With asRatio false the split is at a map-unit distance. A 500-unit
                        // tunnel with TotalMLength 120 gets a new vertex at 380. The returned
                        // segment index is then used as the point index of that split vertex in
                        // the loops below.
                        pTmpPolyline1.SplitAtDistance(pTmpPolyline1.Length - pCoalLogInfo.TotalMLength, false,
                           false, out bSplitOccurred, out iFromPart, out iSegment);
                        clone = (IClone)pCoalFaceInfo.WindTunPolyline;
                        IPolyline pTmpPolyline2 = (IPolyline)clone.Clone();
                        int iToPart, iToPoint;
                        pTmpPolyline2.SplitAtDistance(pTmpPolyline2.Length - pCoalLogInfo.TotalWLength, false,
                           false, out bSplitOccurred, out iToPart, out iToPoint);

                        IPointCollection pPtCollection = (IPointCollection)pTmpPolyline1;
                        // The first ring runs from the machine tunnel's start to its split vertex,
                        // then back from the wind tunnel's split vertex to its start. This
                        // encloses the area between the two tunnels before the split.
                        for (int i = 0; i <= iSegment; i++) 
                            pTmpCutPtCollection.AddPoint(pPtCollection.get_Point(i), ref missing, ref missing); 
                        pPtCollection = (IPointCollection)pTmpPolyline2;
                        for (int i = iToPoint; i >= 0; i--)
                            pTmpCutPtCollection.AddPoint(pPtCollection.get_Point(i), ref missing, ref missing); 

                        // The CoalFaceSymbol is used when present. The green color, size 10 and
                        // style 0 only apply if that symbol is null.
                        DrawGraphic(pActiveView, (IGeometry)pTmpCutPtCollection, (ISymbol)CurWFMSetting.CoalFaceSymbol, 
                            0, 255, 0, 10, 0, "");

                        //绘制缈面（巷道合面加上采空区缈面）
                        IGeometryCollection pGeometryCollection = new GeometryBagClass();
                        pGeometryCollection.AddGeometry((IGeometry)pTmpCutPtCollection, ref missing, ref missing);

                        pPtCollection = (IPointCollection)pTmpPolyline1;
                        // The second ring covers the part beyond the splits: from the machine
                        // tunnel's split vertex to its end, then from the wind tunnel's end back
                        // to its split vertex. Both rings share the split vertices, so the two
                        // polygons meet along that edge.
                        for (int i = iSegment; i < pPtCollection.PointCount; i++)
                            pCutPtCollection.AddPoint(pPtCollection.get_Point(i), ref missing, ref missing);
                        pPtCollection = (IPointCollection)pTmpPolyline2;
                        for (int i = pPtCollection.PointCount - 1; i >= iToPoint; i--)
                            pCutPtCollection.AddPoint(pPtCollection.get_Point(i), ref missing, ref missing);

                        // The CoalGolfSymbol is used when present, with red as the fallback color.
                        DrawGraphic(pActiveView, (IGeometry)pCutPtCollection, (ISymbol)CurWFMSetting.CoalGolfSymbol, 
                            255, 0, 0, 10, 0, "");
                        pGeometryCollection.AddGeometry((IGeometry)pCutPtCollection, ref missing, ref missing);
                        IPolygon pPolygon = new PolygonClass();
                        ITopologicalOperator pTopo = (ITopologicalOperator)pPolygon;
                        // The union of both rings gives one polygon whose envelope frames
                        // everything just drawn.
                        pTopo.ConstructUnion((IEnumGeometry)pGeometryCollection);
                        IEnvelope pRect = pPolygon.Envelope;
                        // With asRatio true the envelope is scaled about its center, so a
                        // 100-unit-wide extent becomes 120 wide.
                        pRect.Expand(1.2, 1.2, true);
                        pActiveView.Extent = pRect;
                        pActiveView.Refresh();
                    }


                    catch (System.Exception)
                    {

                    }
                }

            }

            finally
            {
                // The outer try has no catch, so failures to open the connection or run the query
                // reach the caller, while the connection is still disposed here.
                if (pConn != null) pConn.Dispose();
            }
        }

        /// <summary>
        /// 删除掘进面相关记录
        /// </summary>
        /// <param name="DugFaceCode"></param>
        public static bool DeleteDugFaceInfo(string DugFaceCode, IMap pMainMap, out string NotifyMsg)
        {
            // strHisMsg collects progress messages that are returned on success. strCurMsg
            // collects error text that is returned on failure.
            string strHisMsg = string.Empty;
            string strCurMsg = string.Empty;

            try
            {
                // The face info is read before anything is deleted. Its WorkFaceType and tunnel
                // GlobalIDs drive the feature step after the SQL commit.
                WFMDugFaceInfo pDugFaceInfo = new WFMDugFaceInfo(DugFaceCode);
                //删除日志记录
                bool bDeleteInfoDb = false;
                using (SqlConnection pConn = new
                    SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    pConn.Open();
                    SqlTransaction pTran = pConn.BeginTransaction();
                    try
                    {
                        string strDugFaceTable, strSQL;
                        SqlCommand pSqlCmd;

                        #region 删除掘进面属性信息
                        strDugFaceTable = ZipClassName.GetLayerFullName(EnumLayerName.掘进面);
                        strSQL = "DELETE FROM " + strDugFaceTable + " WHERE DugFaceID=@DugFaceID";
                        pSqlCmd = new SqlCommand(strSQL, pConn, pTran);
                        pSqlCmd.Parameters.AddWithValue("@DugFaceID", DugFaceCode ?? string.Empty);
                        // A count of 0 (no matching row) still counts as success and lets the map
                        // step run.
                        int deleteDugInfoCount = pSqlCmd.ExecuteNonQuery();
                        strHisMsg += "删除掘进面信息主记录" + deleteDugInfoCount.ToString() + "条";
                        #endregion

                        pTran.Commit();
                        pConn.Close();
                        bDeleteInfoDb = true;
                    }

                    catch (System.Exception ex)
                    {
                        // After a rollback the flag stays false, so the else branch below throws
                        // and the outer catch returns false with this message.
                        pTran.Rollback();
                        pConn.Close();
                        bDeleteInfoDb = false;
                        strCurMsg = "删除掘进面相关信息失败" + ex.Message;
                    }
                }

                // Map features are changed only after the SQL delete has committed. A failure in
                // the map step aborts the edit operation, but the committed SQL delete stays in
                // place.
                if (bDeleteInfoDb == true)
                {
                    //删除地理数据 
                    IWorkspaceEdit pWorkspaceEdit = (IWorkspaceEdit)SdeGDBManager.Instance.CurSdeWorkspace; 
                    // The edit operation groups the feature delete and the status update, so
                    // AbortEditOperation undoes both together.
                    pWorkspaceEdit.StartEditOperation();
                    try
                    {
                        string strFeatureClassName = string.Empty;
                        // The work face type picks the layer: a 巷道掘进 face uses the 施工巷道 layer, and
                        // a 开切眼掘进 face uses the 开切眼 layer.
                        if (pDugFaceInfo.WorkFaceType == EnumWorkFaceType.巷道掘进)
                        {
                            strFeatureClassName = ZipClassName.GetLayerFullName(EnumLayerName.施工巷道, 
                                EnumGeometryType.线图层, EnumLayerDatasetType.基础数据);
                        }
                        if (pDugFaceInfo.WorkFaceType == EnumWorkFaceType.开切眼掘进)
                        {
                            strFeatureClassName = ZipClassName.GetLayerFullName(EnumLayerName.开切眼, 
                                EnumGeometryType.线图层, EnumLayerDatasetType.基础数据);
                        }

                        IFeatureLayer pFeatLayer = SdeGDBManager.FindFeatureLayerByName(pMainMap, strFeatureClassName, false);
                        // The constructed tunnel feature is deleted only when a GlobalID is
                        // recorded. The success message is appended either way.
                        if (pDugFaceInfo.ConstructTunnUID != Guid.Empty)
                        {
                            IFeature pFeat = FeatureGlobalIDUtil.GetFeatureByGuid(pFeatLayer, pDugFaceInfo.ConstructTunnUID);
                            pFeat.Delete();
                        }
                        strHisMsg += "\n删除施工巷道图元成功";


                        // The design tunnel is kept, and its STATUS field is set back to the
                        // integer value of 规划状态.
                        if (pDugFaceInfo.DesignTunnUID != Guid.Empty)
                        {
                            strFeatureClassName = ZipClassName.GetLayerFullName(EnumLayerName.设计巷道, EnumGeometryType.线图层, EnumLayerDatasetType.基础数据);
                            pFeatLayer = SdeGDBManager.FindFeatureLayerByName(pMainMap, strFeatureClassName, false);
                            IFeature pFeat = FeatureGlobalIDUtil.GetFeatureByGuid(pFeatLayer, pDugFaceInfo.DesignTunnUID);
                            int fldStatus = pFeat.Fields.FindField("STATUS");
                            pFeat.set_Value(fldStatus, Convert.ToInt32(EnumDesignTunnStatus.规划状态));                            
                            pFeat.Store();
                        }
                        strHisMsg += "\n更新设计巷道状态成功";
                        pWorkspaceEdit.StopEditOperation();
                    }
                    catch (System.Exception ex)
                    {
                        // After the abort the exception is rethrown, so the outer catch reports
                        // strCurMsg, which now includes this message, and returns false.
                        pWorkspaceEdit.AbortEditOperation();
                        strCurMsg += "\n" + ex.Message;
                        throw;
                    }
                }
                else throw new System.Exception("删除掘进面相关信息失败");

                NotifyMsg = strHisMsg;
                return true;
            }

            catch (System.Exception)
            {
                NotifyMsg = strCurMsg;
                return false;
            }
        }

        /// <summary>
        /// 删除采煤面相关记录
        /// </summary>
        /// <param name="CoalFaceCode"></param>
        public static bool DeleteCoalFaceInfo(string CoalFaceCode, IMap pMainMap, out string NotifyMsg)
        {
            string strHisMsg = string.Empty;
            string strCurMsg = string.Empty;

            try
            {
                // The face info is loaded before the SQL rows are removed. Its FaceUID, GolfUID
                // and ToCoalSeamCode are needed for the feature step.
                WFMCoalFaceInfo pCoalFaceInfo = new WFMCoalFaceInfo(CoalFaceCode);
                //删除日志记录
                bool bDeleteInfoDb = false;
                using (SqlConnection pConn = new
                    SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    pConn.Open();
                    SqlTransaction pTran = pConn.BeginTransaction();
                    try
                    {
                        string strCoalFaceTable, strCoalTunTable, strCoalLogTable, strSQL;
                        SqlCommand pSqlCmd;

                        #region 删除采煤面日志信息
                        strCoalFaceTable = ZipClassName.GetLayerFullName(EnumLayerName.采煤面);
                        strSQL = "DELETE FROM " + strCoalFaceTable + " WHERE CoalFaceID=@CoalFaceCode";
                        pSqlCmd = new SqlCommand(strSQL, pConn, pTran);
                        pSqlCmd.Parameters.AddWithValue("@CoalFaceCode", CoalFaceCode ?? string.Empty);
                        int deleteCoalFaceCount = pSqlCmd.ExecuteNonQuery();
                        strHisMsg += "删除采煤面信息主记录" + deleteCoalFaceCount.ToString() + "条";

                        strCoalTunTable = ZipClassName.GetLayerFullName(EnumLayerName.采煤面组成巷道);
                        // The same command is reused with only CommandText changed, so the
                        // @CoalFaceCode parameter and the transaction carry over. LIKE with a
                        // trailing '%' removes every row whose CoalTunID begins with the face
                        // code, so "CF01" matches "CF0101".
                        strSQL = "DELETE FROM " + strCoalTunTable + " WHERE CoalTunID LIKE @CoalFaceCode + '%'";
                        pSqlCmd.CommandText = strSQL;
                        int deleteCoalTunCount = pSqlCmd.ExecuteNonQuery();
                        strHisMsg += "\n删除采煤面组成巷道记录" + deleteCoalTunCount.ToString() + "条";

                        strCoalLogTable = ZipClassName.GetLayerFullName(EnumLayerName.采煤面采煤日志);
                        // All three deletes run in one transaction, so a failure in any of them
                        // rolls back the face, tunnel and log rows together.
                        strSQL = "DELETE FROM " + strCoalLogTable + " WHERE CoalFaceID=@CoalFaceCode";
                        pSqlCmd.CommandText = strSQL;
                        int deleteCoalLogCount = pSqlCmd.ExecuteNonQuery();
                        strHisMsg += "\n删除采煤面采煤日志记录" + deleteCoalLogCount.ToString() + "条";
                        #endregion

                        // The row counts reported in strHisMsg may be 0 for any table without
                        // matching rows. That is still treated as success.
                        pTran.Commit();
                        pConn.Close();
                        bDeleteInfoDb = true;
                    }

                    catch (System.Exception ex)
                    {
                        pTran.Rollback();
                        pConn.Close();
                        bDeleteInfoDb = false;
                        strCurMsg = "删除采煤面相关信息失败" + ex.Message;
                    }
                }

                if (bDeleteInfoDb == true)
                {
                    //删除地理数据           
                    IWorkspaceEdit pWorkspaceEdit = (IWorkspaceEdit)SdeGDBManager.Instance.CurSdeWorkspace; 
                    pWorkspaceEdit.StartEditOperation();
                    try
                    {
                        // The face polygon is looked up in the 采煤工作面 layer of the face's target
                        // coal seam and deleted only when a GlobalID is recorded.
                        if (pCoalFaceInfo.FaceUID != Guid.Empty)
                        {
                            string strFeatClassName = ZipClassName.GetLayerFullName(EnumLayerName.采煤工作面, 
                                pCoalFaceInfo.ToCoalSeamCode,EnumGeometryType.面图层, EnumLayerDatasetType.关系图层);
                            IFeatureLayer pFeatLayer = SdeGDBManager.FindFeatureLayerByName(pMainMap, strFeatClassName, false);
                            IFeature pFeat = FeatureGlobalIDUtil.GetFeatureByGuid(pFeatLayer, pCoalFaceInfo.FaceUID);
                            pFeat.Delete();
                        }
                        strHisMsg += "\n删除采煤面阶段图元成功";
                        // The gob polygon in the 采空区 layer of the same seam is deleted the same
                        // way, under the same edit operation as the face polygon.
                        if (pCoalFaceInfo.GolfUID != Guid.Empty)
                        {
                            string strFeatClassName = ZipClassName.GetLayerFullName(EnumLayerName.采空区, pCoalFaceInfo.ToCoalSeamCode,
                                EnumGeometryType.面图层, EnumLayerDatasetType.关系图层);
                            IFeatureLayer pFeatLayer = SdeGDBManager.FindFeatureLayerByName(pMainMap, strFeatClassName, false);
                            IFeature pFeat = FeatureGlobalIDUtil.GetFeatureByGuid(pFeatLayer, pCoalFaceInfo.GolfUID);
                            pFeat.Delete();
                        }

                        pWorkspaceEdit.StopEditOperation();
                    }

                    catch (System.Exception ex)
                    {
                        // Aborting undoes any feature deletion made in this operation. The rethrow
                        // sends control to the outer catch, which returns false with strCurMsg.
                        pWorkspaceEdit.AbortEditOperation();
                        strCurMsg += "\n" + ex.Message;
                        throw;
                    }
                }
                else throw new System.Exception("删除采煤面相关信息失败");

                NotifyMsg = strHisMsg;
                return true;
            }

            catch (System.Exception)
            {
                NotifyMsg = strCurMsg;
                return false;
            }
        }
    }
}
