// 本文件是本项目自写的 ESRI ArcGIS ArcObjects 替身 (stand-in for ArcGIS ArcObjects written for this project),
// 只是普通的接口和类, 没有渲染器。Geometry: 点、线、面、矩形、几何包, 计算交给 NetTopologySuite。
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.esriSystem;
using NetTopologySuite.Algorithm;
using Coordinate = NetTopologySuite.Geometries.Coordinate;
using GeometryFactory = NetTopologySuite.Geometries.GeometryFactory;
using LineSegment = NetTopologySuite.Geometries.LineSegment;
using NtsGeometry = NetTopologySuite.Geometries.Geometry;
using NtsLineString = NetTopologySuite.Geometries.LineString;
using NtsPolygon = NetTopologySuite.Geometries.Polygon;
using UnaryUnionOp = NetTopologySuite.Operation.Union.UnaryUnionOp;

namespace ESRI.ArcGIS.Geometry
{
    #region 枚举
    /// <summary>
    /// 几何类型 (值与 ArcObjects 相同)
    /// </summary>
    public enum esriGeometryType
    {
        esriGeometryPoint = 1,
        esriGeometryPolyline = 3,
        esriGeometryPolygon = 4,
        esriGeometryEnvelope = 5,
        esriGeometryBag = 17
    }

    /// <summary>
    /// 求线上最近点时曲线端点的延长方式 (调用方只用不延长)
    /// </summary>
    public enum esriSegmentExtension
    {
        esriNoExtension = 0
    }
    #endregion

    #region 接口
    public interface IGeometry
    {
        esriGeometryType GeometryType { get; }
        /// <summary>
        /// 外包矩形 (每次返回新对象)
        /// </summary>
        IEnvelope Envelope { get; }
        bool IsEmpty { get; }
    }

    public interface IPoint : IGeometry
    {
        double X { get; set; }
        double Y { get; set; }
        void PutCoords(double X, double Y);
    }

    public interface IEnvelope : IGeometry
    {
        double XMin { get; }
        double YMin { get; }
        double XMax { get; }
        double YMax { get; }
        void PutCoords(double XMin, double YMin, double XMax, double YMax);
        void Union(IEnvelope inEnvelope);
        void Expand(double dx, double dy, bool asRatio);
    }

    public interface ICurve : IGeometry
    {
        double Length { get; }
        /// <summary>
        /// 起点 (读时返回副本; 写时空线上加入第一个点, 否则替换第一个点)
        /// </summary>
        IPoint FromPoint { get; set; }
        /// <summary>
        /// 终点 (读时返回副本; 写时线上不足两点则追加, 否则替换最后一个点)
        /// </summary>
        IPoint ToPoint { get; set; }
        void QueryPointAndDistance(esriSegmentExtension extension, IPoint inPoint, bool asRatio, IPoint outPoint,
            ref double distanceAlongCurve, ref double distanceFromCurve, ref bool bRightSide);
    }

    public interface IPolycurve : ICurve
    {
        /// <summary>
        /// 在距起点 distance 处插入一个节点 (调用方只用 asRatio=false, createPart=false)。newSegmentIndex 是新节点在其部分中的点序号
        /// (即从新节点开始的线段序号); 该处已有节点或距离在线外时不插入, 报告该处 (或最近端点) 节点的序号。
        /// </summary>
        void SplitAtDistance(double distance, bool asRatio, bool createPart,
            out bool splitHappened, out int newPartIndex, out int newSegmentIndex);
    }

    public interface IPolyline : IPolycurve
    {
    }

    public interface IPolygon : IPolycurve
    {
        /// <summary>
        /// 闭合各个环 (末点不等于首点时追加首点)
        /// </summary>
        void Close();
    }

    public interface IPointCollection
    {
        int PointCount { get; }
        /// <summary>
        /// 第 i 个点的副本 (多部分时按部分顺序连续编号)
        /// </summary>
        IPoint get_Point(int i);
        /// <summary>
        /// 加入点的副本, 加在末尾 (调用方 before/after 都传 Missing)
        /// </summary>
        void AddPoint(IPoint inPoint, ref object before, ref object after);
    }

