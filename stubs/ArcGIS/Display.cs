// 本文件是本项目自写的 ESRI ArcGIS ArcObjects 替身 (stand-in for ArcGIS ArcObjects written for this project),
// 只是普通的接口和类, 没有渲染器。Display: 颜色与符号, 只保存属性; 可复制 (IClone) 并可持久化到内存 Blob 流 (IPersistStream)。
// 注意: 本命名空间不定义 Color/Font/Point 等名称, 以免与 System.Drawing 冲突。
using System;
using System.Collections.Generic;
using System.IO;
using ESRI.ArcGIS.esriSystem;

namespace ESRI.ArcGIS.Display
{
    #region 枚举 (值与 ArcObjects 相同)
    public enum esriSimpleMarkerStyle
    {
        esriSMSCircle = 0,
        esriSMSSquare = 1,
        esriSMSCross = 2,
        esriSMSX = 3,
        esriSMSDiamond = 4
    }

    /// <summary>
    /// The ArcObjects enumeration also has esriSLSInsideFrame (6), which is absent here.
    /// </summary>
    public enum esriSimpleLineStyle
    {
        esriSLSSolid = 0,
        esriSLSDash = 1,
        esriSLSDot = 2,
        esriSLSDashDot = 3,
        esriSLSDashDotDot = 4,
        esriSLSNull = 5
    }

    public enum esriSimpleFillStyle
    {
        esriSFSSolid = 0,
        esriSFSNull = 1,
        esriSFSHorizontal = 2,
        esriSFSVertical = 3,
        esriSFSForwardDiagonal = 4,
        esriSFSBackwardDiagonal = 5,
        esriSFSCross = 6,
        esriSFSDiagonalCross = 7
    }

    public enum esriArrowMarkerStyle
    {
        esriAMSPlain = 0
    }

    public enum esriLineCapStyle
    {
        esriLCSButt = 0,
        esriLCSRound = 1,
        esriLCSSquare = 2
    }

    public enum esriLineJoinStyle
    {
        esriLJSMitre = 0,
        esriLJSRound = 1,
        esriLJSBevel = 2
    }

    /// <summary>
    /// The ArcObjects enumeration also has esriTHAFull (3). Only left, center and right exist here.
    /// </summary>
    public enum esriTextHorizontalAlignment
    {
        esriTHALeft = 0,
        esriTHACenter = 1,
        esriTHARight = 2
    }

    /// <summary>
    /// The ArcObjects enumeration also has esriTVABaseline (2) and esriTVABottom (3). Only top and
    /// center exist here.
    /// </summary>
    public enum esriTextVerticalAlignment
    {
        esriTVATop = 0,
        esriTVACenter = 1
    }
    #endregion

    #region 颜色
    public interface IColor
    {
        /// <summary>
        /// 打包的颜色值: Red + Green*256 + Blue*65536
        /// </summary>
        int RGB { get; set; }
    }

    public interface IRgbColor : IColor
    {
        int Red { get; set; }
        int Green { get; set; }
        int Blue { get; set; }
    }

    /// <summary>
    /// RGB 颜色, 缺省为黑色
    /// </summary>
    public class RgbColorClass : IRgbColor, IClone, IPersistStream, IPersistData
    {
        private int m_Red, m_Green, m_Blue;

        public int Red { get { return m_Red; } set { m_Red = Clamp(value); } }
        public int Green { get { return m_Green; } set { m_Green = Clamp(value); } }
        public int Blue { get { return m_Blue; } set { m_Blue = Clamp(value); } }

        public int RGB
        {
            get { return m_Red | (m_Green << 8) | (m_Blue << 16); }
            set
            {
                m_Red = value & 0xFF;
                m_Green = (value >> 8) & 0xFF;
                m_Blue = (value >> 16) & 0xFF;
            }
        }

        private static int Clamp(int v)
        {
            return Math.Max(0, Math.Min(255, v));
        }

