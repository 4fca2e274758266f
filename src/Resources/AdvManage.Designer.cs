// 强类型资源类 MsrpAdvManage.AdvManage（按 Visual Studio 资源设计器生成代码的式样编写）。
// 资源在 AdvManage.resx 中，嵌入为清单资源 "MsrpAdvManage.AdvManage.resources"；
// 原图标缺失，10 个图片都是 16x16 的空白占位图。
namespace MsrpAdvManage
{
    using System;

    /// <summary>
    /// 进尺管理工具栏图标资源
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal static class AdvManage
    {
        #region 属性
        // 资源管理器
        private static global::System.Resources.ResourceManager m_ResourceManager;
        // 资源区域性
        private static global::System.Globalization.CultureInfo m_ResourceCulture;

        /// <summary>
        /// 本类使用的资源管理器（清单资源 MsrpAdvManage.AdvManage）
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(m_ResourceManager, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MsrpAdvManage.AdvManage", typeof(AdvManage).Assembly);
                    m_ResourceManager = temp;
                }
                return m_ResourceManager;
            }
        }
        /// <summary>
        /// 查找资源时使用的区域性，为 null 时使用当前界面区域性
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return m_ResourceCulture; }
            set { m_ResourceCulture = value; }
        }
        #endregion

        #region 图片资源
        /// <summary>
        /// 工具栏图标“查询”（空白占位图）
        /// </summary>
        internal static System.Drawing.Bitmap 查询
        {
            get
            {
                object obj = ResourceManager.GetObject("查询", m_ResourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        /// <summary>
        /// 工具栏图标“导出”（空白占位图）
        /// </summary>
        internal static System.Drawing.Bitmap 导出
        {
            get
            {
                object obj = ResourceManager.GetObject("导出", m_ResourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        /// <summary>
        /// 工具栏图标“打印预览”（空白占位图）
        /// </summary>
        internal static System.Drawing.Bitmap 打印预览
        {
            get
            {
                object obj = ResourceManager.GetObject("打印预览", m_ResourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        /// <summary>
        /// 工具栏图标“表头”（空白占位图）
        /// </summary>
        internal static System.Drawing.Bitmap 表头
        {
            get
            {
                object obj = ResourceManager.GetObject("表头", m_ResourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        /// <summary>
        /// 工具栏图标“退出”（空白占位图）
        /// </summary>
        internal static System.Drawing.Bitmap 退出
        {
            get
            {
                object obj = ResourceManager.GetObject("退出", m_ResourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        /// <summary>
        /// 工具栏图标“打开”（空白占位图）
        /// </summary>
        internal static System.Drawing.Bitmap 打开
        {
            get
            {
                object obj = ResourceManager.GetObject("打开", m_ResourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        /// <summary>
        /// 工具栏图标“保存1”（空白占位图）
        /// </summary>
        internal static System.Drawing.Bitmap 保存1
        {
            get
            {
                object obj = ResourceManager.GetObject("保存1", m_ResourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        /// <summary>
        /// 工具栏图标“打印设置”（空白占位图）
        /// </summary>
        internal static System.Drawing.Bitmap 打印设置
        {
            get
            {
                object obj = ResourceManager.GetObject("打印设置", m_ResourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        /// <summary>
        /// 工具栏图标“打印”（空白占位图）
        /// </summary>
        internal static System.Drawing.Bitmap 打印
        {
            get
            {
                object obj = ResourceManager.GetObject("打印", m_ResourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        /// <summary>
        /// 工具栏图标“刷新”（空白占位图）
        /// </summary>
        internal static System.Drawing.Bitmap 刷新
        {
            get
            {
                object obj = ResourceManager.GetObject("刷新", m_ResourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        #endregion
    }
}