    public interface IGeometryCollection
    {
        int GeometryCount { get; }
        IGeometry get_Geometry(int index);
        /// <summary>
        /// 加在末尾 (调用方 before/after 都传 Missing)
        /// </summary>
        void AddGeometry(IGeometry inGeometry, ref object before, ref object after);
    }

    public interface IEnumGeometry
    {
        IGeometry Next();
        void Reset();
    }

    public interface ITopologicalOperator
    {
        /// <summary>
        /// 用枚举中全部几何的并集替换当前几何
        /// </summary>
        void ConstructUnion(IEnumGeometry geometries);
    }

    public interface IRelationalOperator
    {
        /// <summary>
        /// 另一几何是否在本几何之内（含边界）
        /// </summary>
        bool Contains(IGeometry other);
    }
    #endregion

    #region 点
    public class PointClass : IPoint, IClone
    {
        private double m_X = double.NaN;
        private double m_Y = double.NaN;

        public PointClass()
        {
        }

        internal PointClass(double x, double y)
        {
            m_X = x;
            m_Y = y;
        }

        public esriGeometryType GeometryType
        {
            get { return esriGeometryType.esriGeometryPoint; }
        }

        public IEnvelope Envelope
        {
            get
            {
                EnvelopeClass Env = new EnvelopeClass();
                if (!IsEmpty) Env.PutCoords(m_X, m_Y, m_X, m_Y);
                return Env;
            }
        }

        public bool IsEmpty
        {
            get { return double.IsNaN(m_X) || double.IsNaN(m_Y); }
        }

        public double X
        {
            get { return m_X; }
            set { m_X = value; }
        }

        public double Y
        {
            get { return m_Y; }
            set { m_Y = value; }
        }

        public void PutCoords(double X, double Y)
        {
            m_X = X;
            m_Y = Y;
        }

        public IClone Clone()
        {
            return new PointClass(m_X, m_Y);
        }

        public override string ToString()
        {
            return "POINT (" + m_X + " " + m_Y + ")";
        }
    }
    #endregion

    #region 矩形
    public class EnvelopeClass : IEnvelope, IClone
    {
        private double m_XMin = double.NaN, m_YMin = double.NaN, m_XMax = double.NaN, m_YMax = double.NaN;

        public esriGeometryType GeometryType
        {
            get { return esriGeometryType.esriGeometryEnvelope; }
        }

        public IEnvelope Envelope
        {
            get { return (IEnvelope)Clone(); }
        }

        public bool IsEmpty
        {
            get { return double.IsNaN(m_XMin) || double.IsNaN(m_YMin) || double.IsNaN(m_XMax) || double.IsNaN(m_YMax); }
        }

        public double XMin { get { return m_XMin; } }
        public double YMin { get { return m_YMin; } }
        public double XMax { get { return m_XMax; } }
        public double YMax { get { return m_YMax; } }

        public double Width
        {
            get { return IsEmpty ? 0 : m_XMax - m_XMin; }
        }

        public double Height
        {
            get { return IsEmpty ? 0 : m_YMax - m_YMin; }
        }

        public void PutCoords(double XMin, double YMin, double XMax, double YMax)
        {
            m_XMin = Math.Min(XMin, XMax);
            m_XMax = Math.Max(XMin, XMax);
            m_YMin = Math.Min(YMin, YMax);
            m_YMax = Math.Max(YMin, YMax);
        }

        /// <summary>
        /// 扩大到同时包含另一个矩形
        /// </summary>
        public void Union(IEnvelope inEnvelope)
        {
            if (inEnvelope == null || inEnvelope.IsEmpty) return;
            if (IsEmpty)
            {
                PutCoords(inEnvelope.XMin, inEnvelope.YMin, inEnvelope.XMax, inEnvelope.YMax);
                return;
            }
            m_XMin = Math.Min(m_XMin, inEnvelope.XMin);
            m_YMin = Math.Min(m_YMin, inEnvelope.YMin);
            m_XMax = Math.Max(m_XMax, inEnvelope.XMax);
            m_YMax = Math.Max(m_YMax, inEnvelope.YMax);
        }

