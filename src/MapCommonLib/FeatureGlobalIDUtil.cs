using System;

using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;

namespace IXVOTEC.MSRP.MapCommonLib
{
    /// <summary>
    /// 要素全局标识 (GlobalID 字段) 的读取与按标识查找要素。
    /// </summary>
    public class FeatureGlobalIDUtil
    {
        /// <summary>
        /// 全局标识字段名
        /// </summary>
        public const string CGlobalIDFieldName = "GlobalID";

        /// <summary>
        /// 取要素的全局标识。
        /// </summary>
        /// <returns>全局标识; 要素为空、没有 GlobalID 字段或值不是 GUID 时返回 Guid.Empty</returns>
        public static Guid GetFeatureGlobalID(IFeature pFeature)
        {
            if (pFeature == null) return Guid.Empty;
            int FieldIdx = pFeature.Fields.FindField(CGlobalIDFieldName);
            if (FieldIdx < 0) return Guid.Empty;

            object Value = pFeature.get_Value(FieldIdx);
            if (Value is Guid) return (Guid)Value;
            Guid GlobalID;
            if (Value != null && Guid.TryParse(Value.ToString(), out GlobalID)) return GlobalID;
            return Guid.Empty;
        }

        /// <summary>
        /// 按全局标识取图层中的要素 (条件 GlobalID='小写无括号的 GUID')。
        /// </summary>
        /// <returns>要素; 找不到时返回 null</returns>
        public static IFeature GetFeatureByGuid(IFeatureLayer pFeatLayer, Guid GlobalID)
        {
            string WhereClause = CGlobalIDFieldName + "='" + GlobalID.ToString("D") + "'";
            return SdeGDBManager.GetFeature(pFeatLayer, WhereClause);
        }
    }
}
