/*
 * A single shared instance holds the current spatial workspace, and every static lookup reads it
 * through Instance. The workspace starts as an empty in-memory workspace and is replaced through
 * CurSdeWorkspace. Feature layers can be opened by a composed class name or a raw class name, or
 * searched in a map first with an optional fallback to the workspace; raster layers are found in a
 * map or opened from the workspace. Map matching uses IsSameTableName, which ignores case and a
 * missing owner prefix. The open-from-workspace methods catch exceptions and return null.
 */
using System;

using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;

using IXVOTEC.MSRP.ZipName;

namespace IXVOTEC.MSRP.MapCommonLib
{
    /// <summary>
    /// 空间数据库 (SDE) 管理: 当前工作空间, 以及从工作空间或地图中查找图层、要素。
    /// </summary>
    public class SdeGDBManager
    {
        /// <summary>
        /// Created eagerly at type initialisation. Because the constructor is private, this is the
        /// only instance.
        /// </summary>
        private static readonly SdeGDBManager s_Instance = new SdeGDBManager();

        /// <summary>
        /// 当前空间数据库工作空间 (主程序或测试设置; 缺省为空的内存工作空间)
        /// </summary>
        private IWorkspace m_CurSdeWorkspace = new InMemoryWorkspaceClass("SDE");

        private SdeGDBManager()
        {
        }

        /// <summary>
        /// 唯一实例
        /// </summary>
        public static SdeGDBManager Instance
        {
            get { return s_Instance; }
        }

        /// <summary>
        /// 当前空间数据库工作空间
        /// </summary>
        public IWorkspace CurSdeWorkspace
        {
            get { return m_CurSdeWorkspace; }
            // There is no null check: a null workspace makes both FromSDE lookups return null,
            // because their `as` casts fail.
            set { m_CurSdeWorkspace = value; }
        }

        #region 要素图层
        /// <summary>
        /// 从空间数据库打开图层: 要素类名称为 ZipClassName.GetLayerFullName(LayerName, CoalSeamCode, GeometryType, DatasetType)。
        /// </summary>
        /// <returns>要素图层; 要素类不存在时返回 null</returns>
        public static IFeatureLayer FindFeatureLayerByNameFromSDE(EnumLayerName LayerName, string CoalSeamCode,
            EnumGeometryType GeometryType, EnumLayerDatasetType DatasetType)
        {
            // An empty composed name makes the overload below return null.
            string FeatureClassName = ZipClassName.GetLayerFullName(LayerName, CoalSeamCode, GeometryType, DatasetType);
            return FindFeatureLayerByNameFromSDE(FeatureClassName);
        }

        /// <summary>
        /// 从空间数据库按要素类名称打开图层, 图层名为要素类别名。
        /// </summary>
        /// <returns>要素图层; 要素类不存在时返回 null</returns>
        public static IFeatureLayer FindFeatureLayerByNameFromSDE(string FeatureClassName)
        {
            // A workspace that is not a feature workspace yields null here, and the method returns
            // null.
            IFeatureWorkspace pFeatWorkspace = Instance.CurSdeWorkspace as IFeatureWorkspace;
            if (pFeatWorkspace == null || string.IsNullOrEmpty(FeatureClassName)) return null;
            try
            {
                IFeatureClass pFeatClass = pFeatWorkspace.OpenFeatureClass(FeatureClassName);
                // A fresh layer object is built on each call and is not added to any map.
                IFeatureLayer pFeatLayer = new FeatureLayerClass();
                pFeatLayer.FeatureClass = pFeatClass;
                // The layer name comes from the alias, so it can differ from the FeatureClassName
                // that was passed in.
                pFeatLayer.Name = pFeatClass.AliasName;
                return pFeatLayer;
            }
            catch (Exception)
            {
                // Any exception while opening, such as a missing class, becomes null, so callers
                // cannot tell the causes apart.
                return null;
            }
        }

        /// <summary>
        /// 在地图中找要素类名称为 FeatureClassName 的要素图层 (名称不分大小写, 可不带 "SDE." 前缀)。
        /// </summary>
        /// <param name="bOpenFromSDE">地图中没有时是否从空间数据库打开</param>
        /// <returns>要素图层; 找不到时返回 null</returns>
        public static IFeatureLayer FindFeatureLayerByName(IMap pMap, string FeatureClassName, bool bOpenFromSDE)
        {
            if (pMap != null && !string.IsNullOrEmpty(FeatureClassName))
            {
                // Only top-level layers returned by get_Layer are examined, and the first match
                // wins.
                for (int i = 0; i < pMap.LayerCount; i++)
                {
                    IFeatureLayer pFeatLayer = pMap.get_Layer(i) as IFeatureLayer;
                    if (pFeatLayer == null || pFeatLayer.FeatureClass == null) continue;
                    IDataset pDataset = pFeatLayer.FeatureClass as IDataset;
                    // The dataset name, which may carry an owner prefix such as "SDE.", is
                    // preferred over the alias.
                    string Name = pDataset != null ? pDataset.Name : pFeatLayer.FeatureClass.AliasName;
                    if (IsSameTableName(Name, FeatureClassName)) return pFeatLayer;
                }
            }
            // Reached when the map is null, the name is empty, or no layer matched. The fallback
            // opens by the raw name.
            return bOpenFromSDE ? FindFeatureLayerByNameFromSDE(FeatureClassName) : null;
        }

