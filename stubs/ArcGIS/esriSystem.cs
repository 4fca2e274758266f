// 本文件是本项目自写的 ESRI ArcGIS ArcObjects 替身 (stand-in for ArcGIS ArcObjects written for this project),
// 只是普通的接口和类, 没有渲染器。esriSystem: 对象复制 (IClone) 与流持久化 (IPersistStream, 内存 Blob 流)。
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace ESRI.ArcGIS.esriSystem
{
    #region 接口
    /// <summary>
    /// 对象复制接口
    /// </summary>
    public interface IClone
    {
        /// <summary>
        /// 深复制当前对象
        /// </summary>
        IClone Clone();
    }

    /// <summary>
    /// 流 (本替身中只有内存 Blob 流一种实现)
    /// </summary>
    public interface IStream
    {
    }

    /// <summary>
    /// 内存 Blob 流
    /// </summary>
    public interface IMemoryBlobStream : IStream
    {
    }

    /// <summary>
    /// 内存 Blob 流与字节数组 (VARIANT) 的相互转换
    /// </summary>
    public interface IMemoryBlobStreamVariant
    {
        /// <summary>
        /// 导入字节数组, 读位置回到开头
        /// </summary>
        void ImportFromVariant(object data);

        /// <summary>
        /// 导出全部数据为字节数组
        /// </summary>
        void ExportToVariant(out object data);
    }

    /// <summary>
    /// 对象的流持久化接口: 对象保存到流中, 再由同类型的新对象从流中读回
    /// </summary>
    public interface IPersistStream
    {
        void Load(IStream pstm);
        void Save(IStream pstm, int fClearDirty);
    }
    #endregion

    #region 内存 Blob 流
    /// <summary>
    /// 内存 Blob 流: 顺序写入, 顺序读出
    /// </summary>
    public class MemoryBlobStreamClass : IMemoryBlobStream, IMemoryBlobStreamVariant
    {
        private MemoryStream m_Buffer = new MemoryStream();

        public void ImportFromVariant(object data)
        {
            byte[] Bytes = data as byte[];
            if (Bytes == null) throw new ArgumentException("需要字节数组", "data");
            m_Buffer = new MemoryStream();
            m_Buffer.Write(Bytes, 0, Bytes.Length);
            m_Buffer.Position = 0;
        }

        public void ExportToVariant(out object data)
        {
            data = m_Buffer.ToArray();
        }

        /// <summary>
        /// 供持久化代码使用的底层流
        /// </summary>
        internal Stream BaseStream
        {
            get { return m_Buffer; }
        }
    }
    #endregion

    #region 持久化辅助
    /// <summary>
    /// 能把自身属性写入/读出二进制流的对象 (本程序集内部约定)
    /// </summary>
    internal interface IPersistData
    {
        void WriteTo(BinaryWriter w);
        void ReadFrom(BinaryReader r);
    }

    /// <summary>
    /// 持久化辅助方法: 嵌套对象写入类型名再写属性, 读时按类型名创建同类对象
    /// </summary>
    internal static class PersistUtil
    {
        private const string CMagic = "ESRI.StandIn.Persist/1";

        /// <summary>
        /// 把对象 (可为 null) 连同类型名写入
        /// </summary>
        public static void WriteObject(BinaryWriter w, object obj)
        {
            IPersistData Data = obj as IPersistData;
            if (Data == null)
            {
                w.Write(string.Empty);
                return;
            }
            w.Write(obj.GetType().FullName);
            Data.WriteTo(w);
        }

        /// <summary>
        /// 读出 WriteObject 写入的对象
        /// </summary>
        public static object ReadObject(BinaryReader r)
        {
            string TypeName = r.ReadString();
            if (TypeName.Length == 0) return null;
            Type ObjType = typeof(PersistUtil).Assembly.GetType(TypeName, true);
            IPersistData Data = (IPersistData)Activator.CreateInstance(ObjType);
            Data.ReadFrom(r);
            return Data;
        }

        /// <summary>
        /// IPersistStream.Save 的实现
        /// </summary>
        public static void Save(IPersistData obj, IStream pstm)
        {
            BinaryWriter w = new BinaryWriter(GetStream(pstm), Encoding.UTF8);
            w.Write(CMagic);
            WriteObject(w, obj);
            w.Flush();
        }

        /// <summary>
        /// IPersistStream.Load 的实现: 流中的对象必须与 obj 同类型
        /// </summary>
        public static void Load(IPersistData obj, IStream pstm)
        {
            BinaryReader r = new BinaryReader(GetStream(pstm), Encoding.UTF8);
            if (r.ReadString() != CMagic) throw new COMException("流中没有可识别的持久化数据", unchecked((int)0x80004005));
            string TypeName = r.ReadString();
            if (TypeName != obj.GetType().FullName)
                throw new COMException("流中保存的是 " + TypeName + ", 不是 " + obj.GetType().FullName, unchecked((int)0x80004005));
            obj.ReadFrom(r);
        }

        /// <summary>
        /// 通过持久化做深复制
        /// </summary>
        public static object CloneByPersist(IPersistData obj)
        {
            MemoryStream Buffer = new MemoryStream();
            BinaryWriter w = new BinaryWriter(Buffer, Encoding.UTF8);
            WriteObject(w, obj);
            w.Flush();
            Buffer.Position = 0;
            return ReadObject(new BinaryReader(Buffer, Encoding.UTF8));
        }

        private static Stream GetStream(IStream pstm)
        {
            MemoryBlobStreamClass Blob = pstm as MemoryBlobStreamClass;
            if (Blob == null) throw new ArgumentException("本替身只支持 MemoryBlobStreamClass", "pstm");
            return Blob.BaseStream;
        }
    }
    #endregion
}