        /// <summary>
        /// asRatio=false: 四边各向外移 dx/dy; asRatio=true: 以中心为准把宽高乘以 dx/dy
        /// </summary>
        public void Expand(double dx, double dy, bool asRatio)
        {
            if (IsEmpty) return;
            if (asRatio)
            {
                double cx = (m_XMin + m_XMax) / 2, cy = (m_YMin + m_YMax) / 2;
                double hw = Width * dx / 2, hh = Height * dy / 2;
                m_XMin = cx - hw; m_XMax = cx + hw;
                m_YMin = cy - hh; m_YMax = cy + hh;
            }
            else
            {
                m_XMin -= dx; m_XMax += dx;
                m_YMin -= dy; m_YMax += dy;
            }
        }

        public IClone Clone()
        {
            EnvelopeClass Env = new EnvelopeClass();
            Env.m_XMin = m_XMin; Env.m_YMin = m_YMin; Env.m_XMax = m_XMax; Env.m_YMax = m_YMax;
            return Env;
        }

        public override string ToString()
        {
            return "ENVELOPE (" + m_XMin + " " + m_YMin + ", " + m_XMax + " " + m_YMax + ")";
        }
    }
    #endregion

    #region 线和面
    /// <summary>
    /// 线和面的公共部分: 按部分 (路径/环) 存放的节点
    /// </summary>
    public abstract class PolycurveBase : IPolycurve, IPointCollection, ITopologicalOperator, IRelationalOperator, IClone
    {
        internal List<List<Coordinate>> m_Parts = new List<List<Coordinate>>();

        public abstract esriGeometryType GeometryType { get; }

        /// <summary>
        /// 面的各部分是闭合的环
        /// </summary>
        internal abstract bool IsRing { get; }

        /// <summary>
        /// 转为 NetTopologySuite 几何
        /// </summary>
        internal abstract NtsGeometry ToNts();

        /// <summary>
        /// 由 NetTopologySuite 几何设置节点
        /// </summary>
        internal abstract void SetFromNts(NtsGeometry g);

        protected abstract PolycurveBase CreateEmpty();

        #region IGeometry
        public IEnvelope Envelope
        {
            get
            {
                EnvelopeClass Env = new EnvelopeClass();
                if (!IsEmpty)
                {
                    NetTopologySuite.Geometries.Envelope e = new NetTopologySuite.Geometries.Envelope();
                    foreach (List<Coordinate> Part in m_Parts)
                        foreach (Coordinate c in Part) e.ExpandToInclude(c);
                    Env.PutCoords(e.MinX, e.MinY, e.MaxX, e.MaxY);
                }
                return Env;
            }
        }

        public bool IsEmpty
        {
            get { return PointCount == 0; }
        }
        #endregion

        #region IPointCollection
        public int PointCount
        {
            get
            {
                int Count = 0;
                foreach (List<Coordinate> Part in m_Parts) Count += Part.Count;
                return Count;
            }
        }

        public IPoint get_Point(int i)
        {
            int PartIdx, PtIdx;
            Locate(i, out PartIdx, out PtIdx);
            Coordinate c = m_Parts[PartIdx][PtIdx];
            return new PointClass(c.X, c.Y);
        }

        /// <summary>
        /// The before and after arguments are ignored here, and the copied point always goes to the
        /// end of the last part, with a first part created when there is none. ArcObjects instead
        /// inserts the point before or after the index given in either argument.
        /// </summary>
        public void AddPoint(IPoint inPoint, ref object before, ref object after)
        {
            if (inPoint == null) throw new ArgumentNullException("inPoint");
            Coordinate c = new Coordinate(inPoint.X, inPoint.Y);
            if (m_Parts.Count == 0) m_Parts.Add(new List<Coordinate>());
            m_Parts[m_Parts.Count - 1].Add(c);
        }

        private void Locate(int i, out int partIdx, out int ptIdx)
        {
            int Rest = i;
            if (i >= 0)
            {
                for (int p = 0; p < m_Parts.Count; p++)
                {
                    if (Rest < m_Parts[p].Count)
                    {
                        partIdx = p;
                        ptIdx = Rest;
                        return;
                    }
                    Rest -= m_Parts[p].Count;
                }
            }
            throw new ArgumentOutOfRangeException("i", i, "点序号超出范围 (共 " + PointCount + " 个点)");
        }
        #endregion

        #region ICurve
        public double Length
        {
            get
            {
                if (IsEmpty) return 0;
                return ToNtsLinear().Length;
            }
        }

