// 本文件是本项目自写的 ESRI ArcGIS ArcObjects 替身 (stand-in for ArcGIS ArcObjects written for this project),
// 只是普通的接口和类, 没有渲染器。DataSourcesRaster: 内存中的单波段栅格 (如煤层底板标高), 可按坐标取像元值。
using System;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.DataSourcesRaster
{
    public interface IRaster2
    {
        IRasterDataset RasterDataset { get; }
        /// <summary>
        /// x 坐标所在的列号
        /// </summary>
        int ToPixelColumn(double MapX);
        /// <summary>
        /// y 坐标所在的行号 (第 0 行在最上边)
        /// </summary>
        int ToPixelRow(double MapY);
        /// <summary>
        /// 像元值; 在栅格外或无数据时返回 null
        /// </summary>
        object GetPixelValue(int iBand, int iColumn, int iRow);
    }

    /// <summary>
    /// 栅格的属性: 列数与行数
    /// </summary>
    public interface IRasterProps
    {
        int Width { get; }
        int Height { get; }
    }

    /// <summary>
    /// 栅格数据集: 左上角 (XMin, YMax), 正方形像元, values[行, 列]
    /// </summary>
    public class RasterDatasetClass : IRasterDataset, IDataset
    {
        private string m_Name;
        internal readonly double m_XMin, m_YMax, m_CellSize;
        internal readonly double[,] m_Values;

        internal RasterDatasetClass(string name, double xMin, double yMax, double cellSize, double[,] values)
        {
            m_Name = name;
            m_XMin = xMin;
            m_YMax = yMax;
            m_CellSize = cellSize;
            m_Values = (double[,])values.Clone();
        }

        public string Name { get { return m_Name; } }

        public IRaster CreateDefaultRaster()
        {
            return new RasterClass(this);
        }
    }

    public class RasterClass : IRaster, IRaster2, IRasterProps
    {
        private RasterDatasetClass m_Dataset;

        internal RasterClass(RasterDatasetClass dataset)
        {
            m_Dataset = dataset;
        }

        public IRasterDataset RasterDataset { get { return m_Dataset; } }
        public int Width { get { return m_Dataset.m_Values.GetLength(1); } }
        public int Height { get { return m_Dataset.m_Values.GetLength(0); } }

        public int ToPixelColumn(double MapX)
        {
            return (int)Math.Floor((MapX - m_Dataset.m_XMin) / m_Dataset.m_CellSize);
        }

        public int ToPixelRow(double MapY)
        {
            return (int)Math.Floor((m_Dataset.m_YMax - MapY) / m_Dataset.m_CellSize);
        }

        public object GetPixelValue(int iBand, int iColumn, int iRow)
        {
            // This stub holds one band, so any band index other than 0 throws, whereas an
            // ArcObjects raster can have several bands. NaN cells are treated as NoData and come
            // back as null.
            if (iBand != 0) throw new ArgumentOutOfRangeException("iBand", "只有一个波段");
            double[,] Values = m_Dataset.m_Values;
            if (iRow < 0 || iColumn < 0 || iRow >= Values.GetLength(0) || iColumn >= Values.GetLength(1)) return null;
            double v = Values[iRow, iColumn];
            if (double.IsNaN(v)) return null;
            return v;
        }
    }
}
