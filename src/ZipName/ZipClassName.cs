/*
 * Turns EnumLayerName members into database table or layer names. The one-argument
 * GetLayerFullName first looks in a fixed dictionary in which several members naming the same
 * table share one entry; for example, eWFMDugClassInfo, DUGCLASS and EnumStructDugClass all give
 * MSRP_DugClassInfo. Those names come back without a prefix, while any member not in the
 * dictionary gets "SDE." plus the member's own name. The overloads that take a geometry type skip
 * the dictionary and always build "SDE." plus the short name. The short name is the member name,
 * with "_" and the coal seam code appended when a code is given. In the shown code, the geometry
 * and dataset-type arguments are passed along but never change the result.
 */
using System;
using System.Collections.Generic;

namespace IXVOTEC.MSRP.ZipName
{
    #region 枚举
    /// <summary>
    /// 数据表和图层的名称
    /// </summary>
    public enum EnumLayerName
    {
        /// <summary>
        /// Member names are used verbatim through ToString for every name outside the dictionary
        /// and for all short names, so renaming a member changes the table or layer name the
        /// program asks for.
        /// </summary>
        eWFMDugTeamInfo,
        eWFMDugClassInfo,
        DUGCLASS,
        EnumStructDugClass,
        eWFMDugLogInfo,
        DUGLOG,
        EnumStructDugDayBill,
        eWFMWorkFaceInfo,
        EnumStructDugFace,
        掘进面,
        工作面生产日志,
        采煤面采煤日志,
        E_CoalLog,
        工作面班次,
        E_CoalClass,
        采煤队表,
        E_CoalTeam,
        采煤面,
        E_CoalFace,
        工作面班次日志,
        采煤面组成巷道,
        FeatLayer_UserSettingInfo,
        用户表,
        连队地质预测,
        采区,
        煤层底板等值线,
        施工巷道,
        开切眼,
        设计巷道,
        采煤工作面,
        采空区,
        煤层
    }

    /// <summary>
    /// 图层的几何类型
    /// </summary>
    public enum EnumGeometryType
    {
        点图层,
        线图层,
        面图层,
        栅格数据集
    }

    /// <summary>
    /// 图层所在的数据集类型
    /// </summary>
    public enum EnumLayerDatasetType
    {
        基础数据,
        关系图层
    }
    #endregion

    /// <summary>
    /// 数据表和图层的名称转换
    /// </summary>
    public static class ZipClassName
    {
        /// <summary>
        /// 空间数据库中图层名称的前缀
        /// </summary>
        public const string CSdeOwner = "SDE.";

        /// <summary>
        /// 表示同一张数据表的名称
        /// </summary>
        private static readonly Dictionary<EnumLayerName, string> m_TableNameDict = new Dictionary<EnumLayerName, string>
        {
            { EnumLayerName.eWFMDugTeamInfo, "MSRP_DugTeamInfo" },
            { EnumLayerName.eWFMDugClassInfo, "MSRP_DugClassInfo" },
            { EnumLayerName.DUGCLASS, "MSRP_DugClassInfo" },
            { EnumLayerName.EnumStructDugClass, "MSRP_DugClassInfo" },
            { EnumLayerName.eWFMDugLogInfo, "MSRP_DugLogInfo" },
            { EnumLayerName.DUGLOG, "MSRP_DugLogInfo" },
            { EnumLayerName.EnumStructDugDayBill, "MSRP_DugLogInfo" },
            { EnumLayerName.eWFMWorkFaceInfo, "MSRP_DugFaceInfo" },
            { EnumLayerName.EnumStructDugFace, "MSRP_DugFaceInfo" },
            { EnumLayerName.掘进面, "MSRP_DugFaceInfo" },
            { EnumLayerName.工作面生产日志, "MSRP_CoalLogInfo" },
            { EnumLayerName.采煤面采煤日志, "MSRP_CoalLogInfo" },
            { EnumLayerName.E_CoalLog, "MSRP_CoalLogInfo" },
            { EnumLayerName.工作面班次, "MSRP_CoalClassInfo" },
            { EnumLayerName.E_CoalClass, "MSRP_CoalClassInfo" },
            { EnumLayerName.采煤队表, "MSRP_CoalTeamInfo" },
            { EnumLayerName.E_CoalTeam, "MSRP_CoalTeamInfo" },
            { EnumLayerName.采煤面, "MSRP_CoalFaceInfo" },
            { EnumLayerName.E_CoalFace, "MSRP_CoalFaceInfo" },
            { EnumLayerName.工作面班次日志, "MSRP_CoalFaceInfo" },
            { EnumLayerName.采煤面组成巷道, "MSRP_CoalTunInfo" },
            { EnumLayerName.FeatLayer_UserSettingInfo, "MSRP_UserSettingInfo" },
            { EnumLayerName.用户表, "MSRP_UserInfo" },
            { EnumLayerName.连队地质预测, "MSRP_FaceForecaseInfo" }
        };

        /// <summary>
        /// 获得数据表或图层的全名
        /// </summary>
        public static string GetLayerFullName(EnumLayerName LayerName)
        {
            string TableName;
            // Example: 用户表 is in the dictionary and gives "MSRP_UserInfo"; 采区 is not, so it gives
            // "SDE.采区".
            if (m_TableNameDict.TryGetValue(LayerName, out TableName))
                return TableName;
            return CSdeOwner + LayerName.ToString();
        }

        /// <summary>
        /// 获得按煤层区分的图层全名
        /// </summary>
        public static string GetLayerFullName(EnumLayerName LayerName, string CoalSeamCode, EnumGeometryType GeometryType)
        {
            // The dataset type is fixed to 基础数据 here, which GetLayerShortName ignores. Example:
            // 煤层底板等值线 with seam code "3" gives "SDE.煤层底板等值线_3". Because the dictionary is skipped,
            // 用户表 here gives "SDE.用户表", not "MSRP_UserInfo".
            return CSdeOwner + GetLayerShortName(LayerName, CoalSeamCode, GeometryType, EnumLayerDatasetType.基础数据);
        }

        /// <summary>
        /// 获得图层全名
        /// </summary>
        public static string GetLayerFullName(EnumLayerName LayerName, EnumGeometryType GeometryType, EnumLayerDatasetType DatasetType)
        {
            // An empty seam code means no "_" suffix, so 采空区 gives "SDE.采空区".
            return GetLayerFullName(LayerName, string.Empty, GeometryType, DatasetType);
        }

        /// <summary>
        /// 获得按煤层区分的图层全名
        /// </summary>
        public static string GetLayerFullName(EnumLayerName LayerName, string CoalSeamCode, EnumGeometryType GeometryType, EnumLayerDatasetType DatasetType)
        {
            return CSdeOwner + GetLayerShortName(LayerName, CoalSeamCode, GeometryType, DatasetType);
        }

        /// <summary>
        /// 获得图层的短名称（不带前缀），煤层编号不为空时附在名称之后
        /// </summary>
        public static string GetLayerShortName(EnumLayerName LayerName, string CoalSeamCode, EnumGeometryType GeometryType, EnumLayerDatasetType DatasetType)
        {
            // Null and empty codes are treated alike and both give the bare member name.
            if (string.IsNullOrEmpty(CoalSeamCode))
                return LayerName.ToString();
            return LayerName.ToString() + "_" + CoalSeamCode;
        }
    }
}