        public IPoint FromPoint
        {
            get
            {
                if (IsEmpty) return new PointClass();
                Coordinate c = FirstPart()[0];
                return new PointClass(c.X, c.Y);
            }
            set
            {
                Coordinate c = new Coordinate(value.X, value.Y);
                List<Coordinate> Part = FirstPart();
                if (Part == null)
                {
                    m_Parts.Add(new List<Coordinate> { c });
                }
                else if (Part.Count == 1 && m_Parts.Count == 1 && m_ToPointOnly)
                {
                    Part.Insert(0, c); // 先设了终点
                }
                else
                {
                    Part[0] = c;
                }
                m_ToPointOnly = false;
            }
        }

        public IPoint ToPoint
        {
            get
            {
                if (IsEmpty) return new PointClass();
                List<Coordinate> Part = LastPart();
                Coordinate c = Part[Part.Count - 1];
                return new PointClass(c.X, c.Y);
            }
            set
            {
                Coordinate c = new Coordinate(value.X, value.Y);
                List<Coordinate> Part = LastPart();
                if (Part == null)
                {
                    m_Parts.Add(new List<Coordinate> { c });
                    m_ToPointOnly = true;
                }
                else if (Part.Count == 1 && m_Parts.Count == 1)
                {
                    Part.Add(c);
                }
                else
                {
                    Part[Part.Count - 1] = c;
                }
            }
        }

        /// <summary>
        /// 空线上只设了终点 (随后设起点时插在前面)
        /// </summary>
        private bool m_ToPointOnly = false;

        /// <summary>
        /// 求线上离 inPoint 最近的点及其沿线距离、离线距离和是否在线的右侧 (调用方只用 asRatio=false)
        /// </summary>
        public void QueryPointAndDistance(esriSegmentExtension extension, IPoint inPoint, bool asRatio, IPoint outPoint,
            ref double distanceAlongCurve, ref double distanceFromCurve, ref bool bRightSide)
        {
            // Neither extension nor asRatio is read here. The search never extends the curve, and
            // distanceAlongCurve is always an absolute length. ArcObjects reports that distance as
            // a fraction of the curve length when asRatio is true.
            if (IsEmpty || inPoint == null || inPoint.IsEmpty) throw new ArgumentException("空几何不能求最近点");
            Coordinate p = new Coordinate(inPoint.X, inPoint.Y);

            List<LineSegment> Segments = GetSegments();
            double BestDist = double.MaxValue, BestAlong = 0, Walked = 0;
            Coordinate BestPt = null;
            int BestSide = 0;
            if (Segments.Count == 0)
            {
                // 只有一个点
                Coordinate c = FirstPart()[0];
                BestPt = c;
                BestDist = c.Distance(p);
            }
            for (int i = 0; i < Segments.Count; i++)
            {
                LineSegment Seg = Segments[i];
                double t = Seg.Length > 0 ? Seg.ProjectionFactor(p) : 0;
                t = Math.Max(0, Math.Min(1, t));
                Coordinate Pt = Seg.PointAlong(t);
                double Dist = Pt.Distance(p);
                if (Dist < BestDist)
                {
                    BestDist = Dist;
                    BestPt = Pt;
                    BestAlong = Walked + t * Seg.Length;
                    BestSide = Seg.OrientationIndex(p);
                }
                Walked += Seg.Length;
            }
            if (outPoint != null) outPoint.PutCoords(BestPt.X, BestPt.Y);
            distanceAlongCurve = BestAlong;
            distanceFromCurve = BestDist;
            bRightSide = BestSide < 0; // 顺时针方向即右侧
        }
        #endregion