        /// <summary>
        /// 由分量创建颜色 (替身附加的便利方法)
        /// </summary>
        internal static RgbColorClass FromRgb(int r, int g, int b)
        {
            RgbColorClass c = new RgbColorClass();
            c.Red = r; c.Green = g; c.Blue = b;
            return c;
        }

        /// <summary>
        /// 任一 IColor 的副本
        /// </summary>
        internal static IColor Copy(IColor c)
        {
            if (c == null) return null;
            RgbColorClass Copy = new RgbColorClass();
            Copy.RGB = c.RGB;
            return Copy;
        }

        public IClone Clone() { return (IClone)Copy(this); }
        /// <summary>
        /// fClearDirty is ignored because these classes keep no dirty state. Under the COM
        /// IPersistStream contract, a nonzero value clears the object's dirty flag after saving.
        /// The same holds for every Save in this file.
        /// </summary>
        public void Save(IStream pstm, int fClearDirty) { PersistUtil.Save(this, pstm); }
        public void Load(IStream pstm) { PersistUtil.Load(this, pstm); }
        void IPersistData.WriteTo(BinaryWriter w) { w.Write(RGB); }
        void IPersistData.ReadFrom(BinaryReader r) { RGB = r.ReadInt32(); }

        public override string ToString()
        {
            return "RGB(" + m_Red + "," + m_Green + "," + m_Blue + ")";
        }
    }
    #endregion

    #region 符号接口
    /// <summary>
    /// 符号 (替身没有绘制方法; 预览由 MapCommonLib 按属性画出)
    /// </summary>
    public interface ISymbol
    {
    }

    public interface IMarkerSymbol
    {
        /// <summary>
        /// 颜色 (读写均为副本)
        /// </summary>
        IColor Color { get; set; }
        /// <summary>
        /// 大小 (磅)
        /// </summary>
        double Size { get; set; }
        double Angle { get; set; }
    }

    public interface ISimpleMarkerSymbol : IMarkerSymbol
    {
        esriSimpleMarkerStyle Style { get; set; }
        bool Outline { get; set; }
        IColor OutlineColor { get; set; }
        double OutlineSize { get; set; }
    }

    public interface IArrowMarkerSymbol : IMarkerSymbol
    {
        esriArrowMarkerStyle Style { get; set; }
    }

    public interface ILineSymbol
    {
        IColor Color { get; set; }
        /// <summary>
        /// 线宽 (磅)
        /// </summary>
        double Width { get; set; }
    }

    public interface ISimpleLineSymbol : ILineSymbol
    {
        esriSimpleLineStyle Style { get; set; }
    }

    public interface ICartographicLineSymbol : ILineSymbol
    {
        esriLineCapStyle Cap { get; set; }
        esriLineJoinStyle Join { get; set; }
    }

    public interface ILineProperties
    {
        /// <summary>
        /// 线饰 (保存的是所给对象本身)
        /// </summary>
        ILineDecoration LineDecoration { get; set; }
        bool DecorationOnTop { get; set; }
    }

    public interface ILineDecoration
    {
        void AddElement(ILineDecorationElement element);
        ILineDecorationElement get_Element(int index);
        int ElementCount { get; }
    }

    public interface ILineDecorationElement
    {
    }

    public interface ISimpleLineDecorationElement : ILineDecorationElement
    {
        bool Rotate { get; set; }
        bool FlipAll { get; set; }
        bool FlipFirst { get; set; }
        IMarkerSymbol MarkerSymbol { get; set; }
        /// <summary>
        /// 加入一个位置 (0 为线的起点, 1 为终点)
        /// </summary>
        void AddPosition(double position);
        double get_Position(int index);
        int PositionCount { get; }
    }

    public interface IFillSymbol
    {
        IColor Color { get; set; }
        /// <summary>
        /// 外廓线; 读取返回符号内的对象本身, 对它的修改直接生效
        /// </summary>
        ILineSymbol Outline { get; set; }
    }

    public interface ISimpleFillSymbol : IFillSymbol
    {
        esriSimpleFillStyle Style { get; set; }
    }