        /// <summary>
        /// 按条件取图层中的第一个要素。
        /// </summary>
        /// <param name="WhereClause">条件, 如 GlobalID='...'; 空为第一个要素</param>
        /// <returns>要素; 图层为空或没有符合条件的要素时返回 null</returns>
        public static IFeature GetFeature(IFeatureLayer pFeatLayer, string WhereClause)
        {
            if (pFeatLayer == null || pFeatLayer.FeatureClass == null) return null;
            IQueryFilter pFilter = new QueryFilterClass();
            // A null or empty clause selects every row, so the first row of the class is returned.
            pFilter.WhereClause = WhereClause;
            IFeatureCursor pCursor = pFeatLayer.FeatureClass.Search(pFilter, false);
            // Returns null when no row matches. Which row is "first" depends on the order the data
            // source returns.
            return pCursor.NextFeature();
        }
        #endregion

        #region 栅格图层
        /// <summary>
        /// 在地图中按名称找栅格图层 (比较图层名或栅格数据集名, 不分大小写, 可不带 "SDE." 前缀)。
        /// </summary>
        public static IRasterLayer FindRasterLayerByNameFromMap(IMap pMap, string LayerName)
        {
            if (pMap == null || string.IsNullOrEmpty(LayerName)) return null;
            for (int i = 0; i < pMap.LayerCount; i++)
            {
                IRasterLayer pRasterLayer = pMap.get_Layer(i) as IRasterLayer;
                if (pRasterLayer == null) continue;
                // The layer's display name is checked first; the dataset name is checked only if
                // that fails.
                if (IsSameTableName(pRasterLayer.Name, LayerName)) return pRasterLayer;
                // When the raster does not expose IRaster2, only the layer name can match.
                ESRI.ArcGIS.DataSourcesRaster.IRaster2 pRaster = pRasterLayer.Raster as ESRI.ArcGIS.DataSourcesRaster.IRaster2;
                IDataset pDataset = pRaster == null ? null : pRaster.RasterDataset as IDataset;
                if (pDataset != null && IsSameTableName(pDataset.Name, LayerName)) return pRasterLayer;
            }
            return null;
        }

        /// <summary>
        /// 从空间数据库打开栅格数据集作为栅格图层。
        /// </summary>
        /// <returns>栅格图层; 数据集不存在时返回 null</returns>
        public static IRasterLayer FindRasterLayerByNameFromSDE(string LayerName)
        {
            // The workspace must support IRasterWorkspaceEx; otherwise the method returns null
            // without trying to open.
            IRasterWorkspaceEx pRasterWorkspace = Instance.CurSdeWorkspace as IRasterWorkspaceEx;
            if (pRasterWorkspace == null || string.IsNullOrEmpty(LayerName)) return null;
            try
            {
                IRasterDataset pDataset = pRasterWorkspace.OpenRasterDataset(LayerName);
                IRasterLayer pRasterLayer = new RasterLayerClass();
                pRasterLayer.CreateFromDataset(pDataset);
                return pRasterLayer;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        /// <summary>
        /// 两个表名是否指同一张表: 不分大小写; 有一方不带所有者前缀时只比较表名
        /// </summary>
        private static bool IsSameTableName(string Name1, string Name2)
        {
            if (Name1 == null || Name2 == null) return false;
            if (string.Equals(Name1, Name2, StringComparison.OrdinalIgnoreCase)) return true;
            // Example: "SDE.Face" against "face" — only the first has a dot, so the short names
            // "Face" and "face" are compared, and they match. "A.Face" against "B.Face" both have
            // owners and stop here as false.
            bool HasOwner1 = Name1.IndexOf('.') >= 0, HasOwner2 = Name2.IndexOf('.') >= 0;
            if (HasOwner1 == HasOwner2) return false;
            // LastIndexOf keeps only the text after the final dot. With no dot, the index is -1
            // and the whole name is kept.
            string Short1 = Name1.Substring(Name1.LastIndexOf('.') + 1);
            string Short2 = Name2.Substring(Name2.LastIndexOf('.') + 1);
            return string.Equals(Short1, Short2, StringComparison.OrdinalIgnoreCase);
        }
    }
}