        #region IPolycurve
        public void SplitAtDistance(double distance, bool asRatio, bool createPart,
            out bool splitHappened, out int newPartIndex, out int newSegmentIndex)
        {
            // asRatio and createPart are ignored here. distance is always taken as an absolute
            // length, and any new vertex is inserted into the existing part. ArcObjects reads
            // distance as a fraction of the length when asRatio is true, and starts a new part at
            // the split point when createPart is true.
            splitHappened = false;
            newPartIndex = 0;
            newSegmentIndex = 0;
            if (IsEmpty) return;

            double Total = Length;
            double d = distance;
            double Tol = 1e-9 * Math.Max(1.0, Total);
            double Walked = 0;
            for (int p = 0; p < m_Parts.Count; p++)
            {
                List<Coordinate> Part = m_Parts[p];
                if (Part.Count == 0) continue;
                for (int i = 0; i < Part.Count - 1; i++)
                {
                    double SegLen = Part[i].Distance(Part[i + 1]);
                    if (d <= Walked + Tol)
                    {
                        // 正好落在已有节点上 (或在起点之前)
                        newPartIndex = p;
                        newSegmentIndex = i;
                        return;
                    }
                    if (d < Walked + SegLen - Tol)
                    {
                        double t = (d - Walked) / SegLen;
                        Coordinate c = new Coordinate(Part[i].X + (Part[i + 1].X - Part[i].X) * t,
                                                      Part[i].Y + (Part[i + 1].Y - Part[i].Y) * t);
                        Part.Insert(i + 1, c);
                        splitHappened = true;
                        newPartIndex = p;
                        newSegmentIndex = i + 1;
                        return;
                    }
                    Walked += SegLen;
                }
                if (d <= Walked + Tol)
                {
                    newPartIndex = p;
                    newSegmentIndex = Part.Count - 1;
                    return;
                }
            }
            // 超出终点: 报告最后一个节点
            newPartIndex = m_Parts.Count - 1;
            newSegmentIndex = m_Parts[m_Parts.Count - 1].Count - 1;
        }
        #endregion

        #region ITopologicalOperator
        public void ConstructUnion(IEnumGeometry geometries)
        {
            List<NtsGeometry> Items = new List<NtsGeometry>();
            geometries.Reset();
            IGeometry g = geometries.Next();
            while (g != null)
            {
                NtsGeometry n = NtsUtil.ToNts(g);
                if (n != null && !n.IsEmpty) Items.Add(n);
                g = geometries.Next();
            }
            geometries.Reset();
            SetFromNts(Items.Count == 0 ? NtsUtil.Factory.CreateGeometryCollection() : UnaryUnionOp.Union(Items));
        }

        public bool Contains(IGeometry other)
        {
            NtsGeometry n = NtsUtil.ToNts(other);
            return n != null && !n.IsEmpty && ToNts().Covers(n);
        }
        #endregion

        public IClone Clone()
        {
            PolycurveBase Copy = CreateEmpty();
            foreach (List<Coordinate> Part in m_Parts)
            {
                List<Coordinate> NewPart = new List<Coordinate>();
                foreach (Coordinate c in Part) NewPart.Add(new Coordinate(c.X, c.Y));
                Copy.m_Parts.Add(NewPart);
            }
            Copy.m_ToPointOnly = m_ToPointOnly;
            return Copy;
        }

        #region 内部方法
        private List<Coordinate> FirstPart()
        {
            foreach (List<Coordinate> Part in m_Parts) if (Part.Count > 0) return Part;
            return m_Parts.Count > 0 ? m_Parts[0] : null;
        }

        private List<Coordinate> LastPart()
        {
            for (int i = m_Parts.Count - 1; i >= 0; i--) if (m_Parts[i].Count > 0) return m_Parts[i];
            return m_Parts.Count > 0 ? m_Parts[m_Parts.Count - 1] : null;
        }

        /// <summary>
        /// 各部分的线段 (面的环若未闭合, 补上闭合段)
        /// </summary>
        internal List<LineSegment> GetSegments()
        {
            List<LineSegment> Segments = new List<LineSegment>();
            foreach (List<Coordinate> Part in m_Parts)
            {
                for (int i = 0; i < Part.Count - 1; i++) Segments.Add(new LineSegment(Part[i], Part[i + 1]));
                if (IsRing && Part.Count > 2 && !Part[0].Equals2D(Part[Part.Count - 1]))
                    Segments.Add(new LineSegment(Part[Part.Count - 1], Part[0]));
            }
            return Segments;
        }