    /// <summary>
    /// ArcObjects' ITextSymbol also has a Font property. This one keeps only color, size, the two
    /// alignments and text, so font settings can be neither set nor persisted.
    /// </summary>
    public interface ITextSymbol
    {
        IColor Color { get; set; }
        /// <summary>
        /// 字号 (磅)
        /// </summary>
        double Size { get; set; }
        esriTextHorizontalAlignment HorizontalAlignment { get; set; }
        esriTextVerticalAlignment VerticalAlignment { get; set; }
        string Text { get; set; }
    }
    #endregion

    #region 符号类
    /// <summary>
    /// 简单点符号, 缺省: 黑色实心圆, 8 磅
    /// </summary>
    public class SimpleMarkerSymbolClass : ISimpleMarkerSymbol, ISymbol, IClone, IPersistStream, IPersistData
    {
        private IColor m_Color = RgbColorClass.FromRgb(0, 0, 0);
        private double m_Size = 8;
        private double m_Angle = 0;
        private esriSimpleMarkerStyle m_Style = esriSimpleMarkerStyle.esriSMSCircle;
        private bool m_Outline = false;
        private IColor m_OutlineColor = RgbColorClass.FromRgb(0, 0, 0);
        private double m_OutlineSize = 1;

        public IColor Color { get { return RgbColorClass.Copy(m_Color); } set { m_Color = RgbColorClass.Copy(value); } }
        public double Size { get { return m_Size; } set { m_Size = value; } }
        public double Angle { get { return m_Angle; } set { m_Angle = value; } }
        public esriSimpleMarkerStyle Style { get { return m_Style; } set { m_Style = value; } }
        public bool Outline { get { return m_Outline; } set { m_Outline = value; } }
        public IColor OutlineColor { get { return RgbColorClass.Copy(m_OutlineColor); } set { m_OutlineColor = RgbColorClass.Copy(value); } }
        public double OutlineSize { get { return m_OutlineSize; } set { m_OutlineSize = value; } }

        public IClone Clone() { return (IClone)PersistUtil.CloneByPersist(this); }
        public void Save(IStream pstm, int fClearDirty) { PersistUtil.Save(this, pstm); }
        public void Load(IStream pstm) { PersistUtil.Load(this, pstm); }

        void IPersistData.WriteTo(BinaryWriter w)
        {
            PersistUtil.WriteObject(w, m_Color);
            w.Write(m_Size);
            w.Write(m_Angle);
            w.Write((int)m_Style);
            w.Write(m_Outline);
            PersistUtil.WriteObject(w, m_OutlineColor);
            w.Write(m_OutlineSize);
        }

        void IPersistData.ReadFrom(BinaryReader r)
        {
            m_Color = (IColor)PersistUtil.ReadObject(r);
            m_Size = r.ReadDouble();
            m_Angle = r.ReadDouble();
            m_Style = (esriSimpleMarkerStyle)r.ReadInt32();
            m_Outline = r.ReadBoolean();
            m_OutlineColor = (IColor)PersistUtil.ReadObject(r);
            m_OutlineSize = r.ReadDouble();
        }
    }

    /// <summary>
    /// 箭头点符号, 缺省: 黑色, 8 磅
    /// </summary>
    public class ArrowMarkerSymbolClass : IArrowMarkerSymbol, ISymbol, IClone, IPersistStream, IPersistData
    {
        private IColor m_Color = RgbColorClass.FromRgb(0, 0, 0);
        private double m_Size = 8;
        private double m_Angle = 0;
        private esriArrowMarkerStyle m_Style = esriArrowMarkerStyle.esriAMSPlain;

        public IColor Color { get { return RgbColorClass.Copy(m_Color); } set { m_Color = RgbColorClass.Copy(value); } }
        public double Size { get { return m_Size; } set { m_Size = value; } }
        public double Angle { get { return m_Angle; } set { m_Angle = value; } }
        public esriArrowMarkerStyle Style { get { return m_Style; } set { m_Style = value; } }

