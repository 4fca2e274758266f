// 本文件是本项目自写的 ESRI ArcGIS ArcObjects 替身 (stand-in for ArcGIS ArcObjects written for this project),
// 只是普通的接口和类, 没有渲染器。Carto: 地图/活动视图 (保存图层、图元和显示范围, 刷新不画任何东西)、图元、图层。
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Carto
{
    #region 枚举
    /// <summary>
    /// 视图的绘制阶段 (位标志, 值与 ArcObjects 相同)
    /// </summary>
    [Flags]
    public enum esriViewDrawPhase
    {
        esriViewGraphics = 8,
        esriViewGraphicSelection = 16
    }
    #endregion

    #region 地图与视图
    public interface IActiveView
    {
        IGraphicsContainer GraphicsContainer { get; }
        /// <summary>
        /// 当前显示范围 (读写均为副本)
        /// </summary>
        IEnvelope Extent { get; set; }
        void Refresh();
        void PartialRefresh(esriViewDrawPhase phase, object data, IEnvelope envelope);
    }

    public interface IMap
    {
        int LayerCount { get; }
        ILayer get_Layer(int index);
        void AddLayer(ILayer layer);
    }

    public interface IGraphicsContainer
    {
        void AddElement(IElement element, int zorder);
        void DeleteAllElements();
        /// <summary>
        /// 从头开始枚举图元
        /// </summary>
        void Reset();
        /// <summary>
        /// 下一个图元, 没有时返回 null
        /// </summary>
        IElement Next();
    }

    /// <summary>
    /// 地图: 同时是活动视图和图元容器。Refresh/PartialRefresh 不绘制。
    /// </summary>
    public class MapClass : IMap, IActiveView, IGraphicsContainer
    {
        private List<ILayer> m_Layers = new List<ILayer>();
        private List<IElement> m_Elements = new List<IElement>();
        private int m_EnumIndex = 0;
        private IEnvelope m_Extent = new EnvelopeClass();

        #region IMap
        public int LayerCount { get { return m_Layers.Count; } }
        public ILayer get_Layer(int index) { return m_Layers[index]; }

        /// <summary>
        /// 加入图层 (与 ArcObjects 一样放在最上面, 即序号 0)
        /// </summary>
        public void AddLayer(ILayer layer)
        {
            if (layer == null) throw new ArgumentNullException("layer");
            m_Layers.Insert(0, layer);
        }
        #endregion

        #region IActiveView
        public IGraphicsContainer GraphicsContainer { get { return this; } }

        public IEnvelope Extent
        {
            get { return (IEnvelope)((ESRI.ArcGIS.esriSystem.IClone)m_Extent).Clone(); }
            set { m_Extent = value == null ? new EnvelopeClass() : (IEnvelope)((ESRI.ArcGIS.esriSystem.IClone)value).Clone(); }
        }

        /// <summary>
        /// ArcObjects' Refresh redraws the whole view, and PartialRefresh redraws only the given
        /// draw phase within the envelope. Here both return at once, so callers see no effect
        /// beyond the call itself.
        /// </summary>
        public void Refresh() { }

        public void PartialRefresh(esriViewDrawPhase phase, object data, IEnvelope envelope) { }
        #endregion

        #region IGraphicsContainer
        public void AddElement(IElement element, int zorder)
        {
            if (element == null) throw new ArgumentNullException("element");
            m_Elements.Add(element);
        }

        public void DeleteAllElements()
        {
            m_Elements.Clear();
            m_EnumIndex = 0;
        }

        public void Reset() { m_EnumIndex = 0; }

        public IElement Next()
        {
            if (m_EnumIndex >= m_Elements.Count) return null;
            return m_Elements[m_EnumIndex++];
        }

        /// <summary>
        /// 图元个数 (替身附加, 供测试检查)
        /// </summary>
        public int ElementCount { get { return m_Elements.Count; } }
        #endregion
    }
    #endregion

    #region 图元
    public interface IElement
    {
        IGeometry Geometry { get; set; }
    }

    public interface IElementProperties
    {
        string Name { get; set; }
    }

    public interface IMarkerElement
    {
        IMarkerSymbol Symbol { get; set; }
    }

    public interface ILineElement
    {
        ILineSymbol Symbol { get; set; }
    }

    public interface IFillShapeElement
    {
        IFillSymbol Symbol { get; set; }
    }

    public interface ITextElement
    {
        bool ScaleText { get; set; }
        string Text { get; set; }
        ITextSymbol Symbol { get; set; }
    }

    /// <summary>
    /// 点图元
    /// </summary>
    public class MarkerElementClass : IElement, IMarkerElement, IElementProperties
    {
        private IGeometry m_Geometry;
        private string m_Name = string.Empty;
        private IMarkerSymbol m_Symbol = new SimpleMarkerSymbolClass();

        public IGeometry Geometry { get { return m_Geometry; } set { m_Geometry = value; } }
        public string Name { get { return m_Name; } set { m_Name = value; } }
        public IMarkerSymbol Symbol { get { return m_Symbol; } set { m_Symbol = value; } }
    }

    /// <summary>
    /// 线图元
    /// </summary>
    public class LineElementClass : IElement, ILineElement, IElementProperties
    {
        private IGeometry m_Geometry;
        private string m_Name = string.Empty;
        private ILineSymbol m_Symbol = new SimpleLineSymbolClass();

        public IGeometry Geometry { get { return m_Geometry; } set { m_Geometry = value; } }
        public string Name { get { return m_Name; } set { m_Name = value; } }
        public ILineSymbol Symbol { get { return m_Symbol; } set { m_Symbol = value; } }
    }

    /// <summary>
    /// 面图元
    /// </summary>
    public class PolygonElementClass : IElement, IFillShapeElement, IElementProperties
    {
        private IGeometry m_Geometry;
        private string m_Name = string.Empty;
        private IFillSymbol m_Symbol = new SimpleFillSymbolClass();

        public IGeometry Geometry { get { return m_Geometry; } set { m_Geometry = value; } }
        public string Name { get { return m_Name; } set { m_Name = value; } }
        public IFillSymbol Symbol { get { return m_Symbol; } set { m_Symbol = value; } }
    }

    /// <summary>
    /// 文本图元 (几何可为点或沿其注记的线)
    /// </summary>
    public class TextElementClass : IElement, ITextElement, IElementProperties
    {
        private IGeometry m_Geometry;
        private string m_Name = string.Empty;
        private bool m_ScaleText = true;
        private string m_Text = string.Empty;
        private ITextSymbol m_Symbol = new TextSymbolClass();

        public IGeometry Geometry { get { return m_Geometry; } set { m_Geometry = value; } }
        public string Name { get { return m_Name; } set { m_Name = value; } }
        public bool ScaleText { get { return m_ScaleText; } set { m_ScaleText = value; } }
        public string Text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
        public ITextSymbol Symbol { get { return m_Symbol; } set { m_Symbol = value; } }
    }
    #endregion

    #region 图层
    public interface ILayer
    {
        string Name { get; set; }
    }

    public interface IFeatureLayer : ILayer
    {
        IFeatureClass FeatureClass { get; set; }
    }

    public interface IRasterLayer : ILayer
    {
        IRaster Raster { get; }
        void CreateFromDataset(IRasterDataset dataset);
    }

    /// <summary>
    /// 要素图层
    /// </summary>
    public class FeatureLayerClass : IFeatureLayer
    {
        private string m_Name = string.Empty;
        private IFeatureClass m_FeatureClass;

        public string Name { get { return m_Name; } set { m_Name = value; } }
        public IFeatureClass FeatureClass { get { return m_FeatureClass; } set { m_FeatureClass = value; } }
    }

    /// <summary>
    /// 栅格图层, 名称缺省为栅格数据集的名称
    /// </summary>
    public class RasterLayerClass : IRasterLayer
    {
        private string m_Name = string.Empty;
        private IRaster m_Raster;

        public string Name { get { return m_Name; } set { m_Name = value; } }
        public IRaster Raster { get { return m_Raster; } }

        private void CreateFromRaster(IRaster raster)
        {
            if (raster == null) throw new ArgumentNullException("raster");
            m_Raster = raster;
            IRaster2 Raster2 = raster as IRaster2;
            IDataset Dataset = Raster2 == null ? null : Raster2.RasterDataset as IDataset;
            if (string.IsNullOrEmpty(m_Name) && Dataset != null) m_Name = Dataset.Name;
        }

        public void CreateFromDataset(IRasterDataset dataset)
        {
            if (dataset == null) throw new ArgumentNullException("dataset");
            CreateFromRaster(dataset.CreateDefaultRaster());
        }
    }
    #endregion
}