        /// <summary>
        /// 把各部分当作线 (面则为闭合环) 转为 NetTopologySuite 几何, 用于求长度
        /// </summary>
        internal NtsGeometry ToNtsLinear()
        {
            List<NtsLineString> Lines = new List<NtsLineString>();
            foreach (List<Coordinate> Part in m_Parts)
            {
                List<Coordinate> Coords = new List<Coordinate>(Part);
                if (IsRing && Coords.Count > 2 && !Coords[0].Equals2D(Coords[Coords.Count - 1])) Coords.Add(Coords[0].Copy());
                if (Coords.Count == 1) Coords.Add(Coords[0].Copy());
                if (Coords.Count >= 2) Lines.Add(NtsUtil.Factory.CreateLineString(Coords.ToArray()));
            }
            return NtsUtil.Factory.CreateMultiLineString(Lines.ToArray());
        }
        #endregion
    }

    /// <summary>
    /// 折线
    /// </summary>
    public class PolylineClass : PolycurveBase, IPolyline
    {
        public override esriGeometryType GeometryType
        {
            get { return esriGeometryType.esriGeometryPolyline; }
        }

        internal override bool IsRing
        {
            get { return false; }
        }

        protected override PolycurveBase CreateEmpty()
        {
            return new PolylineClass();
        }

        internal override NtsGeometry ToNts()
        {
            List<NtsLineString> Lines = new List<NtsLineString>();
            foreach (List<Coordinate> Part in m_Parts)
                if (Part.Count >= 2) Lines.Add(NtsUtil.Factory.CreateLineString(Part.ToArray()));
            if (Lines.Count == 1) return Lines[0];
            return NtsUtil.Factory.CreateMultiLineString(Lines.ToArray());
        }

        internal override void SetFromNts(NtsGeometry g)
        {
            m_Parts.Clear();
            AddLines(g);
        }

        private void AddLines(NtsGeometry g)
        {
            if (g == null || g.IsEmpty) return;
            if (g is NtsLineString)
            {
                m_Parts.Add(new List<Coordinate>(((NtsLineString)g).Coordinates));
            }
            else if (g is NtsPolygon)
            {
                AddLines(((NtsPolygon)g).Boundary);
            }
            else
            {
                for (int i = 0; i < g.NumGeometries; i++)
                    if (g.GetGeometryN(i) != g) AddLines(g.GetGeometryN(i));
            }
        }
    }

    /// <summary>
    /// 多边形 (外环顺时针, 内环逆时针; 用点集构造时不要求闭合)
    /// </summary>
    public class PolygonClass : PolycurveBase, IPolygon
    {
        public override esriGeometryType GeometryType
        {
            get { return esriGeometryType.esriGeometryPolygon; }
        }

        internal override bool IsRing
        {
            get { return true; }
        }

        protected override PolycurveBase CreateEmpty()
        {
            return new PolygonClass();
        }

        public void Close()
        {
            foreach (List<Coordinate> Part in m_Parts)
                if (Part.Count > 2 && !Part[0].Equals2D(Part[Part.Count - 1])) Part.Add(Part[0].Copy());
        }

        /// <summary>
        /// 各环按奇偶规则组成面; 自相交的环用 Buffer(0) 修正
        /// </summary>
        internal override NtsGeometry ToNts()
        {
            NtsGeometry Result = null;
            foreach (List<Coordinate> Part in m_Parts)
            {
                List<Coordinate> Coords = new List<Coordinate>();
                foreach (Coordinate c in Part)
                    if (Coords.Count == 0 || !Coords[Coords.Count - 1].Equals2D(c)) Coords.Add(c);
                if (Coords.Count > 1 && Coords[0].Equals2D(Coords[Coords.Count - 1])) Coords.RemoveAt(Coords.Count - 1);
                if (Coords.Count < 3) continue;
                Coords.Add(Coords[0].Copy());
                NtsGeometry Ring = NtsUtil.Factory.CreatePolygon(Coords.ToArray());
                if (!Ring.IsValid) Ring = Ring.Buffer(0);
                if (Ring.IsEmpty) continue;
                Result = Result == null ? Ring : Result.SymmetricDifference(Ring);
            }
            return Result ?? NtsUtil.Factory.CreatePolygon();
        }

        internal override void SetFromNts(NtsGeometry g)
        {
            m_Parts.Clear();
            AddPolygons(g);
        }