        public IClone Clone() { return (IClone)PersistUtil.CloneByPersist(this); }
        public void Save(IStream pstm, int fClearDirty) { PersistUtil.Save(this, pstm); }
        public void Load(IStream pstm) { PersistUtil.Load(this, pstm); }

        void IPersistData.WriteTo(BinaryWriter w)
        {
            PersistUtil.WriteObject(w, m_Color);
            w.Write(m_Size);
            w.Write(m_Angle);
            w.Write((int)m_Style);
        }

        void IPersistData.ReadFrom(BinaryReader r)
        {
            m_Color = (IColor)PersistUtil.ReadObject(r);
            m_Size = r.ReadDouble();
            m_Angle = r.ReadDouble();
            m_Style = (esriArrowMarkerStyle)r.ReadInt32();
        }
    }

    /// <summary>
    /// 简单线符号, 缺省: 黑色实线, 1 磅
    /// </summary>
    public class SimpleLineSymbolClass : ISimpleLineSymbol, ISymbol, IClone, IPersistStream, IPersistData
    {
        private IColor m_Color = RgbColorClass.FromRgb(0, 0, 0);
        private double m_Width = 1;
        private esriSimpleLineStyle m_Style = esriSimpleLineStyle.esriSLSSolid;

        public IColor Color { get { return RgbColorClass.Copy(m_Color); } set { m_Color = RgbColorClass.Copy(value); } }
        public double Width { get { return m_Width; } set { m_Width = value; } }
        public esriSimpleLineStyle Style { get { return m_Style; } set { m_Style = value; } }

        public IClone Clone() { return (IClone)PersistUtil.CloneByPersist(this); }
        public void Save(IStream pstm, int fClearDirty) { PersistUtil.Save(this, pstm); }
        public void Load(IStream pstm) { PersistUtil.Load(this, pstm); }

        void IPersistData.WriteTo(BinaryWriter w)
        {
            PersistUtil.WriteObject(w, m_Color);
            w.Write(m_Width);
            w.Write((int)m_Style);
        }

        void IPersistData.ReadFrom(BinaryReader r)
        {
            m_Color = (IColor)PersistUtil.ReadObject(r);
            m_Width = r.ReadDouble();
            m_Style = (esriSimpleLineStyle)r.ReadInt32();
        }
    }

    /// <summary>
    /// 制图线符号 (可带线饰), 缺省: 黑色, 1 磅, 无线饰
    /// </summary>
    public class CartographicLineSymbolClass : ICartographicLineSymbol, ILineProperties, ISymbol, IClone, IPersistStream, IPersistData
    {
        private IColor m_Color = RgbColorClass.FromRgb(0, 0, 0);
        private double m_Width = 1;
        private esriLineCapStyle m_Cap = esriLineCapStyle.esriLCSButt;
        private esriLineJoinStyle m_Join = esriLineJoinStyle.esriLJSRound;
        private ILineDecoration m_LineDecoration = null;
        private bool m_DecorationOnTop = false;

        public IColor Color { get { return RgbColorClass.Copy(m_Color); } set { m_Color = RgbColorClass.Copy(value); } }
        public double Width { get { return m_Width; } set { m_Width = value; } }
        public esriLineCapStyle Cap { get { return m_Cap; } set { m_Cap = value; } }
        public esriLineJoinStyle Join { get { return m_Join; } set { m_Join = value; } }
        public ILineDecoration LineDecoration { get { return m_LineDecoration; } set { m_LineDecoration = value; } }
        public bool DecorationOnTop { get { return m_DecorationOnTop; } set { m_DecorationOnTop = value; } }

        public IClone Clone() { return (IClone)PersistUtil.CloneByPersist(this); }
        public void Save(IStream pstm, int fClearDirty) { PersistUtil.Save(this, pstm); }
        public void Load(IStream pstm) { PersistUtil.Load(this, pstm); }

