// 本文件是本项目自写的 ESRI ArcGIS ArcObjects 替身 (stand-in for ArcGIS ArcObjects written for this project),
// 只是普通的接口和类, 没有渲染器。Geodatabase: 内存中的空间数据库工作空间 (要素类、栅格数据集、编辑操作与撤销)。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Geodatabase
{
    #region 枚举
    /// <summary>
    /// 字段类型 (值与 ArcObjects 相同)
    /// </summary>
    public enum esriFieldType
    {
        /// <summary>
        /// Only five ArcObjects field types exist in this stub. The ones present keep their
        /// ArcObjects values, but types such as Double, Date or GUID are absent. So a field written
        /// as "NAME:Double" for CreateFeatureClass makes Enum.Parse throw, where ArcObjects has
        /// those types.
        /// </summary>
        esriFieldTypeInteger = 1,
        esriFieldTypeString = 4,
        esriFieldTypeOID = 6,
        esriFieldTypeGeometry = 7,
        esriFieldTypeGlobalID = 11
    }
    #endregion

    #region 接口
    /// <summary>
    /// This interface has no members in this stub, unlike the ArcObjects IWorkspace, which exposes
    /// members such as PathName, Type and ExecuteSQL.
    /// </summary>
    public interface IWorkspace
    {
    }

    public interface IFeatureWorkspace
    {
        /// <summary>
        /// 打开要素类; 不存在时抛出 COMException
        /// </summary>
        IFeatureClass OpenFeatureClass(string Name);
    }

    public interface IRasterWorkspaceEx
    {
        /// <summary>
        /// 打开栅格数据集; 不存在时抛出 COMException
        /// </summary>
        IRasterDataset OpenRasterDataset(string Name);
    }

    /// <summary>
    /// 编辑会话与编辑操作
    /// </summary>
    public interface IWorkspaceEdit
    {
        /// <summary>
        /// Only the edit-operation calls exist here. The ArcObjects IWorkspaceEdit also has
        /// StartEditing, StopEditing, UndoEditOperation and RedoEditOperation, and it needs an open
        /// edit session before StartEditOperation, which this stub does not check.
        /// </summary>
        void StartEditOperation();
        void StopEditOperation();
        void AbortEditOperation();
    }

    public interface IDataset
    {
        string Name { get; }
    }

    public interface IFields
    {
        /// <summary>
        /// 字段序号 (不分大小写), 没有时返回 -1
        /// </summary>
        int FindField(string Name);
    }

    public interface IQueryFilter
    {
        /// <summary>
        /// 条件: 空为全部; 支持 字段=值、字段&lt;&gt;值、字段 IS [NOT] NULL, 以 AND 连接; 值为 '文本' 或数字
        /// </summary>
        string WhereClause { get; set; }
    }

    public interface IFeatureClass
    {
        string AliasName { get; }
        IFields Fields { get; }
        int FindField(string Name);
        /// <summary>
        /// 新建要素 (立即得到 OID 和 GlobalID; 设置属性后需 Store)
        /// </summary>
        IFeature CreateFeature();
        IFeatureCursor Search(IQueryFilter filter, bool Recycling);
    }

    public interface IFeatureCursor
    {
        /// <summary>
        /// 下一个要素, 没有时返回 null
        /// </summary>
        IFeature NextFeature();
    }

    public interface IFeature
    {
        IFields Fields { get; }
        /// <summary>
        /// 要素的几何 (要素对象持有的那个; 改动后需 Store)
        /// </summary>
        IGeometry Shape { get; set; }
        object get_Value(int Index);
        void set_Value(int Index, object Value);
        /// <summary>
        /// 把属性和几何写入要素类
        /// </summary>
        void Store();
        /// <summary>
        /// 从要素类中删除
        /// </summary>
        void Delete();
    }

    public interface IRaster
    {
    }

    public interface IRasterDataset
    {
        IRaster CreateDefaultRaster();
    }
    #endregion

    #region 工作空间
    /// <summary>
    /// 内存工作空间 (代替 SDE 空间数据库)。
    /// 编辑: 编辑操作中做的 CreateFeature/Store/Delete 记录撤销信息。AbortEditOperation 撤销并放弃尚未结束的当前操作;
    /// 没有编辑会话 (调用方不用 StartEditing), 结束的操作即为最终结果。
    /// </summary>
    public class InMemoryWorkspaceClass : IWorkspace, IFeatureWorkspace, IRasterWorkspaceEx, IWorkspaceEdit
    {
        private List<InMemoryFeatureClass> m_FeatureClasses = new List<InMemoryFeatureClass>();
        private List<RasterDatasetClass> m_RasterDatasets = new List<RasterDatasetClass>();
        private List<Action> m_CurOperation = null;

        /// <summary>
        /// pathName: 工作空间名称 (调用方传 "SDE"; 替身不使用)
        /// </summary>
        public InMemoryWorkspaceClass(string pathName)
        {
        }

        #region 建立数据 (替身附加)
        /// <summary>
        /// 新建要素类。字段依次为 OBJECTID、SHAPE、GlobalID, 然后是 fieldNames 所列字段;
        /// 字段可写作 "名称" (文本) 或 "名称:类型" (类型为 esriFieldType 去掉前缀, 如 "STATUS:Integer")。
        /// shapeType 不保存 (调用方不读取)。
        /// </summary>
        public IFeatureClass CreateFeatureClass(string name, esriGeometryType shapeType, params string[] fieldNames)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");
            if (FindFeatureClass(name) != null) throw new COMException("要素类已存在: " + name, unchecked((int)0x80040352));
            InMemoryFeatureClass FeatClass = new InMemoryFeatureClass(this, name, fieldNames ?? new string[0]);
            m_FeatureClasses.Add(FeatClass);
            return FeatClass;
        }

        /// <summary>
        /// 新建栅格数据集 (单波段)。values[行, 列], 第 0 行是最上 (北) 边, 左上角坐标为 (xMin, yMax);
        /// double.NaN 为无数据。
        /// </summary>
        public IRasterDataset CreateRasterDataset(string name, double xMin, double yMax, double cellSize, double[,] values)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");
            if (values == null) throw new ArgumentNullException("values");
            if (cellSize <= 0) throw new ArgumentOutOfRangeException("cellSize");
            if (FindRasterDataset(name) != null) throw new COMException("栅格数据集已存在: " + name, unchecked((int)0x80040352));
            RasterDatasetClass Dataset = new RasterDatasetClass(name, xMin, yMax, cellSize, values);
            m_RasterDatasets.Add(Dataset);
            return Dataset;
        }
        #endregion

        public IFeatureClass OpenFeatureClass(string Name)
        {
            InMemoryFeatureClass FeatClass = FindFeatureClass(Name);
            if (FeatClass == null) throw new COMException("要素类不存在: " + Name, unchecked((int)0x80040351));
            return FeatClass;
        }

        public IRasterDataset OpenRasterDataset(string Name)
        {
            RasterDatasetClass Dataset = FindRasterDataset(Name);
            if (Dataset == null) throw new COMException("栅格数据集不存在: " + Name, unchecked((int)0x80040351));
            return Dataset;
        }

        /// <summary>
        /// 名称比较: 不分大小写; 有一方不带所有者前缀 (如 "SDE.") 时只比较表名
        /// </summary>
        private static bool NamesMatch(string a, string b)
        {
            if (a == null || b == null) return false;
            if (string.Equals(a, b, StringComparison.OrdinalIgnoreCase)) return true;
            bool OwnerA = a.IndexOf('.') >= 0, OwnerB = b.IndexOf('.') >= 0;
            if (OwnerA == OwnerB) return false;
            return string.Equals(StripOwner(a), StripOwner(b), StringComparison.OrdinalIgnoreCase);
        }

        private static string StripOwner(string name)
        {
            int Pos = name.LastIndexOf('.');
            return Pos >= 0 ? name.Substring(Pos + 1) : name;
        }

        private InMemoryFeatureClass FindFeatureClass(string name)
        {
            return m_FeatureClasses.Find(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase))
                ?? m_FeatureClasses.Find(f => NamesMatch(f.Name, name));
        }

        private RasterDatasetClass FindRasterDataset(string name)
        {
            return m_RasterDatasets.Find(r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase))
                ?? m_RasterDatasets.Find(r => NamesMatch(r.Name, name));
        }

        #region IWorkspaceEdit
        /// <summary>
        /// 开始编辑操作 (已有未结束的操作时, 先按 StopEditOperation 结束它)
        /// </summary>
        public void StartEditOperation()
        {
            if (m_CurOperation != null) StopEditOperation();
            m_CurOperation = new List<Action>();
        }

        public void StopEditOperation()
        {
            m_CurOperation = null;
        }

        public void AbortEditOperation()
        {
            if (m_CurOperation == null) return;
            RunUndo(m_CurOperation);
            m_CurOperation = null;
        }

        /// <summary>
        /// 记录一次修改的撤销动作 (只在编辑操作中记录)
        /// </summary>
        internal void RecordUndo(Action undo)
        {
            if (m_CurOperation != null) m_CurOperation.Add(undo);
        }

        private static void RunUndo(List<Action> operation)
        {
            for (int i = operation.Count - 1; i >= 0; i--) operation[i]();
        }
        #endregion
    }
    #endregion

    #region 字段
    public class FieldClass
    {
        private string m_Name;
        private esriFieldType m_Type;

        public FieldClass(string name, esriFieldType type)
        {
            m_Name = name;
            m_Type = type;
        }

        public string Name { get { return m_Name; } }
        public esriFieldType Type { get { return m_Type; } }
    }

    public class FieldsClass : IFields
    {
        private List<FieldClass> m_Fields = new List<FieldClass>();

        internal void AddField(FieldClass field)
        {
            m_Fields.Add(field);
        }

        public int FieldCount { get { return m_Fields.Count; } }

        public int FindField(string Name)
        {
            return m_Fields.FindIndex(f => string.Equals(f.Name, Name, StringComparison.OrdinalIgnoreCase));
        }
    }
    #endregion

    #region 要素类、要素、游标、查询条件
    public class QueryFilterClass : IQueryFilter
    {
        private string m_WhereClause = string.Empty;

        public string WhereClause { get { return m_WhereClause; } set { m_WhereClause = value ?? string.Empty; } }
    }

    /// <summary>
    /// 内存要素类: 行按 OID 保存, 每行是字段值数组 (几何在 SHAPE 字段)
    /// </summary>
    public class InMemoryFeatureClass : IFeatureClass, IDataset
    {
        public const string COIDFieldName = "OBJECTID";
        public const string CShapeFieldName = "SHAPE";
        public const string CGlobalIDFieldName = "GlobalID";

        private InMemoryWorkspaceClass m_Workspace;
        private string m_Name;
        private FieldsClass m_Fields = new FieldsClass();
        private SortedDictionary<int, object[]> m_Rows = new SortedDictionary<int, object[]>();
        private int m_NextOID = 1;

        internal InMemoryFeatureClass(InMemoryWorkspaceClass workspace, string name, string[] fieldNames)
        {
            m_Workspace = workspace;
            m_Name = name;
            m_Fields.AddField(new FieldClass(COIDFieldName, esriFieldType.esriFieldTypeOID));
            m_Fields.AddField(new FieldClass(CShapeFieldName, esriFieldType.esriFieldTypeGeometry));
            m_Fields.AddField(new FieldClass(CGlobalIDFieldName, esriFieldType.esriFieldTypeGlobalID));
            foreach (string FieldDef in fieldNames)
            {
                string FieldName = FieldDef;
                esriFieldType FieldType = esriFieldType.esriFieldTypeString;
                int Pos = FieldDef.IndexOf(':');
                if (Pos > 0)
                {
                    FieldName = FieldDef.Substring(0, Pos);
                    FieldType = (esriFieldType)Enum.Parse(typeof(esriFieldType), "esriFieldType" + FieldDef.Substring(Pos + 1), true);
                }
                if (m_Fields.FindField(FieldName) >= 0) throw new ArgumentException("字段重复: " + FieldName);
                m_Fields.AddField(new FieldClass(FieldName, FieldType));
            }
        }

        #region IDataset
        public string Name { get { return m_Name; } }
        #endregion

        #region IFeatureClass
        /// <summary>
        /// 别名: 不带所有者前缀的名称
        /// </summary>
        public string AliasName
        {
            get
            {
                int Pos = m_Name.LastIndexOf('.');
                return Pos >= 0 ? m_Name.Substring(Pos + 1) : m_Name;
            }
        }

        public IFields Fields { get { return m_Fields; } }
        public int FindField(string Name) { return m_Fields.FindField(Name); }

        public IFeature CreateFeature()
        {
            int OID = m_NextOID++;
            object[] Values = new object[m_Fields.FieldCount];
            Values[0] = OID;
            Values[2] = "{" + Guid.NewGuid().ToString("D").ToUpperInvariant() + "}";
            m_Rows.Add(OID, Values);
            m_Workspace.RecordUndo(delegate { m_Rows.Remove(OID); });
            return new InMemoryFeature(this, OID, CopyValues(Values));
        }

        /// <summary>
        /// 查询: 游标取的是查询时符合条件的 OID, 每次 NextFeature 返回新的要素对象
        /// </summary>
        public IFeatureCursor Search(IQueryFilter filter, bool Recycling)
        {
            // The Recycling argument is ignored. Every NextFeature call builds a fresh feature
            // object holding its own copy of the row. In ArcObjects, a recycling cursor reuses one
            // row object across fetches.
            List<WhereCondition> Conditions = WhereCondition.Parse(filter == null ? null : filter.WhereClause, m_Fields);
            List<int> OIDs = new List<int>();
            foreach (KeyValuePair<int, object[]> Row in m_Rows)
                if (Conditions.TrueForAll(c => c.Matches(Row.Value))) OIDs.Add(Row.Key);
            return new InMemoryFeatureCursor(this, OIDs);
        }
        #endregion

        #region 内部读写
        internal IFeature FetchFeature(int oid)
        {
            object[] Values;
            return m_Rows.TryGetValue(oid, out Values) ? new InMemoryFeature(this, oid, CopyValues(Values)) : null;
        }

        internal void StoreRow(int oid, object[] values)
        {
            object[] Old;
            if (!m_Rows.TryGetValue(oid, out Old)) throw new COMException("要素已被删除: OID=" + oid, unchecked((int)0x80040952));
            m_Rows[oid] = CopyValues(values);
            m_Workspace.RecordUndo(delegate { m_Rows[oid] = Old; });
        }

        internal void DeleteRow(int oid)
        {
            object[] Old;
            if (!m_Rows.TryGetValue(oid, out Old)) throw new COMException("要素已被删除: OID=" + oid, unchecked((int)0x80040952));
            m_Rows.Remove(oid);
            m_Workspace.RecordUndo(delegate { m_Rows[oid] = Old; });
        }

        /// <summary>
        /// 复制字段值 (几何深复制)
        /// </summary>
        internal static object[] CopyValues(object[] values)
        {
            object[] Copy = (object[])values.Clone();
            IClone Shape = Copy[1] as IClone;
            if (Shape != null) Copy[1] = Shape.Clone();
            return Copy;
        }
        #endregion
    }

    /// <summary>
    /// 内存要素: 取出时的一份副本, Store 时写回要素类
    /// </summary>
    public class InMemoryFeature : IFeature
    {
        private InMemoryFeatureClass m_Class;
        private int m_OID;
        private object[] m_Values;

        internal InMemoryFeature(InMemoryFeatureClass featClass, int oid, object[] values)
        {
            m_Class = featClass;
            m_OID = oid;
            m_Values = values;
        }

        public IFields Fields { get { return m_Class.Fields; } }

        public IGeometry Shape
        {
            get { return m_Values[1] as IGeometry; }
            set { m_Values[1] = value; }
        }

        public object get_Value(int Index)
        {
            return m_Values[Index];
        }

        /// <summary>
        /// 设置字段值 (OBJECTID 只读; 替身允许改写 GlobalID, 便于准备测试数据)
        /// </summary>
        public void set_Value(int Index, object Value)
        {
            if (Index == 0) throw new COMException("OBJECTID 字段不能修改", unchecked((int)0x80040655));
            if (Index == 1 && Value != null && !(Value is IGeometry)) throw new ArgumentException("SHAPE 字段只接受几何");
            m_Values[Index] = Value is DBNull ? null : Value;
        }

        public void Store()
        {
            m_Class.StoreRow(m_OID, m_Values);
        }

        public void Delete()
        {
            m_Class.DeleteRow(m_OID);
        }
    }

    public class InMemoryFeatureCursor : IFeatureCursor
    {
        private InMemoryFeatureClass m_Class;
        private List<int> m_OIDs;
        private int m_Index = 0;

        internal InMemoryFeatureCursor(InMemoryFeatureClass featClass, List<int> oids)
        {
            m_Class = featClass;
            m_OIDs = oids;
        }

        public IFeature NextFeature()
        {
            while (m_Index < m_OIDs.Count)
            {
                IFeature Feature = m_Class.FetchFeature(m_OIDs[m_Index++]);
                if (Feature != null) return Feature; // 已删除的跳过
            }
            return null;
        }
    }

    /// <summary>
    /// 查询条件中的一项: 字段 = 值 / 字段 &lt;&gt; 值 / 字段 IS [NOT] NULL
    /// </summary>
    internal class WhereCondition
    {
        private static readonly Regex s_Compare = new Regex(
            @"^\s*\[?(?<f>[^\s=<>!\[\]]+)\]?\s*(?<op>=|<>|!=)\s*(?:N?'(?<s>(?:[^']|'')*)'|(?<n>[-+]?\d+(?:\.\d+)?))\s*$",
            RegexOptions.Singleline);
        private static readonly Regex s_IsNull = new Regex(
            @"^\s*\[?(?<f>[^\s=<>!\[\]]+)\]?\s+IS\s+(?<not>NOT\s+)?NULL\s*$", RegexOptions.IgnoreCase);

        private int m_FieldIndex;
        private bool m_Negate;
        private bool m_IsNullTest;
        private string m_Text;
        private double? m_Number;

        public static List<WhereCondition> Parse(string where, IFields fields)
        {
            List<WhereCondition> Conditions = new List<WhereCondition>();
            if (string.IsNullOrWhiteSpace(where)) return Conditions;
            foreach (string Part in SplitAnd(where))
            {
                WhereCondition c = new WhereCondition();
                Match m = s_Compare.Match(Part);
                if (m.Success)
                {
                    c.m_Negate = m.Groups["op"].Value != "=";
                    if (m.Groups["s"].Success) c.m_Text = m.Groups["s"].Value.Replace("''", "'");
                    else c.m_Number = double.Parse(m.Groups["n"].Value, CultureInfo.InvariantCulture);
                }
                else
                {
                    m = s_IsNull.Match(Part);
                    if (!m.Success) throw new COMException("无效的 SQL 条件: " + where, unchecked((int)0x80041309));
                    c.m_IsNullTest = true;
                    c.m_Negate = m.Groups["not"].Success;
                }
                c.m_FieldIndex = fields.FindField(m.Groups["f"].Value);
                if (c.m_FieldIndex < 0) throw new COMException("字段不存在: " + m.Groups["f"].Value, unchecked((int)0x80040207));
                Conditions.Add(c);
            }
            return Conditions;
        }

        /// <summary>
        /// 按引号外的 AND 拆分
        /// </summary>
        private static List<string> SplitAnd(string where)
        {
            List<string> Parts = new List<string>();
            StringBuilder Cur = new StringBuilder();
            bool InQuote = false;
            for (int i = 0; i < where.Length; i++)
            {
                char ch = where[i];
                if (ch == '\'') InQuote = !InQuote;
                if (!InQuote && char.IsWhiteSpace(ch) && i + 4 < where.Length
                    && string.Compare(where, i + 1, "AND", 0, 3, StringComparison.OrdinalIgnoreCase) == 0
                    && char.IsWhiteSpace(where[i + 4]))
                {
                    Parts.Add(Cur.ToString());
                    Cur.Clear();
                    i += 4;
                    continue;
                }
                Cur.Append(ch);
            }
            Parts.Add(Cur.ToString());
            return Parts;
        }

        public bool Matches(object[] values)
        {
            object v = values[m_FieldIndex];
            if (m_IsNullTest) return (v == null) != m_Negate;
            if (v == null) return false; // 与 SQL 相同, NULL 不等于也不"不等于"任何值
            return Equal(v) != m_Negate;
        }

        private bool Equal(object v)
        {
            if (m_Number.HasValue)
            {
                try
                {
                    return Convert.ToDouble(v, CultureInfo.InvariantCulture) == m_Number.Value;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            // GUID 与数据库一样, 不分大小写和花括号
            Guid g1, g2;
            if (Guid.TryParse(m_Text, out g1))
            {
                if (v is Guid) return (Guid)v == g1;
                if (Guid.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), out g2)) return g1 == g2;
            }
            return string.Equals(Convert.ToString(v, CultureInfo.InvariantCulture), m_Text, StringComparison.OrdinalIgnoreCase);
        }
    }
    #endregion
}