        private void AddPolygons(NtsGeometry g)
        {
            if (g == null || g.IsEmpty) return;
            NtsPolygon Poly = g as NtsPolygon;
            if (Poly != null)
            {
                m_Parts.Add(OrientedRing(Poly.ExteriorRing.Coordinates, false));
                foreach (NtsLineString Hole in Poly.InteriorRings) m_Parts.Add(OrientedRing(Hole.Coordinates, true));
                return;
            }
            for (int i = 0; i < g.NumGeometries; i++)
                if (g.GetGeometryN(i) != g) AddPolygons(g.GetGeometryN(i));
        }

        private static List<Coordinate> OrientedRing(Coordinate[] coords, bool counterClockwise)
        {
            List<Coordinate> Ring = new List<Coordinate>(coords);
            if (Orientation.IsCCW(coords) != counterClockwise) Ring.Reverse();
            return Ring;
        }
    }
    #endregion

    #region 几何包
    /// <summary>
    /// 几何包: 保存加入的几何对象本身, 可作为 IEnumGeometry 枚举
    /// </summary>
    public class GeometryBagClass : IGeometry, IGeometryCollection, IEnumGeometry, IClone
    {
        private List<IGeometry> m_Items = new List<IGeometry>();
        private int m_EnumIndex = 0;

        public esriGeometryType GeometryType
        {
            get { return esriGeometryType.esriGeometryBag; }
        }

        public IEnvelope Envelope
        {
            get
            {
                EnvelopeClass Env = new EnvelopeClass();
                foreach (IGeometry g in m_Items) Env.Union(g.Envelope);
                return Env;
            }
        }

        public bool IsEmpty
        {
            get { return m_Items.Count == 0; }
        }

        public int GeometryCount
        {
            get { return m_Items.Count; }
        }

        public IGeometry get_Geometry(int index)
        {
            return m_Items[index];
        }

        /// <summary>
        /// before and after are ignored here, and the geometry always goes to the end of the bag.
        /// ArcObjects places it before or after the index given in either argument.
        /// </summary>
        public void AddGeometry(IGeometry inGeometry, ref object before, ref object after)
        {
            if (inGeometry == null) throw new ArgumentNullException("inGeometry");
            m_Items.Add(inGeometry);
        }

        public IGeometry Next()
        {
            if (m_EnumIndex >= m_Items.Count) return null;
            return m_Items[m_EnumIndex++];
        }

        public void Reset()
        {
            m_EnumIndex = 0;
        }

        public IClone Clone()
        {
            GeometryBagClass Copy = new GeometryBagClass();
            foreach (IGeometry g in m_Items)
            {
                IClone c = g as IClone;
                Copy.m_Items.Add(c != null ? (IGeometry)c.Clone() : g);
            }
            return Copy;
        }
    }
    #endregion

    #region NetTopologySuite 转换
    internal static class NtsUtil
    {
        public static readonly GeometryFactory Factory = new GeometryFactory();

        /// <summary>
        /// 任一替身几何转为 NetTopologySuite 几何 (空点返回空几何)
        /// </summary>
        public static NtsGeometry ToNts(IGeometry g)
        {
            if (g == null) return null;
            PolycurveBase Poly = g as PolycurveBase;
            if (Poly != null) return Poly.ToNts();
            IPoint Pt = g as IPoint;
            if (Pt != null) return Pt.IsEmpty ? (NtsGeometry)Factory.CreatePoint() : Factory.CreatePoint(new Coordinate(Pt.X, Pt.Y));
            IEnvelope Env = g as IEnvelope;
            if (Env != null)
            {
                if (Env.IsEmpty) return Factory.CreatePolygon();
                return Factory.ToGeometry(new NetTopologySuite.Geometries.Envelope(Env.XMin, Env.XMax, Env.YMin, Env.YMax));
            }
            IGeometryCollection Bag = g as IGeometryCollection;
            if (Bag != null)
            {
                List<NtsGeometry> Items = new List<NtsGeometry>();
                for (int i = 0; i < Bag.GeometryCount; i++)
                {
                    NtsGeometry n = ToNts(Bag.get_Geometry(i));
                    if (n != null) Items.Add(n);
                }
                return Factory.CreateGeometryCollection(Items.ToArray());
            }
            throw new NotSupportedException("不支持的几何类型: " + g.GetType().Name);
        }
    }
    #endregion
}