        void IPersistData.WriteTo(BinaryWriter w)
        {
            PersistUtil.WriteObject(w, m_Color);
            w.Write(m_Width);
            w.Write((int)m_Cap);
            w.Write((int)m_Join);
            PersistUtil.WriteObject(w, m_LineDecoration);
            w.Write(m_DecorationOnTop);
        }

        void IPersistData.ReadFrom(BinaryReader r)
        {
            m_Color = (IColor)PersistUtil.ReadObject(r);
            m_Width = r.ReadDouble();
            m_Cap = (esriLineCapStyle)r.ReadInt32();
            m_Join = (esriLineJoinStyle)r.ReadInt32();
            m_LineDecoration = (ILineDecoration)PersistUtil.ReadObject(r);
            m_DecorationOnTop = r.ReadBoolean();
        }
    }

    /// <summary>
    /// 线饰: 线饰元素的列表
    /// </summary>
    public class LineDecorationClass : ILineDecoration, IClone, IPersistStream, IPersistData
    {
        private List<ILineDecorationElement> m_Elements = new List<ILineDecorationElement>();

        public void AddElement(ILineDecorationElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            m_Elements.Add(element);
        }

        public ILineDecorationElement get_Element(int index) { return m_Elements[index]; }
        public int ElementCount { get { return m_Elements.Count; } }

        public IClone Clone() { return (IClone)PersistUtil.CloneByPersist(this); }
        public void Save(IStream pstm, int fClearDirty) { PersistUtil.Save(this, pstm); }
        public void Load(IStream pstm) { PersistUtil.Load(this, pstm); }

        void IPersistData.WriteTo(BinaryWriter w)
        {
            w.Write(m_Elements.Count);
            foreach (ILineDecorationElement e in m_Elements) PersistUtil.WriteObject(w, e);
        }

        void IPersistData.ReadFrom(BinaryReader r)
        {
            m_Elements.Clear();
            int Count = r.ReadInt32();
            for (int i = 0; i < Count; i++)
            {
                ILineDecorationElement e = (ILineDecorationElement)PersistUtil.ReadObject(r);
                if (e != null) m_Elements.Add(e);
            }
        }
    }

    /// <summary>
    /// 简单线饰元素: 在线上若干位置放置点符号
    /// </summary>
    public class SimpleLineDecorationElementClass : ISimpleLineDecorationElement, IClone, IPersistStream, IPersistData
    {
        private bool m_Rotate = true;
        private bool m_FlipAll = false;
        private bool m_FlipFirst = false;
        private IMarkerSymbol m_MarkerSymbol = new ArrowMarkerSymbolClass();
        private List<double> m_Positions = new List<double>();

        public bool Rotate { get { return m_Rotate; } set { m_Rotate = value; } }
        public bool FlipAll { get { return m_FlipAll; } set { m_FlipAll = value; } }
        public bool FlipFirst { get { return m_FlipFirst; } set { m_FlipFirst = value; } }
        public IMarkerSymbol MarkerSymbol { get { return m_MarkerSymbol; } set { m_MarkerSymbol = value; } }

        public void AddPosition(double position) { m_Positions.Add(position); }
        public double get_Position(int index) { return m_Positions[index]; }
        public int PositionCount { get { return m_Positions.Count; } }

        public IClone Clone() { return (IClone)PersistUtil.CloneByPersist(this); }
        public void Save(IStream pstm, int fClearDirty) { PersistUtil.Save(this, pstm); }
        public void Load(IStream pstm) { PersistUtil.Load(this, pstm); }

        void IPersistData.WriteTo(BinaryWriter w)
        {
            w.Write(m_Rotate);
            w.Write(m_FlipAll);
            w.Write(m_FlipFirst);
            PersistUtil.WriteObject(w, m_MarkerSymbol);
            w.Write(m_Positions.Count);
            foreach (double p in m_Positions) w.Write(p);
        }

        void IPersistData.ReadFrom(BinaryReader r)
        {
            m_Rotate = r.ReadBoolean();
            m_FlipAll = r.ReadBoolean();
            m_FlipFirst = r.ReadBoolean();
            m_MarkerSymbol = (IMarkerSymbol)PersistUtil.ReadObject(r);
            m_Positions.Clear();
            int Count = r.ReadInt32();
            for (int i = 0; i < Count; i++) m_Positions.Add(r.ReadDouble());
        }
    }

    /// <summary>
    /// 简单面符号, 缺省: 灰色实心填充, 黑色 1 磅实线外廓
    /// </summary>
    public class SimpleFillSymbolClass : ISimpleFillSymbol, ISymbol, IClone, IPersistStream, IPersistData
    {
        private IColor m_Color = RgbColorClass.FromRgb(200, 200, 200);
        private ILineSymbol m_Outline = new SimpleLineSymbolClass();
        private esriSimpleFillStyle m_Style = esriSimpleFillStyle.esriSFSSolid;

        public IColor Color { get { return RgbColorClass.Copy(m_Color); } set { m_Color = RgbColorClass.Copy(value); } }
        public ILineSymbol Outline { get { return m_Outline; } set { m_Outline = value; } }
        public esriSimpleFillStyle Style { get { return m_Style; } set { m_Style = value; } }

        public IClone Clone() { return (IClone)PersistUtil.CloneByPersist(this); }
        public void Save(IStream pstm, int fClearDirty) { PersistUtil.Save(this, pstm); }
        public void Load(IStream pstm) { PersistUtil.Load(this, pstm); }

        void IPersistData.WriteTo(BinaryWriter w)
        {
            PersistUtil.WriteObject(w, m_Color);
            PersistUtil.WriteObject(w, m_Outline);
            w.Write((int)m_Style);
        }

        void IPersistData.ReadFrom(BinaryReader r)
        {
            m_Color = (IColor)PersistUtil.ReadObject(r);
            m_Outline = (ILineSymbol)PersistUtil.ReadObject(r);
            m_Style = (esriSimpleFillStyle)r.ReadInt32();
        }
    }

    /// <summary>
    /// 文本符号, 缺省: 黑色, 8 磅, 居中
    /// </summary>
    public class TextSymbolClass : ITextSymbol, ISymbol, IClone, IPersistStream, IPersistData
    {
        private IColor m_Color = RgbColorClass.FromRgb(0, 0, 0);
        private double m_Size = 8;
        private esriTextHorizontalAlignment m_HorizontalAlignment = esriTextHorizontalAlignment.esriTHACenter;
        private esriTextVerticalAlignment m_VerticalAlignment = esriTextVerticalAlignment.esriTVACenter;
        private string m_Text = string.Empty;

        public IColor Color { get { return RgbColorClass.Copy(m_Color); } set { m_Color = RgbColorClass.Copy(value); } }
        public double Size { get { return m_Size; } set { m_Size = value; } }
        public esriTextHorizontalAlignment HorizontalAlignment { get { return m_HorizontalAlignment; } set { m_HorizontalAlignment = value; } }
        public esriTextVerticalAlignment VerticalAlignment { get { return m_VerticalAlignment; } set { m_VerticalAlignment = value; } }
        public string Text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }

        public IClone Clone() { return (IClone)PersistUtil.CloneByPersist(this); }
        public void Save(IStream pstm, int fClearDirty) { PersistUtil.Save(this, pstm); }
        public void Load(IStream pstm) { PersistUtil.Load(this, pstm); }

        void IPersistData.WriteTo(BinaryWriter w)
        {
            PersistUtil.WriteObject(w, m_Color);
            w.Write(m_Size);
            w.Write((int)m_HorizontalAlignment);
            w.Write((int)m_VerticalAlignment);
            w.Write(m_Text);
        }

        void IPersistData.ReadFrom(BinaryReader r)
        {
            m_Color = (IColor)PersistUtil.ReadObject(r);
            m_Size = r.ReadDouble();
            m_HorizontalAlignment = (esriTextHorizontalAlignment)r.ReadInt32();
            m_VerticalAlignment = (esriTextVerticalAlignment)r.ReadInt32();
            m_Text = r.ReadString();
        }
    }
    #endregion
}
